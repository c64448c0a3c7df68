/*
 * Turns two clicks on TrunkWebbery nodes into a chain of WebNode copies strung between them. The
 * first click stores the start node. A later click on a different node builds the chain: each copy
 * is placed one fixed step further toward the end node, jointed to the previous copy, and made the
 * LineUpdater target of that copy. The end node is then locked to the last copy, and both stored
 * nodes are cleared.
 */
using UnityEngine;

public class WebBuilder : MonoBehaviour
{
    private TrunkWebbery startNode, endNode;

    public WebNode webNode;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void NodeClicked(TrunkWebbery node)
    {
        if (startNode == null){
            startNode = node;
        }else{
            // Clicking the start node again is ignored, so it stays selected.
            if (endNode == null && node != startNode){
                endNode = node;

                GameObject webString = new GameObject();
                webString.name = "WebString";

                WebNode firstWebNode = Instantiate(webNode);
                WebNode currentNode = firstWebNode;
                WebNode endWebNode = Instantiate(webNode);

                firstWebNode.transform.position = startNode.transform.position;
                firstWebNode.transform.parent = webString.transform;
                firstWebNode.GetComponent<ConfigurableJoint>().connectedBody = startNode.GetComponent<Rigidbody>();
                
                Vector3 distanceDiff = startNode.transform.position - endNode.transform.position;
                // The chain uses about one step per two units of distance, with at least one step;
                // a distance of 9 gives numNodes 4, and posDiff is then a quarter of the gap.
                int numNodes = (int)Mathf.Max(1, distanceDiff.magnitude/2f);
                Vector3 posDiff = distanceDiff/numNodes;
                for (int i = 0; i  < numNodes-1; i++){
                    WebNode web = Instantiate(webNode);
                    web.name = "Web " + i;
                    currentNode.transform.parent = webString.transform;

                    web.transform.position = currentNode.transform.position - posDiff;
                    web.GetComponent<ConfigurableJoint>().connectedBody = currentNode.GetComponent<Rigidbody>();
                    currentNode.GetComponent<LineUpdater>().targetTransform = web.transform;
                    currentNode = web;
                }
                currentNode.transform.parent = webString.transform;

                // This is step number numNodes, so the end copy lands exactly on endNode's
                // position.
                endWebNode.transform.position = currentNode.transform.position - posDiff;
                endWebNode.transform.parent = webString.transform;
                endWebNode.GetComponent<ConfigurableJoint>().connectedBody = currentNode.GetComponent<Rigidbody>();

                currentNode.GetComponent<LineUpdater>().targetTransform = endWebNode.transform;

                // Attach the end node to the last web node
                ConfigurableJoint config = endNode.gameObject.AddComponent<ConfigurableJoint>();
                config.connectedBody = endWebNode.GetComponent<Rigidbody>();
                config.xMotion = ConfigurableJointMotion.Locked;
                config.yMotion = ConfigurableJointMotion.Locked;
                config.zMotion = ConfigurableJointMotion.Locked;
                config.anchor = Vector3.zero;
                
                // Clearing both lets the next click start a new chain.
                startNode = null;
                endNode = null;

                
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
