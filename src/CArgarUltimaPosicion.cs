using UnityEngine;
using UnityEngine.SceneManagement;

public class CArgarUltimaPosicion : MonoBehaviour
{
    [SerializeField]
    private Transform _player;
    // Start is called before the first frame update
    void Start()
    {
        string[] coords = PlayerPrefs.GetString("lastDoor").Split(',');
        _player.position = new Vector3(int.Parse(coords[0]),int.Parse(coords[1]),int.Parse(coords[2]));    
    }
}
