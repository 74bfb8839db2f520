using UnityEngine;

public class EnemyLogic : MonoBehaviour {
    private GameControl _gameControl;
    public float speed;
    public float jump;
    /// <summary>
    /// Stays at 1 or -1, flipped by each "limite" trigger, so the walk animation is always on.
    /// </summary>
    float newInVel = 1f;
    private float moveVelocity;
    [SerializeField]
    private Animator anim;
    public bool invert;
    private Quaternion rot;
    private bool morir;

    [SerializeField]
    AudioClip sonidoMorir;

    [SerializeField]
    GameObject deadBody;
  //Use this for initialization
  void Start () {
    _gameControl = GameObject.FindWithTag("control").GetComponent<GameControl>();
  }
  
  //Update is called once per frame
  void Update () {
    
    //la velocidad de movimiento es cero
    moveVelocity = 0f;
    //unas veces el personaje se mueve a la izquierda y otras a la derecha, por ello, aunque
    //la velocidad de movimiento sea cero, hay que indicar al objeto si debe estar quieto o
    //corriendo, como si estuviera corriendo hacia los lados
    if ( newInVel != 0 )    
    {
      anim.SetBool("caminar",true);
    }
    else
    {
      anim.SetBool("caminar",false);
    }
    //repetiremos lo mismo con la rotacion 
    if (newInVel < -0.1f)
    {
        // invert reverses the movement but not the facing, which always follows newInVel.
        if( invert){
            moveVelocity = speed;
        }
        else{
            moveVelocity = -speed;
        }
      rot = Quaternion.Euler(0, 180, 0);
      transform.rotation = rot;
    }
    if ( newInVel > 0.1f)
    {
        if( invert){
        moveVelocity = -speed;
        }
        else{
          moveVelocity = speed;
        }
      rot = Quaternion.Euler(0, 0, 0);
      transform.rotation = rot;
    }

    if( morir)
    {
        moveVelocity = 0;
    }
    
    // Only x is driven, so gravity keeps acting on y.
    GetComponent<Rigidbody2D>().velocity = new Vector2( moveVelocity,GetComponent<Rigidbody2D>().velocity.y );
  }

  private void SubstractHealth(int damageAmount)
  {
        // damageAmount is ignored, so any hit kills. The sound plays on the parent's source
        // because this object is destroyed right away.
        morir = true;
        transform.parent.GetComponent<AudioSource>().PlayOneShot(sonidoMorir);
        Instantiate( deadBody, transform.position, transform.rotation );
        Destroy(gameObject);
  }

  private void OnTriggerEnter2D(Collider2D otro)
  {
      if(otro.CompareTag("limite"))
      {
          newInVel *= -1;
      }
  }

  private void OnTriggerStay2D(Collider2D otro)
  {
      if( otro.CompareTag("Player"))
      {
          // Stay fires every physics step while overlapping, so damage keeps coming until the
          // player leaves.
          _gameControl.SendMessage("AddDamage",1);
      }
  }
}
