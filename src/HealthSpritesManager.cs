using UnityEngine;

public class HealthSpritesManager : MonoBehaviour
{
    [SerializeField]
    GameObject[] hearts;

    // muestra un corazon por cada punto de vida y oculta los demas
    public void CalculateSprites(int health)
    {
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i].SetActive(i < health);
        }
    }
}
