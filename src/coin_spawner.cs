/*
 * Spawns coins in repeating bursts of three, each at a random x across the road and at this
 * object's y and z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coin_spawner : MonoBehaviour
{
    public GameObject coinprefabs;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(coinspawner());  
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void coinspawn()
    {
        float point=Random.Range(-2.13f,2.17f); 
       
         Instantiate(coinprefabs,new Vector3(point,transform.position.y,transform.position.z),Quaternion.identity);   
        

    }
    IEnumerator coinspawner()
    {
        while (true)
        {
            int safeunsafe= Random.Range(10,20)    ;
            // One cycle waits 0.75 s, 0.1 s and 0.5 s before its three coins, so a burst takes
            // 1.35 s of scaled time and halts while Time.timeScale is zero.
            yield return new WaitForSeconds(0.75f);
            coinspawn();
            yield return new WaitForSeconds(0.1f);
            coinspawn();
            yield return new WaitForSeconds(0.5f);
            coinspawn();


            
        }
    }
}
