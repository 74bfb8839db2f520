/*
 * Spawns a sword at the fire point on Fire1, read from either the cross-platform on-screen input
 * or standard input, then blocks further shots until fireRate seconds of cooldown pass.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class FireWeapon : MonoBehaviour
{
    [SerializeField]
    private Transform firePoint;
    // Rigidbody how will be create
    [SerializeField]
    private Rigidbody2D swordPrefab;
    public float fireRate = 3f;
    private float tiempoActual;
    private bool coolDown;

    [SerializeField]
    AudioClip sonidoDisparo;
  
    // Update is called once per frame
    private void Update()
    {
      // The cooldown is updated before input is read, so the frame that clears it can fire again,
      // about 3 seconds after a shot at fireRate 3.
      if( coolDown)
      {
        if( tiempoActual < fireRate)
        {
          tiempoActual += Time.deltaTime;
        }     
        else
        {
          tiempoActual = 0f;
          coolDown = false;
        }
      }
      
      //activar el arma si se aprieta Fire1
      if ( CrossPlatformInputManager.GetButtonDown("Fire1") || Input.GetButtonDown("Fire1") )
      {
        if(!coolDown)
        {
          Instantiate(swordPrefab, firePoint.position, firePoint.rotation);
          coolDown = true;
          // Needs an AudioSource on the same object.
          GetComponent<AudioSource>().PlayOneShot(sonidoDisparo);
        }
      }
    }
}
