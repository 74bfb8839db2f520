using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraControl : MonoBehaviour 
{
  [SerializeField]
  private Transform objetivo; // el objetivo que la camara seguira
	// Use this for initialization
	void Start () 
  {
    //si el objetivo es nulo buscaremos al objetivo como el GameObject etiquetado como "Player"
    if ( !objetivo )
    {
      objetivo = GameObject.FindGameObjectWithTag("Player").transform;
    }        
  }
  
  //Update is called once per frame
  void LateUpdate () 
  {
    if ( objetivo )
    {
      Vector3 posicion = objetivo.position;
      posicion.z = -10;
      transform.position = posicion;
    }
  }
}
