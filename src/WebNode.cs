using UnityEngine;

public class WebNode : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other) {
        if (other.GetComponent<WebNode>() != null){
            // Each entry of a WebNode adds another FixedJoint welding it to this node, and turns
            // it grey.
            other.gameObject.AddComponent<FixedJoint>().connectedBody = GetComponent<Rigidbody>();

            Renderer[] renderers = other.GetComponentsInChildren<Renderer>();

            for (int i = 0; i < renderers.Length; i++){
                renderers[i].material.color = Color.gray;
            }
        }
    }
}
