using UnityEngine;

/// <summary>
/// Exit button controller for PDF5
/// </summary>
public class ExitButton : MonoBehaviour
{
    public GameObject exitGO;

    /// <summary>
    /// For Mobil -> for when is about to exit from application
    /// </summary>
    private void Start()
    {
        // Hides the exit button at start. A missing reference is only logged.
        if (exitGO)
        {
           exitGO.SetActive(false); // Hide exit button
        }
        else
        {
            Debug.Log("Exit Button game object null ref");
        }
    }
}
