using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;

namespace Dalnolor
{
    /// <summary>
    /// Asks a location service for the user's country at start: it gives the country of the
    /// prices, whether they show, the default language and whether the device is online.
    /// </summary>
    public class LocationScript : MonoBehaviour
    {
        private static LocationScript locationScript;

        public static LocationScript Instance
        {
            get
            {
                if (locationScript == null)
                {
                    locationScript = FindObjectOfType<LocationScript>();
                }
                return locationScript;
            }
        }

        // The location service answers the caller's country as {"countryCode": "FR"}.
        public string locationUrl = "http://ip-location.example/json";

        public bool debugMode = false;

        private string currentCountryCode = string.Empty;

        private bool internetConnectionMoblieDevice = false;

        public string CurrentCountryCode
        {
            get
            {
                return currentCountryCode;
            }
        }

        public bool InternetConnectionMoblieDevice
        {
            get
            {
                return internetConnectionMoblieDevice;
            }
        }

        /// <summary>
        /// Without an answer the device counts as offline and the default language stays.
        /// </summary>
        public IEnumerator GetIpWebGL()
        {
            using (UnityWebRequest request = UnityWebRequest.Get(locationUrl))
            {
                yield return request.SendWebRequest();

                if (request.isNetworkError || request.isHttpError)
                {
                    internetConnectionMoblieDevice = false;
                    print("Location not found: " + request.error);
                    yield break;
                }

                JSONNode N = JSON.Parse(request.downloadHandler.text);
                internetConnectionMoblieDevice = true;

                if (N != null && !string.IsNullOrEmpty((string)N["countryCode"]))
                {
                    currentCountryCode = (string)N["countryCode"];
                    // Prices show only for a country that the price list holds.
                    TextAsset priceList = Resources.Load("JSON/dalnolor-price-JSON") as TextAsset;
                    GUIManagerViewController.isShowPrices = !string.IsNullOrEmpty(JSON.Parse(priceList.text)["price"][currentCountryCode].ToString());
                    GUIManagerViewController.WelcomViewController.ChangeDefaultLanguage(currentCountryCode);
                }
            }
        }
    }
}
