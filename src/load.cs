using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class load : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("LoadingScene");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Waits six seconds of scaled time, then replaces the current scene with "jui".
    /// </summary>
    IEnumerator LoadingScene()
    {
        yield return new WaitForSeconds(6);
        SceneManager.LoadScene("jui");

   }

}
