using UnityEngine.SceneManagement;
using UnityEngine;

public class star : MonoBehaviour
{

    /// <summary>
    /// Seconds between car spawns: lower means denser traffic.
    /// </summary>
    public float speed ;
    [SerializeField] private AudioSource btnaudio;
    static star kept;


    // Start is called before the first frame update
    void Start()
    {
        // Kept alive so car_spawner in the game scene can read speed; the one kept from an earlier
        // menu visit goes, so only the star that this menu's buttons set is found.
        if (kept != null) Destroy(kept.gameObject);
        kept = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Easy()
    {
        speed = 1.2f;
        LoadScene();
        btnaudio.Play();
        
    }
    public void Medium()
    {
        speed = 0.9f;
        LoadScene();
        btnaudio.Play();
    }
    public void Hard()
    {
        speed = 0.45f;
        LoadScene();
        btnaudio.Play();
    }
    void LoadScene()
    {
        // Loads build index 1, so the game scene must sit at that index.
        SceneManager.LoadScene(1);
       
    }
}
