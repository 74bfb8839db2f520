/*
 * Plays an intro cutscene driven by the faseAnimacion phase counter. A 2D collision sets phase 1.
 * A finished touch or any key then shows the message and types the first line one character every
 * 0.1 s. When typing ends, the character walks right, and after 3 s the second line is typed. 6 s
 * later the loading screen loads with level select stored as the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AnimacionInicial : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer _sprite;
    int faseAnimacion = 0;
    [SerializeField]
    GameObject mensaje;

    [SerializeField]
    Text txtMensaje;
    [SerializeField]
    Animator anim;
    int indice = 0;
    bool textoCompleto = true;
    string msg = string.Empty;
    string msg1 = "Lowy: Where am I?...Why I'm here?";
    string msg2 = "Lowy: I need to find answers...";

    public void Start()
    {
        if ( Application.systemLanguage == SystemLanguage.Spanish)
        {
            msg1 = "Lowy: ¿Dónde estoy?...¿Porqué estoy aquí?";
            msg2 = "Lowy: Necesito encontrar respuestas...";
        }
    }

    void Update()
    {
        if(faseAnimacion == 1)
        {
            if ( (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.anyKey)
            {
                _sprite.flipY = false;
                mensaje.SetActive(true);
                msg = msg1;
                // Cleared before typing so the phase 2 check waits until LlenarTexto reaches the
                // last character.
                textoCompleto = false;
                LlenarTexto();
                faseAnimacion = 2;
            }
            
        }
        if(faseAnimacion == 2 && textoCompleto)
        {
            print("fase 3");
            faseAnimacion = 3;
        }
        if(faseAnimacion == 3)
        {
            // Invoke is scheduled only once; Texto2 then moves to phase 4, which ends this branch.
            if ( !IsInvoking("Texto2"))
            {
                Invoke("Texto2",3f);
            }
            anim.SetBool("grounded",true);
            anim.SetBool("caminar",true);
            transform.Translate(2f * Time.deltaTime, 0f , 0f);
        }
        if ( faseAnimacion == 4)
        {
            if( !IsInvoking("IniciarJuego"))
            {
                Invoke("IniciarJuego",6f);
            }
            transform.Translate(2f * Time.deltaTime, 0f , 0f);
        }
    }

    void Texto2()
    {
        txtMensaje.text = string.Empty;
        msg = msg2;
        // indice still holds the last index of msg1 and must restart so msg2 types from its first
        // character.
        indice = 0;
        faseAnimacion = 4;
        LlenarTexto();
    }

    void IniciarJuego()
    {
        PlayerPrefs.SetString("nextLvl","lvlSelect");
        SceneManager.LoadScene("loadingScreen");
    }

    void LlenarTexto()
    {
        char[] c = msg.ToCharArray();
        // Each call adds one character. The 33-character English msg1 reschedules 32 times, about
        // 3.2 s.
        txtMensaje.text += c[indice];
        if( indice < c.Length -1)
        {
            indice ++;
            Invoke("LlenarTexto",0.1f);
        }
        else
        {
            textoCompleto = true;
        }
    }

    void OnCollisionEnter2D()
    {
        faseAnimacion = 1;
    }
}
