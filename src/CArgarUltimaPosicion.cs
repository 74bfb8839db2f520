using UnityEngine;
using UnityEngine.SceneManagement;

public class CArgarUltimaPosicion : MonoBehaviour
{
    [SerializeField]
    private Transform _player;
    // Start is called before the first frame update
    void Start()
    {
        string[] coords = PlayerPrefs.GetString(Constants.curDoorKeyName).Split(',');
        _player.position = new Vector3(float.Parse(coords[0]),float.Parse(coords[1]),float.Parse(coords[2]));    
    }
}
