using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class car_spawner : MonoBehaviour
{
    public float spp=1f;
    public GameObject[] car;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(spawncar());
        // Spawn interval comes from the menu's star object kept via DontDestroyOnLoad; without it
        // FindObjectOfType returns null and Start throws.
        spp = FindObjectOfType<star>().speed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void cars()
    {
        int rand = Random.Range(0, car.Length);
        // Horizontal spawn range matches the road width; the float Random.Range includes 2.17.
        float point = Random.Range(-2.13f,2.17f);
        // Rotated 90 degrees on z so car sprites face down the road.
        Instantiate(car[rand],new Vector3 (point,transform.position.y,transform.position.z),Quaternion.Euler (0,0,90));
    }
    IEnumerator spawncar()
    {
        while (true)
        {
            // spp is re-read every loop, so the menu value set after the first wait still applies.
            yield return new WaitForSeconds(spp);
            cars();
        }
    }
}
