/*
 * Toggles global audio pause from a UI call and swaps which of soundon and soundoff is shown.
 */
using UnityEngine;

public class sound : MonoBehaviour
{

    private bool muted;
    public GameObject soundoff;
    public GameObject soundon;
    
    void Start()
    {
        
    }

    public void switching()
    {
        // muted starts false, so the first call pauses audio and shows soundon.
        muted = !muted;
        if (muted)
        {
            AudioListener.pause = true;
            soundon.SetActive(true);
            soundoff.SetActive(false);
            print("On");
        }

        else
        {
            AudioListener.pause = false;
            soundon.SetActive(false);
            soundoff.SetActive(true);
            print("Off");
        }
    }
}
