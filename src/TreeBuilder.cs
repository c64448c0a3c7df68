/*
 * Builds a tree once at start: ten trunk parts are stacked one unit apart upward from height, then
 * a run of branch parts steps 0.3 along x near the height the trunk ended at. All parts are
 * parented under this object.
 */
using UnityEngine;

public class TreeBuilder : MonoBehaviour
{
    public float num_branches, num_parts, height = -20f, length;
    public Vector3 branch_origin, trunk_origin, branch_size;
    public GameObject trunkPart, branchPart;

    // Start is called before the first frame update
    void Start()
    {
        num_parts = Random.Range(6f, 10f);

        for (int i = 0; i < 10; i++){
            trunk_origin = new Vector3(Random.Range(-0.2f, 1f), height, 0.2f);

            GameObject trunk = Instantiate(trunkPart, trunk_origin, Quaternion.identity);
            trunk.transform.parent = transform;

            height++;
        }

        // The int counter is compared with the float num_parts, so a num_parts of 7.4 yields eight
        // branches (i = 0 to 7).
        for (int i = 0; i < num_parts; i++){
            branch_origin = new Vector3(length, Random.Range(height - 0.2f, height + 0.2f), 0f);

            GameObject branch = Instantiate(branchPart, branch_origin, Quaternion.identity);
            branch.transform.parent = transform;
            
            length += 0.3f;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
