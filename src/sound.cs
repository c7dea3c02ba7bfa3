using UnityEngine;

public class sound : MonoBehaviour
{

    private bool soundct;
    public GameObject soundoff;
    public GameObject soundon;
    
    void Start()
    {
        
    }

    public void switching()
    {
        soundct = !soundct;
        if (soundct)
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
