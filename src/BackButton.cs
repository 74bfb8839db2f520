/*
 * Button handler that loads the main menu scene directly by its name.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class BackButton : MonoBehaviour
{
    public void BtnBack()
    {
        SceneManager.LoadScene("mainMenu");
    }
}
