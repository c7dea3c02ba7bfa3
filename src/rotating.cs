using UnityEngine;

public class rotating : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by frame time: 1000 degrees per second about local X, almost three turns.
        transform.Rotate(1000 * Time.deltaTime, 0, 0);
    }
}
