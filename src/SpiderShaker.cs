using UnityEngine;

public class SpiderShaker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rerolled every frame; integer ranges exclude the max, so x and y reach 49.
        GetComponent<ConstantForce>().force = new Vector3(Random.Range(-50, 50), Random.Range(-50, 50), Random.Range(-100, 100));
    }
}
