/*
 * Counts the run's score and keeps the saved high score. The Score coroutine adds one point per
 * 0.8 s of scaled time, so scoring halts while Time.timeScale is zero. Start shows the stored high
 * score, the previous run's score and the coin count, each read once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class score_mange : MonoBehaviour
{
    public p_move pp;
    public int score = 0;
    public int highscore = 0;
    public int cc;
    /// <summary>
    /// Static, so the value survives a scene reload; Start runs before the first tick, so it still
    /// shows the previous run.
    /// </summary>
    public static int lastscore;
    public Text scoreText;
    public Text highscoreText;
    public Text lastscoreText;
    public Text coin;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Score());
        cc = pp.c1;
        highscore= PlayerPrefs.GetInt("Highscore", 0);      
        highscoreText.text = "Highscore: " + highscore.ToString();
        
       
        lastscoreText.text = "lastscore:" + lastscore.ToString();
        coin.text = "coins: " + cc.ToString();
    }

    // Update is called once per frame
    void Update()
    {
       
        scoreText.text=score.ToString();

        //Highest score 
        if (score> highscore)
        {
            highscore = score;
            // Saved on each frame the record rises; for example, a score of 12 over a stored 11
            // writes 12 at once.
            PlayerPrefs.SetInt("Highscore", highscore);
            Debug.Log("Highscore: " + highscore.ToString());
        }
       
        
       
    }
    IEnumerator Score()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.8f);
            score = score + 1;
            lastscore = score;
        }
        
    }
    
    IEnumerator Reload()
    {
       yield return new WaitForSeconds(Random.Range(5, 10));
       SceneManager.LoadScene("Game");
       

    }
}
