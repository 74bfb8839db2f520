using UnityEngine;

/// <summary>
/// Its mensaje is copied into ConfigurarTemporada's subtitle text when that starts.
/// </summary>
public class ControlEventos : MonoBehaviour
{
    // subtitulo de la temporada, se asigna en la escena
    public string mensaje;
}
