/*
 * Builds stair-material data from JSON strings. StairMaterial parses one description and splits it
 * into two parts: the "default" part goes to DefaultComponents with the first prefab of each
 * array, and the "options" part goes to OptionsComponents with the whole arrays. Each smaller
 * class wraps one part and parses its own JSON. When its check passes, it builds a SearchStoreInfo
 * from the "searchStoreInfo" entry, sets an on flag and sometimes keeps a prefab. Two checks
 * appear: some classes test the text of the "searchStoreInfo" entry, others test the text of the
 * whole parsed node. All state is exposed through read-only getters, so values are fixed once a
 * constructor returns.
 */
using UnityEngine;
using SimpleJSON;           // For Parsing JSON

namespace Dalnolor
{
    /// <summary>
    /// Parent class for a stair material
    /// </summary>
    public class StairMaterial
    {
        /// <summary>
        /// These stay null unless the matching has-flag below is set by the constructor, so callers
        /// should test HasDefaultComponents or HasOptionsComponents before reading them.
        /// </summary>
        private DefaultComponents defaultComponents;
        private OptionsComponents optionsComponents;
        /// <summary>
        /// Both flags are written inside the if conditions further down, so each one always matches
        /// whether its component object was built.
        /// </summary>
        private bool hasDefaultComponents; // Property which specify is the stair has a default material
        private bool hasOptionsComponents; // Property which specify is the stair has made options to other components

        /// <summary>
        /// Constructor for a stair material
        /// </summary>
        /// <param name="stringJSON">JSON description for the whole stair material</param>
        public StairMaterial(string stringJSON, GameObject stairPrefab, GameObject[] steps, GameObject[] contraSteps, GameObject[] railings, GameObject[] guardsPalier, GameObject[] platforms, GameObject[] supports, Sprite[] spritesStair, GameObject soclu)
        {
            // The JSON is parsed once here. The "default" and "options" entries are turned back
            // into text with ToString and handed as strings to the component constructors, which
            // parse them again.
            JSONNode jsonNode = JSON.Parse(stringJSON);

            // prefabs for default
            GameObject stepGameObject = null;
            GameObject railingGameObject = null;
            GameObject contraStepGameObject = null;
            GameObject guardPalierGameObject = null;
            GameObject supportGameObject = null;

            // Every array must be non-null because Length is read. Only the first element becomes
            // the default prefab, and an empty array leaves that default prefab null. For example,
            // a steps array of three items gives steps[0] to DefaultComponents, while all three
            // reach OptionsComponents.
            if (steps.Length > 0)
            {
                stepGameObject = steps[0];
            }

            if (contraSteps.Length > 0)
            {
                contraStepGameObject = contraSteps[0];
            }

            if (railings.Length > 0)
            {
                railingGameObject = railings[0];
            }

            if (guardsPalier.Length > 0)
            {
                guardPalierGameObject = guardsPalier[0];
            }

            // This is never reassigned, so DefaultComponents always receives null for the
            // platform. The platforms array is passed only to OptionsComponents.
            GameObject platformGameObject = null;

            if (supports.Length > 0)
            {
                supportGameObject = supports[0];
            }

            // The assignment inside the condition both stores the flag and picks the branch. An
            // empty "default" text leaves HasDefaultComponents false and DefaultComponents null.
            if (hasDefaultComponents = !string.IsNullOrEmpty(jsonNode["default"].ToString()))
            {
                // DefaultComponents gets one prefab per part, not the arrays, along with the stair
                // prefab, the sprites and soclu.
                defaultComponents = new DefaultComponents(jsonNode["default"].ToString(), stairPrefab, stepGameObject, contraStepGameObject, railingGameObject, guardPalierGameObject, platformGameObject, supportGameObject, spritesStair, soclu);
            }

            // This test is independent of the default branch, so a material can end up with either
            // part, both, or neither.
            if (hasOptionsComponents = !string.IsNullOrEmpty(jsonNode["options"].ToString()))
            {
                // The options part receives the full arrays, including platforms, so it can offer
                // every prefab rather than only the first.
                optionsComponents = new OptionsComponents(jsonNode["options"].ToString(), steps, contraSteps, railings, guardsPalier, platforms, supports);
            }
        }

        public DefaultComponents DefaultComponents
        {
            get
            {
                return defaultComponents;
            }
        }

        public OptionsComponents OptionsComponents
        {
            get
            {
                return optionsComponents;
            }
        }

        public bool HasDefaultComponents
        {
            get
            {
                return hasDefaultComponents;
            }
        }

        public bool HasOptionsComponents
        {
            get
            {
                return hasOptionsComponents;
            }
        }
    }


    /// <summary>
    /// Keeps the store lookup and prefab for the palier guard. The prefab is kept only when the
    /// JSON has a non-empty searchStoreInfo entry; otherwise GuardPalierPrefab stays null even if a
    /// prefab was passed in.
    /// </summary>
    public class StairGuardPalier
    {
        private SearchStoreInfo searchStoreInfo;
        private GameObject guardPalierPrefab;
        private bool isDefaultGuardpaliersOn;

        public StairGuardPalier()
        {
            searchStoreInfo = null;
            guardPalierPrefab = null;
            isDefaultGuardpaliersOn = false;
        }

        /// <summary>
        /// Chaining to the parameterless constructor sets the off state first. A null or empty
        /// string, or an empty searchStoreInfo entry, therefore leaves the object off with null
        /// members.
        /// </summary>
        public StairGuardPalier(string stringJson, GameObject guardPalierPrefab) : this()
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                JSONNode jsonNode = JSON.Parse(stringJson);
                if (!string.IsNullOrEmpty(jsonNode["searchStoreInfo"].ToString()))
                {
                    searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                    // The prefab is stored only together with a successful lookup, so a non-null
                    // GuardPalierPrefab implies IsDefaultGuardPalierOn is true.
                    this.guardPalierPrefab = guardPalierPrefab;
                    isDefaultGuardpaliersOn = true;
                }
            }
        }

        public bool IsDefaultGuardPalierOn
        {
            get
            {
                return isDefaultGuardpaliersOn;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public GameObject GuardPalierPrefab
        {
            get
            {
                return guardPalierPrefab;
            }
        }
    } // End of StairGuardPalier class

    /// <summary>
    /// Unlike StairGuardPalier, this class tests the text of the whole parsed node rather than the
    /// searchStoreInfo entry. Any non-empty JSON turns the guard on and builds SearchStoreInfo from
    /// that entry, whatever the entry's text.
    /// </summary>
    public class StairGuard
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultStairGuard;

        public StairGuard()
        {
            searchStoreInfo = null;
            isDefaultStairGuard = false;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so the off case relies on the
        /// field defaults of null and false.
        /// </summary>
        public StairGuard(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (string.IsNullOrEmpty(jsonNode.ToString()))
            {
                searchStoreInfo = null;
            }
            else
            {
                // The entry's text is passed on even when it is empty, because only the whole node
                // was checked.
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                isDefaultStairGuard = true;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool IsDefaultStairGuard
        {
            get
            {
                return isDefaultStairGuard;
            }
        }
    }

    /// <summary>
    /// Same parsing rule as StairGuard: non-empty JSON text sets the flag and builds
    /// SearchStoreInfo from the searchStoreInfo entry.
    /// </summary>
    public class StairGuard100
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultStairGuard100;

        public StairGuard100()
        {
            searchStoreInfo = null;
            isDefaultStairGuard100 = false;
        }

        public StairGuard100(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (string.IsNullOrEmpty(jsonNode.ToString()))
            {
                searchStoreInfo = null;
            }
            else
            {
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                isDefaultStairGuard100 = true;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool IsDefaultStairGuard100
        {
            get
            {
                return isDefaultStairGuard100;
            }
        }

    }

    /// <summary>
    /// Same parsing rule as StairGuard, applied to this variant.
    /// </summary>
    public class StairGuard120
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultStairGuard120;

        public StairGuard120()
        {
            searchStoreInfo = null;
            isDefaultStairGuard120 = false;
        }

        public StairGuard120(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (string.IsNullOrEmpty(jsonNode.ToString()))
            {
                searchStoreInfo = null;
            }
            else
            {
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                isDefaultStairGuard120 = true;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool IsDefaultStairGuard120
        {
            get
            {
                return isDefaultStairGuard120;
            }
        }
    }

    /// <summary>
    /// Same parsing rule as StairGuard, applied to this variant.
    /// </summary>
    public class StairGuard200
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultStairGuard200;

        public StairGuard200()
        {
            searchStoreInfo = null;
            isDefaultStairGuard200 = false;
        }

        public StairGuard200(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (string.IsNullOrEmpty(jsonNode.ToString()))
            {
                searchStoreInfo = null;
            }
            else
            {
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                isDefaultStairGuard200 = true;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool IsDefaultStairGuard200
        {
            get
            {
                return isDefaultStairGuard200;
            }
        }
    }

    /// <summary>
    /// Same parsing rule as StairGuard, applied to this variant.
    /// </summary>
    public class StairGuard320
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultStairGuard320;

        public StairGuard320()
        {
            searchStoreInfo = null;
            isDefaultStairGuard320 = false;
        }

        public StairGuard320(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (string.IsNullOrEmpty(jsonNode.ToString()))
            {
                searchStoreInfo = null;
            }
            else
            {
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                isDefaultStairGuard320 = true;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

        public bool IsDefaultStairGuard320
        {
            get
            {
                return isDefaultStairGuard320;
            }
        }
    }

    /// <summary>
    /// Class for a stair contra step
    /// </summary>
    public class StairContraStep : MonoBehaviour
    {
        private SearchStoreInfo searchStoreInfo;
        private GameObject contraStepsPrefab;
        private bool isDefaultContraStepsOn;

        /// <summary>
        /// Constructor
        /// </summary>
        public StairContraStep()
        {
            this.searchStoreInfo = null;
            this.contraStepsPrefab = null;
            this.isDefaultContraStepsOn = false;
        }

        /// <summary>
        /// Mirrors StairGuardPalier. The prefab and flag are set only when stringJson is non-empty
        /// and its searchStoreInfo entry has text; otherwise the values set by the chained
        /// constructor remain.
        /// </summary>
        public StairContraStep(string stringJson, GameObject contraStepsPrefab) : this()
        {
            if (!string.IsNullOrEmpty(stringJson))
            {
                JSONNode jsonNode = JSON.Parse(stringJson);

                if (!string.IsNullOrEmpty(jsonNode["searchStoreInfo"].ToString()))
                {
                    this.searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                    // The prefab is kept only on success, so ContraStepsPrefab is non-null only
                    // while the flag is true.
                    this.contraStepsPrefab = contraStepsPrefab;
                    this.isDefaultContraStepsOn = true;
                }
            }
        }

        /// <summary>
        /// Reports the flag set in the constructor, which is true only when a SearchStoreInfo was
        /// built.
        /// </summary>
        public bool IsDefaultSContratepsOn
        {
            get
            {
                return this.isDefaultContraStepsOn;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return this.searchStoreInfo;
            }
        }

        public GameObject ContraStepsPrefab
        {
            get
            {
                return this.contraStepsPrefab;
            }
        }
    }

    /// <summary>
    /// Class for a stair contra step for palier
    /// </summary>
    public class StairContraStepPalier : MonoBehaviour
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultContraStepsPalierOn;

        /// <summary>
        /// Constructor
        /// </summary>
        public StairContraStepPalier()
        {
            this.searchStoreInfo = null;
            this.isDefaultContraStepsPalierOn = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stringJson">Json's description for a class of a StairContraStepPalier</param>
        public StairContraStepPalier(string stringJson)
        {
            // This constructor does not chain. Both branches set the flag, and searchStoreInfo
            // stays at its default null when the entry is empty.
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (!string.IsNullOrEmpty(jsonNode["searchStoreInfo"].ToString()))
            {
                searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                isDefaultContraStepsPalierOn = true;
            }
            else
            {
                isDefaultContraStepsPalierOn = false;
            }
        }

        public bool IsDefaultContraStepPalierOn
        {
            get
            {
                return this.isDefaultContraStepsPalierOn;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return searchStoreInfo;
            }
        }

    } // End of StairContraStepPalier class

    /// <summary>
    /// Class for a stair socle
    /// </summary>
    public class Socle
    {
        /// <summary>
        /// Socle has no on flag, so callers tell the empty case apart by checking SearchStoreInfo
        /// or SoclePrefab for null.
        /// </summary>
        private SearchStoreInfo searchStoreInfo;
        private GameObject prefabSocle;

        /// <summary>
        /// Constructor
        /// </summary>
        public Socle()
        {
            this.searchStoreInfo = null;
            this.prefabSocle = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stringJson">JSON description for socle class</param>
        public Socle(string stringJson, GameObject prefabSocleParam)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            // This is a whole-node test, as in StairGuard. Any non-empty JSON builds
            // SearchStoreInfo and keeps the prefab; otherwise both stay null.
            if (!string.IsNullOrEmpty(jsonNode.ToString()))
            {
                this.searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                // The prefab is stored only together with the lookup, so the two members are
                // either both set or both null.
                this.prefabSocle = prefabSocleParam;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return this.searchStoreInfo;
            }
        }

        public GameObject SoclePrefab
        {
            get
            {
                return this.prefabSocle;
            }
        }
    } // End of StairSocle class

    /// <summary>
    /// Class for a module smart phone
    /// </summary>
    public class ModuleSmartPhone:MonoBehaviour
    {
        private SearchStoreInfo searchStoreInfo;
        private bool isDefaultModuleSmartPhone;

        /// <summary>
        /// constructor
        /// </summary>
        public ModuleSmartPhone()
        {
            this.searchStoreInfo = null;
            this.isDefaultModuleSmartPhone = false;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="stringJson">json's string description for the class module smart phone</param>
        public ModuleSmartPhone(string stringJson) : this()
        {
            // The chained constructor has already set the off state, so only the success path
            // needs assignments.
            JSONNode jsonNode = JSON.Parse(stringJson);

            if (!string.IsNullOrEmpty(jsonNode["searchStoreInfo"].ToString()))
            {
                this.searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
                this.isDefaultModuleSmartPhone = true;
            }
        }

        public bool IsDefaultModuleSmartPhone
        {
            get
            {
                return this.isDefaultModuleSmartPhone;
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return this.searchStoreInfo;
            }
        }

    } // End of ModuleSmartPhone class

    public class ExtraStep
    {
        private SearchStoreInfo searchStoreInfo;
        private GameObject extraStep;

        public ExtraStep()
        {
            this.searchStoreInfo = null;
        }

        public ExtraStep(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            // This is a whole-node test with no flag: SearchStoreInfo is null only when the parsed
            // JSON text is empty.
            if (!string.IsNullOrEmpty(jsonNode.ToString()))
            {
                this.searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return this.searchStoreInfo;
            }
        }
    }

    public class ExtraExtraStep
    {
        private SearchStoreInfo searchStoreInfo;
        private GameObject extraExtraStep;

        public ExtraExtraStep()
        {
            this.searchStoreInfo = null;
        }

        public ExtraExtraStep(string stringJson)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            // Same rule as ExtraStep: the whole node's text decides whether SearchStoreInfo is
            // built.
            if (!string.IsNullOrEmpty(jsonNode.ToString()))
            {
                this.searchStoreInfo = new SearchStoreInfo(jsonNode["searchStoreInfo"].ToString());
            }
        }

        public SearchStoreInfo SearchStoreInfo
        {
            get
            {
                return this.searchStoreInfo;
            }
        }
    }
} // End of namespace
