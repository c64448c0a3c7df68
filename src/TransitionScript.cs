using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Switches to SampleScene about five seconds after this object starts.
/// </summary>
public class TransitionScript : MonoBehaviour
{
    private float timeLeft;
    // Start is called before the first frame update
    void Start()
    {
        timeLeft = 5.0f;
    }

    // Update is called once per frame
    void Update()
    {
        timeLeft -= Time.deltaTime;

        if (timeLeft < 0){
            SceneManager.LoadScene("SampleScene");
        }
    }
}
