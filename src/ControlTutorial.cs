/*
 * Activates either the tutorial object or the normal one from the saved tutorial flag; a missing
 * key reads as 0, so a first run sees the tutorial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlTutorial : MonoBehaviour
{
    [SerializeField]
    GameObject tutorial;
    [SerializeField]
    GameObject normal;
    
    // Start is called before the first frame update
    void Start()
    {
        int tut = PlayerPrefs.GetInt("tutorial",0);
        if( tut == 0)
        {
            tutorial.SetActive(true);
            normal.SetActive(false);
        }
        else
        {
            tutorial.SetActive(false);
            normal.SetActive(true);
        }
    }
}
