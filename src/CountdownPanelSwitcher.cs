/*
 * Runs the same one-second countdown from 5. At zero it switches a larger set of objects: it hides
 * textt, cmar and canvrt and shows cars, rcccan, tttimer and pusee.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountdownPanelSwitcher : MonoBehaviour
{
    public GameObject canvrt;
    
    public GameObject pusee;
    public GameObject cmar;

    public GameObject rcccan;

    public GameObject textt;

    public Text countdownText;
    public GameObject cars;
    public GameObject tttimer;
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
        float min = Mathf.Floor(timmeLeft / 60);
        float sec = timmeLeft % 60;

        countdownText.text = min + ":" + sec;
        // This check runs every frame, so once the count reaches zero these SetActive calls repeat
        // on each frame. Stopping LoseTime ends the decrements.
        if (timmeLeft <= 0)
        {
            StopCoroutine("LoseTime");
            
            textt.SetActive(false);
            cars.SetActive(true);

            rcccan.SetActive(true);

            
            
            cmar.SetActive(false);

            
            tttimer.SetActive(true);
            pusee.SetActive(true);
            canvrt.SetActive(false);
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
