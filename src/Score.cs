/*
 * Runs the score, game-over and ad flow for one play of the scene. Awake zeroes the shared score
 * and the time scale, and Start reads the saved high score, hides the game-over labels and starts
 * loading an interstitial. Each physics step shows the score and, once the player's MoveAnimation
 * reports it has been outside the play area for at least TimeToRestart, shows the game-over
 * screen, saves a new high score and lets the player fall. RestartGame shows the ad if it is ready
 * and starts the SlideBack animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Score : MonoBehaviour
{
    public string AdmobInterGoogle;
    public string AdmobInterIos;

    /// <summary>
    /// Static so Move can add to it without a reference; Awake resets it because a static keeps its
    /// value across scene reloads.
    /// </summary>
    public static int score;
    public int highscore;

    public Text text;
    public Text gameOverText;
    public Text gameOverScoreText;
    public Text gameOverHighScoreText;

    public GameObject Player;
    public Button restart;
    Rigidbody rb;

    private InterstitialAd interstitial;
    private AdRequest request;

    Animator gameOverAnim;
    Animator playerAnim;
    AudioSource gameoveraudiosource;
    public AudioClip gameoveraudio;
    ParticleSystem particles;
    SkinnedMeshRenderer PlayerMesh;
    SkinnedMeshRenderer[] PlayerMeshes;
    MeshRenderer PlayerMesh2;
    MeshRenderer[] PlayerMeshes2;
    /// <summary>
    /// Compared with the MoveAnimation's timeoutofarea in FixedUpdate.
    /// </summary>
    public float TimeToRestart = 20f;


    #region InterstitialAds

    /// <summary>
    /// Handlers are attached before LoadAd so the loaded or failed event reaches them.
    /// </summary>
    public void RequestInterstitial()
    {

        string adUnitId = AdmobInterGoogle;
        interstitial = new InterstitialAd(adUnitId);
        request = new AdRequest.Builder().Build();

        interstitial.AdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.AdOpened += HandleInterstitialOpened;
        // Called when the ad starts to close.
        interstitial.AdClosing += HandleInterstitialClosing;
        // Called when the user returns from the app after an ad click.
        interstitial.AdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

        interstitial.LoadAd(request);

    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // Pauses time-scaled updates and physics while the ad covers the game;
        // HandleInterstitialClosing sets the scale back to 1.
        Time.timeScale = 0;
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        Time.timeScale = 1;
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // After this the field holds a destroyed ad; a new one is only made by
        // RequestInterstitial, which Start calls after the scene reloads.
        interstitial.Destroy();
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    public void ShowInterstitial()
    {
        // If the ad has not loaded yet, it is destroyed and the restart goes ahead with no ad.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            this.interstitial.Destroy();
        }
      
    }

    #endregion InterstitialAds

    void Awake ()
    {
        // Time.timeScale survives scene reloads, so a pause left by an open ad is undone here.
        Time.timeScale = 1; 
        score = 0;
    }

	// Use this for initialization
	void Start ()
    {
        // GetInt gives 0 when no high score has been saved yet.
        highscore = PlayerPrefs.GetInt("HighScore");
        gameOverText.text = string.Empty;
        gameOverScoreText.text = string.Empty;
        gameOverHighScoreText.text = string.Empty;
        restart.gameObject.SetActive(false);

        RequestInterstitial();
        rb = Player.GetComponent<Rigidbody>();
        gameOverAnim = gameOverText.GetComponent<Animator>();
        playerAnim = Player.GetComponent<Animator>();
        gameoveraudiosource = GetComponent<AudioSource>();
        particles = Player.GetComponentInChildren<ParticleSystem>();
        PlayerMeshes = Player.GetComponentsInChildren<SkinnedMeshRenderer>();
        PlayerMeshes2 = Player.GetComponentsInChildren<MeshRenderer>();
    }

    void FixedUpdate()
    {
        // Supplies isinplayarea, timeoutofarea and speed, the state that decides game over.
        MoveAnimation script = Player.GetComponent<MoveAnimation>();

        text.text = "Score: " + score.ToString();
        
        if (!script.isinplayarea && script.timeoutofarea >= TimeToRestart)
        {
            // GameOver is still false only in the first step of game over, so the sound, particles
            // and hiding of the player's meshes happen once while the steps below repeat every
            // step.
            if(!gameOverAnim.GetBool("GameOver"))
            {
                gameoveraudiosource.PlayOneShot(gameoveraudio);
                particles.Play();
                foreach (SkinnedMeshRenderer mr in PlayerMeshes)
                {
                    mr.enabled = false;
                }
                foreach (MeshRenderer mr in PlayerMeshes2)
                {
                    mr.enabled = false;
                }
            }
            gameOverAnim.SetBool("GameOver", true);
            gameOverText.text = "GAME OVER";
            gameOverScoreText.text = "Score: " + score.ToString();
            // The >= also rewrites on a tie: with highscore 10 and score 10, 10 is saved again.
            if(score>=highscore)
            {
                PlayerPrefs.SetInt("HighScore", score);
                highscore = score;
            }
            gameOverHighScoreText.text = "Highscore: " + highscore.ToString();

            text.text = string.Empty;
         
         restart.gameObject.SetActive(true);
            // Hands the player to physics so it falls under gravity.
            rb.isKinematic = false;
            rb.useGravity = true;

            playerAnim.SetBool("IsWalking", false);
            // Once the player is at or below y 0 and no restart has begun, it is frozen there with
            // its speed zeroed; after RestartGame sets SlideBack this stops applying.
            if (Player.transform.position.y<=0 && !gameOverAnim.GetBool("SlideBack"))
            {
                rb.isKinematic = true;
                rb.useGravity = false;
                script.speed = 0;
            }
        }
    }

    /// <summary>
    /// The scene is not reloaded here; showing the ad, or destroying it if not loaded, comes before
    /// the SlideBack animation starts.
    /// </summary>
    public void RestartGame()
    {
        ShowInterstitial();
        Animator restarttext = gameOverText.GetComponent<Animator>();
        restarttext.SetBool("SlideBack", true);
    }
}
