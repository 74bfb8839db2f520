using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    // carga el nivel guardado en nextLvl
    void Start()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString(Constants.nextLevelKeyName));
    }
}
