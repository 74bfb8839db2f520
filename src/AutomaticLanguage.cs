/*
 * When the device language is Spanish, replaces the text of the assigned menu labels with Spanish
 * strings once at start; otherwise they keep their scene text. Every field is optional, so the
 * component can sit in a menu that has only some of these labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutomaticLanguage : MonoBehaviour
{
    [SerializeField]
    Text btnJugar;
    [SerializeField]
    Text btnOpciones;
    [SerializeField]
    Text btnCalificar;
    [SerializeField]
    Text btnAtras;
    [SerializeField]
    Text txtSeleccionDeNivel;

    [SerializeField]
    Text btnBorrarDatos;
    [SerializeField]
    Text btnBorrarDatos1;
    [SerializeField]
    Text confirmacionBorrarDatos;
    [SerializeField]
    Text botonCancelar;
    [SerializeField]
    Text botonCreditos;
       

    // Start is called before the first frame update
    void Start()
    {
        // Checked only once in Start, so a language change while running has no effect.
        if( Application.systemLanguage == SystemLanguage.Spanish)
        {
            Traducir();
        }
    }

    void Traducir()
    {
        // Unity's bool conversion on Object skips fields left unassigned or already destroyed.
        if(btnJugar)
        {
            btnJugar.text = "Jugar";
        }
        if( btnOpciones)
        {
            btnOpciones.text = "Opciones";
        }
        if( btnCalificar)
        {
            btnCalificar.text = "Calificar";
        }
        if( btnAtras)
        {
            btnAtras.text = "Atras";
        }
        if( txtSeleccionDeNivel)
        {
            txtSeleccionDeNivel.text = "Selección de nivel";
            // Shrinks the scene font size by 4 points alongside the longer Spanish title.
            txtSeleccionDeNivel.fontSize -= 4;
        }
        if( btnBorrarDatos)
        {
            btnBorrarDatos.text = "Borrar datos";
        }
        if(btnBorrarDatos1)
        {
            btnBorrarDatos1.text = "Borrar datos";
        }
        if( confirmacionBorrarDatos)
        {
            confirmacionBorrarDatos.text = "¿Borrar todos los datos?";
        }
        if( botonCancelar)
        {
            botonCancelar.text = "Cancelar";
        }
        if( botonCreditos)
        {
            botonCreditos.text = "Créditos";
        }
        

    }
}
