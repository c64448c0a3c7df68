using UnityEngine;

public class Exitor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any nonzero Cancel axis value quits, in either direction.
        if (Input.GetAxis("Cancel") != 0){
            Application.Quit();
        }
    }
}
