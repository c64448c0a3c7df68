using UnityEngine;

/// <summary>
/// A clickable tree piece: hover darkens it, and a click hands it to the scene's WebBuilder.
/// </summary>
public class TrunkWebbery : MonoBehaviour
{
    private Color lastColor = Color.white;
    private WebBuilder webBuilder;
    // Start is called before the first frame update
    void Start()
    {
        // Looked up once; every click on this piece goes to this WebBuilder.
        webBuilder = FindObjectOfType<WebBuilder>();
    }

    private void OnMouseEnter()
    {
        // Change the color to black when the mouse hovers over the object
        Renderer[] renderer = GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderer.Length; i++) {
            // Only the last renderer's color survives the loop, and exit restores that single
            // color to all of them.
            lastColor = renderer[i].material.color;
            renderer[i].material.color = Color.black;
        }
    }

    private void OnMouseExit()
    {
        // Change the color back to its original color when the mouse stops hovering
        Renderer[] renderer = GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderer.Length; i++) {
            renderer[i].material.color = lastColor;
        }
    }

    private void OnMouseDown()
    {
        webBuilder.NodeClicked(this);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
