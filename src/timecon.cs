/*
 * Runs the gameplay level timer. Start picks a time limit from the saved level_number, a coroutine
 * removes one each second, and Update displays the remainder; at zero, Update shows the fail panel
 * and makes one interstitial ad attempt. The public resume, Puse, retry and home methods drive the
 * pause panel and scene changes, and each plays the click sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using admob;
using UnityEngine.UI;


public class timecon : MonoBehaviour
{
    public AudioSource click;

    public GameObject pausepanel;
    public GameObject loading;

    public Text countdownTextt;
    public GameObject failpanel;

    
    /// <summary>
    /// This default limit is kept when level_number matches none of the values 0 to 19.
    /// </summary>
    public int timeLeft = 90;  
    public bool paused;
    public static bool timerstart;

    private bool levfail;

    private bool ads;
    void Start()
    {
        StartCoroutine("LoseTime");
        Time.timeScale = 1;
        AudioListener.volume = 1;
        paused = false;
        // If the key is missing, GetInt returns 0, which gives 110 seconds.
        if (PlayerPrefs.GetInt("level_number") == 0)
        {
            timeLeft = 110;
        }
        else if (PlayerPrefs.GetInt("level_number") == 1)
        {
            timeLeft = 150;
        }

        else if (PlayerPrefs.GetInt("level_number") == 2)
        {
            timeLeft = 180;
        }
        else if (PlayerPrefs.GetInt("level_number") == 3)
        {
            timeLeft = 230;
        }
        else if (PlayerPrefs.GetInt("level_number") == 4)
        {
            timeLeft = 300;
        }
        else if (PlayerPrefs.GetInt("level_number") == 5)
        {
            timeLeft = 350;
        }
        else if (PlayerPrefs.GetInt("level_number") == 6)
        {
            timeLeft = 400;
        }
        else if (PlayerPrefs.GetInt("level_number") == 7)
        {
            timeLeft = 410;
        }
        else if (PlayerPrefs.GetInt("level_number") == 8)
        {
            timeLeft = 450;
        }
        else if (PlayerPrefs.GetInt("level_number") == 9)
        {
            timeLeft = 480;
        }


        // This chain is separate from the one above but only matches 10 to 19, so at most one
        // branch sets the limit.
        if (PlayerPrefs.GetInt("level_number") == 10)
        {
            timeLeft = 110;
        }
        else if (PlayerPrefs.GetInt("level_number") == 11)
        {
            timeLeft = 150;
        }

        else if (PlayerPrefs.GetInt("level_number") == 12)
        {
            timeLeft = 180;
        }
        else if (PlayerPrefs.GetInt("level_number") == 13)
        {
            timeLeft = 230;
        }
        else if (PlayerPrefs.GetInt("level_number") == 14)
        {
            timeLeft = 300;
        }
        else if (PlayerPrefs.GetInt("level_number") == 15)
        {
            timeLeft = 350;
        }
        else if (PlayerPrefs.GetInt("level_number") == 16)
        {
            timeLeft = 390;
        }
        else if (PlayerPrefs.GetInt("level_number") == 17)
        {
            timeLeft = 410;
        }
        else if (PlayerPrefs.GetInt("level_number") == 18)
        {
            timeLeft = 450;
        }
        else if (PlayerPrefs.GetInt("level_number") == 19)
        {
            timeLeft = 480;
        }




    }
    void Update()
    {
        // With 230 seconds, integer division gives min 3 and sec 50, shown as "3:50". Seconds are
        // not zero-padded, so 65 shows as "1:5".
        float min = Mathf.Floor(timeLeft / 60);
        float sec = timeLeft % 60;

        countdownTextt.text = min + ":" + sec;
        if (timeLeft <= 0)
        {
            StopCoroutine("LoseTime");

           
            failpanel.SetActive(true);
            // Update keeps running after zero, so the ads flag limits the ad attempt to the first
            // such frame. If no interstitial is ready, it only starts loading one.
            if (!ads)
            {
                ads = true;
                if (Admob.Instance().isInterstitialReady())
                {
                    Admob.Instance().showInterstitial();
                    Admob.Instance().loadInterstitial();
                }
                else
                {
                    Admob.Instance().loadInterstitial();
                }
            }


        }
    }

    IEnumerator LoseTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            timeLeft -= 1;
        }
    }

    public void resume()
    {
        // Undoes Puse: restores volume and normal time scale and hides the pause panel.
        AudioListener.volume = 1;



        pausepanel.SetActive(false);
        Time.timeScale = 1;
        click.Play();
    }
    public void Puse()
    {
        AudioListener.volume = 0;
        pausepanel.SetActive(true);
        // LoseTime waits with WaitForSeconds, which uses scaled time, so this near-zero scale
        // effectively halts the countdown while paused.
        Time.timeScale = 0.0001f;
        click.Play();
        if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
            Admob.Instance().loadInterstitial();
        }
        else
        {
            Admob.Instance().loadInterstitial();
        }
    }

    public void retry()
    {
        AudioListener.volume = 1;
        // Restores volume first, since Puse sets it to 0, then reloads the Gameplay scene.
        Application.LoadLevel("Gameplay");
        click.Play();
  
    }
    public void home()
    {
        AudioListener.volume = 1;
        loading.SetActive(true);
        Time.timeScale = 1;
        Application.LoadLevel("jui");
        click.Play();
    }




}
