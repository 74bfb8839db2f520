using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorLogic : MonoBehaviour
{
  [SerializeField]
  private string nivel; // nombre del nivel que se cargara
  private GameControl _gameControl;
  [SerializeField]
  private  bool tutorial;
  [SerializeField]
  private bool automatica = true;
	// Use this for initialization
	void Start () {
    _gameControl = GameObject.FindWithTag("control").GetComponent<GameControl>();
	}
  
  //evento que se activa al activar una triger
  private void OnTriggerEnter2D(Collider2D otro)
  {
      // si el GameObject etiquetado con "Player" entra en colision con la trigger
      // llamamos a la funcion ganar de la clase GameControl para activar la ventana
      // de ganar y cargamos el nivel indicado
      
     if( otro.CompareTag("Player"))
     {
         // Automatic doors load at once. Others only arm the player's interaction and remember
         // this door as the respawn point.
         if( automatica)
         {
            if( tutorial)
            {
                PlayerPrefs.SetInt("tutorial",1);
                // LoadScene takes effect after the current frame, so writing nextLvl afterwards
                // still happens before loadingScreen runs.
                SceneManager.LoadScene("loadingScreen");
                PlayerPrefs.SetString("nextLvl",nivel);
            }
            else{
                _gameControl.Ganar();
            }
         }
         else{
             otro.SendMessage("HabilitarInteractividad",gameObject);
             // Written with invariant culture so CArgarUltimaPosicion can parse it back with ','
             // as the separator.
             PlayerPrefs.SetString( Constants.curDoorKeyName, FormattableString.Invariant($"{transform.position.x},{transform.position.y},{transform.position.z}"));
         }
     }
  }

  private void OnTriggerExit2D( Collider2D otro)
  {
      if( !automatica && otro.CompareTag("Player"))
      {
          otro.SendMessage("InabilitarInteractividad");
      }
  }

  private void Activar()
  {
      _gameControl.Ganar();
      SceneManager.LoadScene("loadingScreen");
      PlayerPrefs.SetString("nextLvl",nivel);
  }
}
