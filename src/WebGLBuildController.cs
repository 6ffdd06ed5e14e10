using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Script which enables the next button and the ER text for the WebGL build
/// </summary>
public class WebGLBuildController : MonoBehaviour
{
    public Button nextButton;
    public GameObject ERTextGameObject;

    void Start()
    {
        nextButton.interactable = true;
        // The Color components run from 0 to 1, so 255 clamps to opaque white.
        nextButton.gameObject.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
        nextButton.GetComponentInChildren<Text>(true).gameObject.SetActive(true);
        ERTextGameObject.SetActive(true);
    }
}
