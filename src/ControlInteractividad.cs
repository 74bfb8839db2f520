using UnityEngine;

public class ControlInteractividad : MonoBehaviour
{
    // boton que aparece cuando el jugador esta frente a una puerta manual
    [SerializeField]
    GameObject btnInteractuar;
    GameObject _puerta;

    void HabilitarInteractividad(GameObject puerta)
    {
        _puerta = puerta;
        btnInteractuar.SetActive(true);
    }

    void InabilitarInteractividad()
    {
        _puerta = null;
        btnInteractuar.SetActive(false);
    }

    // evento click del boton: activa la puerta
    public void BtnInteractuar()
    {
        _puerta.SendMessage("Activar");
    }
}
