/*
 * Loads the scene named in Scene in place of the current one, or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string Scene;
    public void LoadScene()
    {
        SceneManager.LoadScene(Scene);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
