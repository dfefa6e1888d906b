using UnityEngine;

public class c_move : MonoBehaviour
{
    public float speed= 10f;
    public Transform transform;

    // Start is called before the first frame update
    void Start()
    {
        transform = GetComponent<Transform>();

    }

    // Update is called once per frame
    void Update()
    {
        // Moves downward in world units per second, independent of frame rate.
        transform.position-=new Vector3( 0,speed*Time.deltaTime,0 );

       // Objects below y = -10 are off screen and destroyed to keep spawned count bounded.
       if  (transform.position.y <= -10)
        {
            Destroy(gameObject);
        }
    }
}
