/*
 * Holds store catalogue data for a stair or component, read from JSON with SimpleJSON. The
 * two-argument constructor reads a full record: article code, EAN bar code and language texts,
 * each with a has-flag. The one-argument constructor reads a reference that gives an article code
 * and a height value. It copies the EAN, languages and flags from the entry with the same code in
 * FilterHandler.Instance.searchStoreDict. It then recursively parses any nested searchStoreInfo
 * array into ListSearchStore.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
    public class SearchStoreInfo : MonoBehaviour
    {
        private bool hasStairArticleCode; //the identification of the stair at the manufacturer level. it exists in the stairInfos (level 0) and in the subComponents (level 0)
        private bool hasEanCode; // is present only in the stairInfos block of the json

        private bool hasStairLanguages;

        private bool hasStairPosition;

        /// <summary>
        /// Codes are held as doubles, which represent integers exactly up to 2^53, so a 13-digit
        /// EAN fits without loss.
        /// </summary>
        private double articoleCode;
        private double barCodeEAN;
        private double componentHeight;

        private StairLanguages stairLanguages;

        /// <summary>
        /// Child entries from the nested searchStoreInfo array. Only the one-argument constructor
        /// creates this list, so it is null for objects built any other way.
        /// </summary>
        private List<SearchStoreInfo> listSearchStore;

        private bool hasSearchStoreInfo;


        public SearchStoreInfo()
        {
            // Empty entry: every code, flag and reference keeps its default value.
            articoleCode = 0;
        }
        /// <summary>
        /// FilterHandler.Instance.searchStoreDict must be filled before this runs. If no key
        /// matches, only the article code and height are set and every copied flag stays false.
        /// </summary>
        public SearchStoreInfo(string stringJson)
        {
            var N = JSON.Parse(stringJson);

            listSearchStore = new List<SearchStoreInfo>();

            if (!string.IsNullOrEmpty(N["articoleCode"].ToString()))
            {
                articoleCode = N["articoleCode"].AsDouble;
                componentHeight = N["value"].AsDouble;

                Dictionary<double, SearchStoreInfo> original = FilterHandler.Instance.searchStoreDict;

                // Linear scan comparing doubles for exact equality. Dictionary keys are unique, so
                // at most one entry matches, and the break stops at it.
                foreach (double key in original.Keys)
                {
                    if (articoleCode == key)
                    {
                        hasStairArticleCode = original[key].hasStairArticleCode ? true : false;
                        barCodeEAN = original[key].barCodeEAN;
                        hasEanCode = original[key].hasEanCode ? true : false;
                        stairLanguages = original[key].StairLanguages;
                        hasStairLanguages = original[key].HasStairLanguages ? true : false;
                        hasStairPosition = original[key].HasStairPosition ? true : false;
                        break;
                    }
                }
            }

            // Set when a nested entry is parsed below.
            hasSearchStoreInfo = false;

            if (!string.IsNullOrEmpty(N["searchStoreInfo"].ToString()))
            {
                // Each non-empty element recurses into this same constructor, so every nested
                // level does its own dictionary lookup and may carry its own children.
                for (int i = 0; i < N["searchStoreInfo"].Count; i++)
                {
                    if (!string.IsNullOrEmpty(N["searchStoreInfo"][i].ToString()))
                    {
                        hasSearchStoreInfo = true;

                        SearchStoreInfo sSI = new SearchStoreInfo(N["searchStoreInfo"][i].ToString());
                        listSearchStore.Add(sSI);
                    }
                }
            }
        }

        /// <summary>
        /// Each present field sets both its value and its has-flag. An absent field leaves the
        /// value at 0 or null and the flag false. HasStairPosition and ComponentHeight are not set
        /// by this path.
        /// </summary>
        public SearchStoreInfo(string stringJson, bool isCode)
        {
            var N = JSON.Parse(stringJson);

            if (!string.IsNullOrEmpty(N["articoleCode"].ToString()))
            {
                articoleCode = N["articoleCode"].AsDouble;
                hasStairArticleCode = true;
            }
            else
            {
                hasStairArticleCode = false;
            }

			if (!string.IsNullOrEmpty(N["barCodeEAN"].ToString()))
			{
				barCodeEAN = N["barCodeEAN"].AsDouble;
                hasEanCode = true;
			}
            else
            {
                hasEanCode = false;
            }

            if (!string.IsNullOrEmpty(N["languages"].ToString()))
            {
                stairLanguages = new StairLanguages(N["languages"].ToString());
                hasStairLanguages = true;
            }
            else
            {
                hasStairLanguages = false;
            }
        }

        public List<SearchStoreInfo> ListSearchStore
        {
            get
            {
                return listSearchStore;
            }
        }

        public double ArticoleCode
        {
            get
            {
                return articoleCode;
            }
        }

        public double BarCodeEAN
        {
            get
            {
                return barCodeEAN;
            }
        }

        public StairLanguages StairLanguages
        {
            get
            {
                return stairLanguages;
            }
        }

        public bool HasStairArticleCode
        {
            get
            {
                return hasStairArticleCode;
            }
        }

        public bool HasStairEanCode
        {
            get
            {
                return hasEanCode;
            }
        }



        public bool HasStairLanguages
        {
            get
            {
                return hasStairLanguages;
            }
        }

        public bool HasStairPosition
        {
            get
            {
                return hasStairPosition;
            }
        }

        /// <summary>
        /// True once at least one nested element was parsed into ListSearchStore.
        /// </summary>
        public bool HasSearchStoreInfo
        {
            get
            {
                return hasSearchStoreInfo;
            }
        }

        public double ComponentHeight
        {
            get
            {
                return componentHeight;
            }
        }
    }
}
