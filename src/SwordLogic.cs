using UnityEngine;

public class SwordLogic : MonoBehaviour
{
    [SerializeField]
    float speed = 10f;

    void Update()
    {
        transform.Translate(speed * Time.deltaTime, 0f, 0f);
    }

    //si la espada toca un enemigo le resta vida y desaparece
    private void OnTriggerEnter2D(Collider2D otro)
    {
        if (otro.CompareTag("enemy"))
        {
            otro.SendMessage("SubstractHealth", 1);
            Destroy(gameObject);
        }
    }
}
