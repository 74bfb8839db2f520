using UnityEngine;

public class DestruirConTiempo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,2.5f);
    }
}
