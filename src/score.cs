/*
 * Awards 100 points when this object's trigger touches an object tagged "p". It hides that object,
 * updates countText and shows score_text and both coin objects until HideAfterPickup hides them
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class score : MonoBehaviour
{

    public GameObject coin;
    
    
    public GameObject coin1;
    
    
    public GameObject score_text;
    
    
    public Text countText;
    
    
    private int count;
    
    
    void Start()
{
    count = 0;
    SetCountText();
    
    
}
void Update()
{
    

}


    void OnTriggerEnter(Collider other)
{
	if (other.gameObject.CompareTag("p"))
	{
		other.gameObject.SetActive (false);
		count = count + 100;
		SetCountText ();
        score_text.SetActive(true);
        
        StartCoroutine("HideAfterPickup");

            coin.SetActive(true);
            

                coin1.SetActive(true);



    }
}

void SetCountText() {
	countText.text = count.ToString();
	
}


    IEnumerator HideAfterPickup()
    {
        // score_text is hidden almost at once, while the coins stay visible for about one more
        // second.
        yield return new WaitForSeconds(0.001f);
        score_text.SetActive(false);
        yield return new WaitForSeconds(1f);
        coin.SetActive(false);
        coin1.SetActive(false);
       

    }



}
