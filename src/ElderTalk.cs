/*
 * Runs an NPC that lets the player into a second zone for coins. On each enable it picks the
 * message from the saved zona2 flag and the coin balance, possibly charging coins and scheduling
 * the gate to open. It then types the message out one character at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElderTalk : MonoBehaviour
{
    string msg = "Elder: You need $100 to enter...";    
    [SerializeField]
    Text txtMensaje;
    int indice;
    int coins;
    [SerializeField]
    Collider2D _colliderViejo;

    void OpenGate(){
        PlayerPrefs.SetString("zona2","true");
        _colliderViejo.enabled = false;
    }

    void OnEnable()
    {
        if(PlayerPrefs.GetString("zona2","false").Equals("true"))
        {
            _colliderViejo.enabled = false;
            msg = "Good luck warrior...";
            if( Application.systemLanguage == SystemLanguage.Spanish)
            {
                msg = "Suerte en tu aventura...";   
            }
        }
        else
        {
            coins = PlayerPrefs.GetInt("coins",0);
            // With 150 coins the check passes and 51 remain after the deduction.
            if(coins > 99)
            {
                coins -= 99;
                PlayerPrefs.SetInt( "coins", coins);
                // Requires an object tagged control that has a GameControl component.
                GameObject.FindWithTag("control").GetComponent<GameControl>()._coins = coins;
                // The collider keeps blocking for 3 seconds while the message types; OpenGate then
                // saves zona2, so later enables go straight to the farewell branch.
                Invoke("OpenGate",3f);
                msg = "Now you can enter...";
                if( Application.systemLanguage == SystemLanguage.Spanish)
                {
                    msg = "Puedes entrar...";   
                }
            }
            else{
                if( Application.systemLanguage == SystemLanguage.Spanish)
                {
                    msg = "Anciano: Necesitas $100 para pasar...";
                }
            }
        }
        // Resetting indice and the text before the first call restarts the typing on every enable.
        indice = 0;
        txtMensaje.text = string.Empty;
        LlenarTexto();
    }

     void LlenarTexto()
    {
        // Appends the character at indice and reschedules itself every 0.1 seconds until the last
        // character has been added.
        char[] c = msg.ToCharArray();
        txtMensaje.text += c[indice];
        if( indice < c.Length -1)
        {
            indice ++;
            Invoke("LlenarTexto",0.1f);
        }
    }
}
