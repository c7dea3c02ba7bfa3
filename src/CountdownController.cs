/*
 * Runs a pre-start countdown: LoseTime subtracts one from timmeLeft each second, and Update shows
 * it as minutes:seconds; at zero it stops the coroutine, shows canvace2 and cars, and hides
 * texfalse and GameCamera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownController : MonoBehaviour
{

    public GameObject GameCamera;
    public GameObject canvace2;
    public GameObject texfalse;


    public Text countdownText;
    public GameObject cars;
    public int timmeLeft = 5;
    public bool paused;


    void Start()
    {
        StartCoroutine("LoseTime");
        Time.timeScale = 1;
        AudioListener.volume = 1;
        paused = false;

    }
    void Update()
    {
        // timmeLeft / 60 is integer division, so 5 gives min 0 and sec 5, and the unpadded label
        // reads "0:5".
        float min = Mathf.Floor(timmeLeft / 60);
        float sec = timmeLeft % 60;

        countdownText.text = min + ":" + sec;
        if (timmeLeft <= 0)
        {
            StopCoroutine("LoseTime");
            canvace2.SetActive(true);
            texfalse.SetActive(false);
            cars.SetActive(true);
            GameCamera.SetActive(false);
        }
    }

    IEnumerator LoseTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            timmeLeft -= 1;
        }
    }
    
}
