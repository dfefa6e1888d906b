/*
 * Controls the player car and what it runs into. Each frame Movement shifts the car sideways at
 * speed units per second while an arrow key is held and tilts it toward ±47 degrees, then clamp
 * keeps x within ±1.9. Touching a "car"-tagged trigger ends the run: the crash sound plays, the
 * music pauses, the game-over panel shows and time stops. A "coin"-tagged trigger is destroyed and
 * adds one to c1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class p_move : MonoBehaviour
{
   
    public float speed = 5;
    public float rotationspeed = 5f;
    public Transform transform;
    public int c1;
    public Text c2;
    
   [SerializeField] private AudioSource skidAudio;
    [SerializeField] private AudioSource coinAudio;
    [SerializeField] private AudioSource crashAudio;
    
    public AudioSource bb;
    public score_mange scorevalue;
    public GameObject gameoverpannel;
    
    // Start is called before the first frame update
    void Start()
    {
        gameoverpannel.SetActive(false);
        // Sets timeScale back to 1 because a crash or a pause leaves it at 0, and the value
        // carries over scene loads.
        Time.timeScale = 1f;
        bb.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Movement runs before clamp, so a step past the road edge is pulled back on the same
        // frame.
        Movement();
        clamp();
       
       
    }
    void Movement()
    {
       
        
        if (Input.GetKey(KeyCode.RightArrow))
        {
            if (!skidAudio.isPlaying) skidAudio.Play();
            transform.position += new Vector3(speed * Time.deltaTime,0,0);
            transform.rotation=Quaternion.Lerp(transform.rotation , Quaternion.Euler (0,0,-47),rotationspeed*Time.deltaTime );
            

        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            if (!skidAudio.isPlaying) skidAudio.Play();
            transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, 47), rotationspeed * Time.deltaTime);

        }
        
        if (transform.rotation.z !=90f)
        {
            // Pulls the tilt back toward upright at a rate of 10, so the car straightens once the
            // arrow keys are released.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler (0, 0, 0), 10*Time.deltaTime);
        }
        

    }
    void clamp()
    {
        if (transform.position.x < -1.9f)
        {
            transform.position = new Vector3(-1.9f, transform.position.y, transform.position.z);
        }

        if (transform.position.x > 1.9f)
        {
            transform.position = new Vector3(1.9f, transform.position.y, transform.position.z);
        }
       }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "car")
        {
            crashAudio.Play();
           bb.Pause();
            gameoverpannel.SetActive(true);

           Time.timeScale = 0f ;
        }
        else if(collision.gameObject.tag == "coin")
        {
            c1++;
            Destroy(collision.gameObject);
            c2.text = "coins: " + c1.ToString();
            coinAudio.Play();
        }
            
    }
    
    

   
}
