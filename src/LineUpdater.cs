using UnityEngine;

public class LineUpdater : MonoBehaviour
{
    public Transform targetTransform;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();

        if (lineRenderer != null){
            if (targetTransform != null)
            {
                // Point 0 follows this object and point 1 the target, refreshed every frame as
                // both move.
                lineRenderer.SetPosition(0, transform.position);
                lineRenderer.SetPosition(1, targetTransform.position);
            }
            else
            {
                // Hidden while no target is set; nothing here turns it back on.
                lineRenderer.enabled = false;
            }
        }
    }
}
