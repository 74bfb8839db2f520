using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CArgarUltimaPosicion : MonoBehaviour
{
    [SerializeField]
    private Transform _player;
    // Start is called before the first frame update
    void Start()
    {
        // Position is stored by DoorLogic as "x,y,z". Invariant culture must be used here too, or
        // a decimal comma would break the split.
        if (!PlayerPrefs.HasKey(Constants.curDoorKeyName)) return; // ninguna puerta guardada aun
        string[] coords = PlayerPrefs.GetString(Constants.curDoorKeyName).Split(',');
        _player.position = new Vector3(float.Parse(coords[0], CultureInfo.InvariantCulture),float.Parse(coords[1], CultureInfo.InvariantCulture),float.Parse(coords[2], CultureInfo.InvariantCulture));    
    }
}
