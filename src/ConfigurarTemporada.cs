using UnityEngine;
using UnityEngine.UI;

public class ConfigurarTemporada : MonoBehaviour
{
    ControlEventos _controlEventos;

    [SerializeField]
    private Text subTitulo;
    // Start is called before the first frame update
    void Start()
    {
        _controlEventos = GameObject.Find("ControlEventos").GetComponent<ControlEventos>();
        subTitulo.text = _controlEventos.mensaje;
    }
}
