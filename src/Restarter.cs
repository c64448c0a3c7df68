using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Restart button: hover darkens its renderers, and a click reloads the active scene.
/// </summary>
public class Restarter : MonoBehaviour
{
    private void OnMouseEnter()
    {
        // Change the color to black when the mouse hovers over the object
        Renderer[] renderer = GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderer.Length; i++) {
            // Using material gives each renderer its own copy, so shared materials elsewhere keep
            // their color.
            renderer[i].material.color = Color.black;
        }
    }

    private void OnMouseExit()
    {
        // Change the color back to white when the mouse stops hovering
        Renderer[] renderer = GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderer.Length; i++) {
            renderer[i].material.color = Color.white;
        }
    }

    private void OnMouseDown()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
