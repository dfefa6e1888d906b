/*
 * Loads the scene named in sceneName whenever LoadScene is invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoaderBehaviour : MonoBehaviour
{
    public string sceneName = "";

    public void LoadScene()
    {
        SceneManager.LoadScene(sceneName);
    }
}
