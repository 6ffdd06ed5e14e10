using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Notification controller for PDF5
/// </summary>
public class NotificationController : MonoBehaviour
{
    public GameObject panelNotification;
    public Text notificationText;

    /// <summary>
    /// Method for show a notification
    /// </summary>
    /// <param name="notificationString">Notification string text</param>
    public void ShowNotification(string notificationString)
    {
        // Shows any text and turns the panel on. Hiding it is left to OnOffNotification(false).
        notificationText.text = notificationString;
        OnOffNotification(true);
    }

    /// <summary>
    /// Method for showing hidden notification
    /// </summary>
    public void OnOffNotification(bool status)
    {
        panelNotification.SetActive(status);
    }
}
