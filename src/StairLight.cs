
/*
 * Wraps the stair light option parsed from JSON. LightOn becomes true, and SearchStoreInfo is
 * built, only when the searchStoreInfo entry's text is non-empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Networking;
using SimpleJSON;

namespace Dalnolor
{
    public class StairLight
    {
        private SearchStoreInfo searchStoreInfo;
        private bool lightOn;

        public StairLight()
        {
            searchStoreInfo = null;
            lightOn = false;
        }

        /// <summary>
        /// The chained constructor sets the off state first, so only the success path assigns
        /// anything.
        /// </summary>
        public StairLight(string stringJson) : this()
        {
            JSONNode jsonNode = JSON.Parse(stringJson);
            if (!string.IsNullOrEmpty(jsonNode["searchStoreInfo"].ToString()))
            {
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                lightOn = true;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool LightOn
        {
            get
            {
                return lightOn;
            }
        }
    } // End of StairLight class
}
