using UnityEngine;

namespace Dalnolor
{
    /// <summary>
    /// Shows the notices of the views, each a notice made from notifyPrefab under this object, with
    /// the texts of the view that the caller set in LanguageManager.CurrentView.
    /// </summary>
    public class NotificationCenter : MonoBehaviour
    {
        private static NotificationCenter notificationCenter;

        /// <summary>
        /// Kept from Awake, since the family view hides this object and FindObjectOfType skips
        /// hidden objects.
        /// </summary>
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

        public GameObject notifyPrefab;
        public GameObject notifyExitPrefab;

        private NotifyExitApplication exitApplication;

        /// <summary>
        /// The last notice made.
        /// </summary>
        public GameObject NotifyObject { get; private set; }

        public string contentText;
        public string dismissBtnText;
        public string openBtnText;

        private void Awake()
        {
            notificationCenter = this;
        }

        /// <summary>
        /// Nothing selected on the current view.
        /// </summary>
        public void AlertChangeLanguageNotificationUser()
        {
            ShowNotice("warnTitle", "warnMessage", "warnTextButtonNotify");
        }

        /// <summary>
        /// No stair fits the measures.
        /// </summary>
        public void WarnningChangeLanguageNotFoundMessage()
        {
            ShowNotice("warnTitleNotStairs", "warnMessageNotStairs", "warnButtonNotStairs");
        }

        /// <summary>
        /// A measure field is empty.
        /// </summary>
        public void EnterSpecificationsNotificationUser()
        {
            ShowNotice("warnTitle", "warnMessageEnterSpecifications", "warnTextButtonNotify");
        }

        /// <summary>
        /// A measure is not a number between 1 and 9999.
        /// </summary>
        public void ZeroNotificationUser()
        {
            ShowNotice("warnTitle", "warnMessageNumber", "warnTextButtonNotify");
        }

        /// <summary>
        /// The price view's links and quote need a connection.
        /// </summary>
        public void AlertUserInternetConnectionPriceView()
        {
            ShowNotice("warnTitleTitleNoInternet", "warnMessageTextNoInternet", "warnButtonTextNoInternet");
        }

        /// <summary>
        /// A photo of the room view was saved; the camera sets the notice's texts and its Open
        /// button from contentText, dismissBtnText and openBtnText.
        /// </summary>
        public void AlertUserSavedScreenShot()
        {
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.StairsDetailsView;
            ShowNotice("warnTitleScreenShot", "warnMessageTextScreenShot", "warnButtonTextCloseScreenShot")._buttonOpen.gameObject.SetActive(true);
            contentText = Translate("warnMessageTextScreenShot");
            dismissBtnText = Translate("warnButtonTextCloseScreenShot");
            openBtnText = Translate("warnButtonTextOpenScreenShot");
        }

        /// <summary>
        /// The back key: the exit dialog, once, with the texts that every view loads.
        /// </summary>
        public void AlertUserExitApplication()
        {
            if (exitApplication != null)
            {
                return;
            }
            gameObject.SetActive(true);
            exitApplication = Instantiate(notifyExitPrefab, transform).GetComponent<NotifyExitApplication>();
            exitApplication.title = Translate("exitApplicationText");
            exitApplication.exitApp = Translate("acceptExitApp");
            exitApplication.dismissButton = Translate("denyExitApp");
        }

        /// <summary>
        /// Makes a notice with the texts under these keys; its dismiss button removes it.
        /// </summary>
        private NotifyController ShowNotice(string titleKey, string messageKey, string buttonKey)
        {
            gameObject.SetActive(true);
            LanguageManager.Instance.LoadLanguage();

            NotifyObject = Instantiate(notifyPrefab, transform);
            NotifyController notice = NotifyObject.GetComponent<NotifyController>();
            notice.title = Translate(titleKey);
            notice.content = Translate(messageKey);
            notice.buttonDismiss = Translate(buttonKey);
            notice._buttonOpen.gameObject.SetActive(false);
            return notice;
        }

        private string Translate(string key)
        {
            string textFromList;
            LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue(key, out textFromList);
            return textFromList;
        }
    }
}
