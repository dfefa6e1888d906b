/*
 * Drives the in-game HUD and pause flow. Each frame it copies the saved high score and
 * score_mange's running score into two labels. pauseGame and Resumegame work as a pair: one sets
 * Time.timeScale to zero, shows the pause panel, hides the pause button and plays the pause music,
 * and the other undoes each of those steps. Restart1 and Restart load scenes by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game_controller : MonoBehaviour
{
    public p_move pmoves;
    public Text highscoreText;
    public Text scoreText;
  
    public int score;
    public int highscore;
    
    public  score_mange score_manager;
    public GameObject gamepausepannel;
    public GameObject gamepannelbutton;
    public AudioSource soundman;
    public AudioSource pausemus;
    // Start is called before the first frame update
    void Start()
    {
       
        
        gamepausepannel.SetActive(false);
        gamepannelbutton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // score_mange writes this same PlayerPrefs key, so a new record appears here on the frame
        // it is saved.
        highscore=PlayerPrefs.GetInt("Highscore");
        score = score_manager.score;
        highscoreText.text = "HighScore: " + highscore.ToString();
        scoreText.text = "Your Score: " + score.ToString();
    }
    public void Restart1()
    {
        SceneManager.LoadScene("Game");
        pausemus.Pause();
    }
    public void Restart()
    {
       SceneManager.LoadScene("starting");
        pausemus.Play();
    }

    public void pauseGame()
    {
        Time.timeScale = 0f;
        gamepausepannel.SetActive(true);
        gamepannelbutton.SetActive(false);
        pausemus.Play();
    }

    public void Resumegame()
    {
        Time.timeScale = 1f;
        gamepausepannel.SetActive(false);
           gamepannelbutton.SetActive(true);
        pausemus.Pause();
    }
    public void playThisSoundEffect()
    {
        soundman.Play();
    }
 
}
