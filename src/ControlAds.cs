using UnityEngine;

public class ControlAds : MonoBehaviour
{
    public bool sePuedeMostrarAd = true;
    // segundos que deben pasar entre un anuncio y otro
    [SerializeField]
    float intervalo = 180f;
    float tiempoActual;

    void Start()
    {
        // se conserva al reiniciar o cambiar de nivel
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (!sePuedeMostrarAd)
        {
            tiempoActual += Time.deltaTime;
            if (tiempoActual >= intervalo)
            {
                tiempoActual = 0f;
                sePuedeMostrarAd = true;
            }
        }
    }
}
