/*
 * Moves UI focus to a button when vertical input first arrives after the object is enabled;
 * OnEnable looks up the EventSystem and first child button when none is set, and OnDisable clears
 * them for the next enable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectOnInput : MonoBehaviour
{
    public EventSystem eventSystem;
    public GameObject selectedObject;

    bool buttonSelected;

    private void Update()
    {
        if (Input.GetAxisRaw("Vertical") != 0 && buttonSelected == false)
        {
            eventSystem.SetSelectedGameObject(selectedObject);
            // Latched so later presses don't keep resetting focus.
            buttonSelected = true;
        }
    }

    private void OnEnable()
    {
        if(eventSystem == null)
        {
            eventSystem = FindObjectOfType<EventSystem>();
            Button[] btns = gameObject.GetComponentsInChildren<Button>();
            if(btns.Length > 0)
            {
                selectedObject = btns[0].gameObject;
            }
        }
    }

    private void OnDisable()
    {
        buttonSelected = false;
        eventSystem = null;
        selectedObject = null;
    }
}
