using UnityEngine;
using UnityEngine.SceneManagement;

public class soundmanger : MonoBehaviour
{
    public static soundmanger instance;
    public AudioSource bgmusic;
    public void Awake()
    {
        // First instance persists across scenes; duplicates from reloaded scenes destroy
        // themselves so music plays once.
        if (instance == null)
        {
            instance=this ;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance==this)
        {
            return;
        }
        else
        {
            Destroy(gameObject);
        }
       

    }
    // Start is called before the first frame update
    void Start()
    {
        bgmusic = GetComponent<AudioSource>();
        bgmusic.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
