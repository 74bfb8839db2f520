using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {
  
  #region gui InGame
  [Header("GUI InGame")]
  [SerializeField]
  private HealthSpritesManager _healtManager;
  //txtTime contiene el texto que mostrara el tiempo
  [SerializeField]
  private Text txtTime;
  //la variable time acumulara los segundos transcurridos desde el inicio
  private float _time;
  //la variable _coins almacenara la cantidad de monedas totales
  public int _coins;
  //la referencia a la UI text que mostrara las coins
  [SerializeField]
  private Text txtCoins;
  //la referende al text txtTargetTime que mostrara el record
  [SerializeField]
  private Text txtTargetTime;
  //la variable en la que se registrara el mejor tiempo
  private float targetTime;
  #endregion

  #region gui Pausa
  [Header("GUI Pausa")]
  [SerializeField]
  private GameObject panelPausa;

  [SerializeField]
  Text txtContinue;
  [SerializeField]
  Text txtMainMenu;
  #endregion

  #region Control Jugador
  [Header("Control Jugador")]
   //la referencia al gameObject del jugador
    [SerializeField]
    private GameObject _player;
    //la referencia al spriteRenderer del jugador
    [SerializeField]
    private SpriteRenderer body;
    
    [SerializeField]
    private GameObject _deadPlayer;
  #endregion 

  #region GUI Ganar
  [Header("GUI Ganar")]
  // La referencia del panel a activar cuando el jugador gana el nivel
  [SerializeField]
  private GameObject victoryPanel;
  //La referencia al panel de android que contiene los botones
  [SerializeField]
  private GameObject controlPanel;
  //La referencia al text que mostrara el mejor tiempo cuando se este en la pantalla de victoria
  [SerializeField]
  private Text txtTargetTimeFinal;
  //La referencia al text que mostrara el tiempo al terminar el nivel, muestra la variable _time
  [SerializeField]
  private Text txtTimeFinal;
  //la referencia al los objetos que mostraran cuantas monedas se obtuvieron
  [SerializeField]
  private GameObject[] monedasGUI;
  #endregion

  #region Audios
    [Header("Audios")]
    [SerializeField]
    AudioClip sonidoMorir;
    [SerializeField]
    AudioClip sonidoGanarMoneda;
    #endregion

  private bool ganar; 
  public bool mainLvl;

  private ControlAds _controlAds;

  private int cantidadMuertes;
  

  //vida que el jugador tiene, se acutaliza con el daño recibido
  private int _health = 3;

  //el amount of time a object will be inmune if you take damage, this will be the time
  // that the body will be red
  float inmuneDelay = 1f;

  private float tiempoActual;

  public bool showAd = true;
  bool showAds = true;
	// Use this for initialization
	void Start () {
    //si en mejor tiempo es diferente de cero el objeto de la UI lo activara y contendra lo contenido
    //en la variable
    targetTime = PlayerPrefs.GetFloat("bestTime"+SceneManager.GetActiveScene().name,0f);
    if( targetTime !=0f)
    {
      if( Application.systemLanguage == SystemLanguage.Spanish)
      {
        txtTargetTime.text = "Mejor tiempo: " + FormatTime(targetTime);
      }
      else
      {
        txtTargetTime.text = "Target time: " + FormatTime(targetTime);
      }
      
      Invoke("OcultarTiempoRecord",5f);
    }
    else
    {
      txtTargetTime.text = " ";
      txtTargetTime.transform.parent.gameObject.SetActive(false);
    }

    if (Application.systemLanguage == SystemLanguage.Spanish)
    {
      txtContinue.text = "Continuar";
      txtMainMenu.text = "Menu Principal";
    }
    cantidadMuertes = PlayerPrefs.GetInt("cantidadMuertes",0);
    if(GameObject.Find("ControlAds"))
    {
      _controlAds = GameObject.Find("ControlAds").GetComponent<ControlAds>(); 
    }
    if(PlayerPrefs.GetString( Constants.showAdsKeyName,"true").Equals("false"))
    {
      showAds = false;
    }
    //move the player to the spawnpoint if there is a spawnpoint in the scene
    if(GameObject.FindWithTag("spawnpoint"))
    {
      _player.transform.position = GameObject.FindWithTag("spawnpoint").transform.position;
    }
    
  

  }
  
  // Update is called once per frame
  void Update () 
  {
      // comprobar si el jugador esta vivo
      // si la variable health es menot o igual a cero finalizaremos el juego
      if ( _health <= 0 )
      {
          if( _player )
          {
            Destroy(_player);
            if(_deadPlayer)
            {
                Instantiate(_deadPlayer,_player.transform.position,_player.transform.rotation);
            }
            Invoke("Reiniciar",3f);
          }
      }
      else  //mientras el jugador este vivo se acumulara el tiempo y miostrar el texto
      {
        //si el jugador no es el ganador se acumulara el tiempo
        if( !ganar )
        {
          _time += Time.deltaTime;
        }
        txtTime.text = FormatTime(_time);
      }
      if ( !ganar )
      {
        tiempoActual += Time.deltaTime;
      }
    
  }

public void Ganar()
{
    ganar = true; // la varibale toma el valor de true para que el jugador ya no pueda moverse
    // se cpmprueba si el tiempo es diferente de cero
    if( targetTime != 0f )
    {
      //si el record actual es mejor al tiempo guardado se sucribe el nuevo tiempo en la memoria
      if( _time <= targetTime)
      {
        PlayerPrefs.SetFloat( "bestTime" + SceneManager.GetActiveScene().name, _time);
      }
    }
    //si el record es igual a 0 es que es la primera vez que el jugador gana el nivel, por lo que
    //el actual tiempo sera escrito en la memoria
    else 
    {
      PlayerPrefs.SetFloat( "bestTime" + SceneManager.GetActiveScene().name, _time);
    }
    //recuperamos de la memoria la cantidad de monedas acumuladas
    int monedasTotales = PlayerPrefs.GetInt("coins",0);
    monedasTotales += _coins;                                   //le sumamos la cantidad de monedas actuales
    PlayerPrefs.SetInt( Constants.coinsKeyName,monedasTotales);
    
    //si no estamos en el nivel principal activamos el panel de Ganar(victoria)
    //con la finalidad de mostrar la interfaz grafica al jugador y destruimos
    // el gameobject del jugador
    if ( !mainLvl )
    {
      Destroy( _player );
      victoryPanel.SetActive(true);
      controlPanel.SetActive(false);
      //colocamos el texto del record en español con la ayuda de la funcion FormatTime, la cual trasnforma en formato
     //de tiempo la variable
     if( Application.systemLanguage == SystemLanguage.Spanish)
     {
        txtTargetTimeFinal.text = "Mejor tiempo:" + FormatTime(targetTime);
     }
     else
     {
        txtTargetTimeFinal.text = "Best time:" + FormatTime(targetTime);
     }
      
     //colocamos el tiempo en espñol
     if( Application.systemLanguage == SystemLanguage.Spanish)
     {
        txtTimeFinal.text = "Su tiempo: " + FormatTime(_time);
     }
     else
     {
        txtTimeFinal.text = "Your time: " + FormatTime(_time);
     }

      //activamos la cantidad de monedas obatenidas que sean iguales a la cantiadad de monedas totales
      for (int i = 0; i < _coins; i++)
      {
        monedasGUI[i].SetActive(true);
      }
    }
}

private void ShowAd(){
    //si la línea de anuncios esta listo para ser mostrado
    //mostramos el anuncio y reiniciamos el tiempo que debe transcurrir
    //para mostrar el siguiente anuncio
    if(showAds && _controlAds && Advertisement.IsReady()){
        if(showAd){
            if(_controlAds.sePuedeMostrarAd)
            {
                Advertisement.Show();
                _controlAds.sePuedeMostrarAd = false;
                PlayerPrefs.SetInt("cantidadMuertes",0);
            }
            else{
                print("Aun no es tiempo de mostrar otro Ad");
            }
            
        }
        else{
             print("No se puede mostrar el Ad");
        }
    }
}

/*
Esta función se ejecutara al completar el nivel(llamando al evento sendMessage)
y regresara a la seleccion de nivel
*/
public void NextLevel(){
    int[] arreglo = new int[2]{_coins,cantidadMuertes};
    if(GameObject.Find("Analytics"))
    {
        GameObject.Find("Analytics").SendMessage(
            "OnLevelDone",arreglo 
            );
    }
    PlayerPrefs.SetInt("cantidadMuertes",0);
    ShowAd();
    SceneManager.LoadScene(Constants.loadingScreenLvlName);
    PlayerPrefs.SetString( Constants.nextLevelKeyName, Constants.mainLvlName);
}
  void Reiniciar(){
      cantidadMuertes ++;
      if(cantidadMuertes>1){
          ShowAd();
      }
      
      PlayerPrefs.SetInt("cantidadMuertes",cantidadMuertes);
      int[] arreglo = new int[2]{_coins,cantidadMuertes};
      if(GameObject.Find("Analytics")){
        GameObject.Find("Analytics").SendMessage(
          "OnGameOver",
          arreglo
          );
      }
      SceneManager.LoadScene( SceneManager.GetActiveScene().name ); // reiniciar el nivel
  }

      /*la funcion FormatTime formatea un valor recibido a un formato de tiempo*/
  string FormatTime( float seconds)
  {
    int minutes = 0; // variable que contendra los minutos
    int wholeSeconds = 0;//variable que contendra los segundos enteros
    
    minutes = (int)(seconds/60f);    // convertir a minutos
    wholeSeconds = (int)(seconds-(minutes*60));  //calcular el numero de segundos en base a los minutos
    string mins;
    string secs;
    string mili = ((wholeSeconds-(seconds-(minutes*60)))*-100f).ToString("F0");
    if( minutes > 9) //si los minutos son mayores a 9 los convertimos en string
    {
      mins =  minutes.ToString();
    }
    else      // si los minutos son menores a 9 cologamos un cero antes del numero a mostrar
    {
      mins = "0" + minutes;
    }
    if( wholeSeconds > 9) //si los segundaos son mayores a 9 segundos transformamos el numero en texto
    {
      secs =  wholeSeconds.ToString();
    }
    else            // en caso contrario de ser menores a 9 colocamos un cero antes del numero
    {
      secs = "0" + wholeSeconds;
    }
      //contatentamos los valores de los minutos, segundos y milisegundos y lo retornamos
    return mins+":"+secs+":"+mili;  
  }
  
  /* la función AddCoin suma uan moneda a la cantadad total*/
  public void AddCoin() // sumar una moneda a la cantidad actual
  {
    _coins++; // incrementaos las monedas en 1
    txtCoins.text = "x"+_coins;
    GetComponent<AudioSource>().PlayOneShot(sonidoGanarMoneda);
  }

  /*esta funcion resta a la sald<alud del jugador en la cantida recibida*/
  public void AddDamage(int _damage)
  {

    if( inmuneDelay < tiempoActual)
    {
      body.color = Color.red;
      tiempoActual = 0f;
      _health -= _damage; // restamso la vida
      _healtManager.CalculateSprites(_health);
      Invoke( "RetomarColorOriginal", inmuneDelay);
      GetComponent<AudioSource>().PlayOneShot(sonidoMorir);
    }
  }

  void RetomarColorOriginal()
  {
    body.color = Color.white;
  }
  

  void OcultarTiempoRecord()
  {
    txtTargetTime.transform.parent.gameObject.SetActive(false);
    txtTargetTime.text = " ";
  }
  
  public void BtnPausa()
  {
    panelPausa.SetActive(true);
    Time.timeScale = 0;
  }

  public void BtnMainMenu()
  {
      Time.timeScale = 1;
      PlayerPrefs.SetString( Constants.nextLevelKeyName, Constants.mainLvlName);
      SceneManager.LoadScene( Constants.loadingScreenLvlName);
  }
  public void BtnContinue()
  {
      panelPausa.SetActive(false);
      Time.timeScale = 1;
  }

}
