using UnityEngine;
using UnityEngine.UI;

public class CurrentCoins : MonoBehaviour
{
    [SerializeField]
    Text coinsTxt;

    public int totalCoins;
    // Start is called before the first frame update
    void Start()
    {
        totalCoins = PlayerPrefs.GetInt("coins",0);
        coinsTxt.text = "x" + totalCoins;
    }
}
