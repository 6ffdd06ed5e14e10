using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// Shows the notices of the views in the current language.
    /// </summary>
    public class NotificationCenter : MonoBehaviour
    {
        private static NotificationCenter notificationCenter;

        public static NotificationCenter Instance
        {
            get
            {
                if (notificationCenter == null)
                {
                    notificationCenter = FindObjectOfType<NotificationCenter>();
                }
                return notificationCenter;
            }
        }

        public GameObject NotifyObject;

        public string contentText;
        public string dismissBtnText;
        public string openBtnText;

        public void AlertChangeLanguageNotificationUser()
        {
        }

        public void WarnningChangeLanguageNotFoundMessage()
        {
        }

        public void EnterSpecificationsNotificationUser()
        {
        }

        public void ZeroNotificationUser()
        {
        }

        public void AlertUserInternetConnectionPriceView()
        {
        }

        public void AlertUserSavedScreenShot()
        {
        }
    }
}
