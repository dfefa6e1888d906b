using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashBehaviour : MonoBehaviour
{
    public string sceneName = "";

    /// <summary>
    /// Runs each time the object is enabled, so re-enabling restarts the countdown and can queue a
    /// second load.
    /// </summary>
    void OnEnable()
    {
        // Kick off countdown
        StartCoroutine(WaitAndLoad(2f));
    }
    /// <summary>
    /// Time-scaled wait: with Time.timeScale at 0 the load never fires.
    /// </summary>
    System.Collections.IEnumerator WaitAndLoad(float waitTime)
    {
        // Wait for X seconds
        yield return new WaitForSeconds(waitTime);
        // Load scene
        SceneManager.LoadScene(sceneName);
    }
}
