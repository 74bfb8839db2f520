using UnityEngine;

public class CoinLogic : MonoBehaviour {
    [SerializeField]
    private GameControl control;
	// Use this for initialization
	void Start () {
        control = GameObject.FindGameObjectWithTag("control").GetComponent<GameControl>();
	}
  //evento que se activa al entrar en colision con una trigger
  private void OnTriggerEnter2D(Collider2D otro)
  {
    //si el GameObject etiquetado con "Player" entra en colision con la trigger sumamos 1 moneda
    //a las monedas totales y destruimos la moneda
    if ( otro.CompareTag("Player") )
    {
      control.AddCoin();
      Destroy(gameObject);
    }
  }
}
