/*
 * Builds one default stair configuration from a JSON string plus prefabs and sprites supplied by
 * the caller. The constructor parses the string once. For each component key it first stores a
 * placeholder instance. It swaps in a configured one when the key's text is non-empty and, for the
 * step, contra-step, guard-palier, railing and socle keys, when the matching prefab is non-null.
 * Each swap also sets a has-flag, so callers read the flag to tell a configured component from a
 * placeholder. Each field is exposed through a property, and all but Image and StairType have
 * setters.
 */
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
    /// <summary>
    /// A plain class with no base type, so it is created with new and holds only the values the
    /// constructor and the setters put into it.
    /// </summary>
    public class DefaultComponents
    {

        /// <summary>
        /// The only component field given no placeholder, so it stays null when the stairType entry
        /// is empty.
        /// </summary>
        private StairType stairType;

        /// <summary>
        /// Holds the sprite array exactly as passed in, and stays null when no sprites were
        /// supplied.
        /// </summary>
        private Sprite[] image;

        /// <summary>
        /// This and the component fields below get a parameterless placeholder in the constructor
        /// before their key is checked, so each is non-null after construction even when its
        /// has-flag is false.
        /// </summary>
        private StairStep stairStep;

        private StairContraStep stairContraStep;

        private StairStepPalier stairStepPalier;

        private StairContraStepPalier stairContraStepPalier;

        private StairGuardPalier stairGuardPalier;

        private StairRailing stairRailing;

        private StairLight stairLight;

        private ModuleSmartPhone stairModuleSmartPhone;

        private StairPalier stairPalier;

        private StairSupport stairSupport;

        /// <summary>
        /// Filled only when both the soclu entry and the socle prefab are present; the JSON key is
        /// soclu while the property exposing it is StairSocle.
        /// </summary>
        private Socle stairSoclu;

        private ExtraStep extraStep;

        private ExtraExtraStep extraExtraStep;

        private StairGuard stairGuard;

        private StairGuard100 stairGuard100;

        private StairGuard120 stairGuard120;

        private StairGuard200 stairGuard200;

        private StairGuard320 stairGuard320;

        private StairReceptor stairReceptor;

        /// <summary>
        /// Set from the stairPrefab argument; a null argument leaves it at its default null.
        /// </summary>
        private GameObject stairPrefabWithMaterial;

        /// <summary>
        /// Each has-flag below starts false and is set in the constructor only when its component
        /// was built from the JSON; callers can overwrite any of them through the setters.
        /// </summary>
        private bool hasSoclu;

        private bool hasExtraStep;

        private bool hasExtraExtraStep;

        private bool hasRailing;

        /// <summary>
        /// The constructor never sets this flag, so it stays false until assigned through
        /// IsDefaultRailingOn.
        /// </summary>
        private bool isDefaultRailingOn;

        private bool hasSteps;

        private bool hasStepPalier;

        private bool hasContraSteps;

        private bool hasContraStepsPalier;

        private bool hasGuarPalier;

        private bool hasLights;

        private bool hasPalier;

        private bool hasSupport;

        private bool hasSmartPhoneModule;

        private bool hasGuard;

        private bool hasGuard100;

        private bool hasGuard120;

        private bool hasGuard200;

        private bool hasGuard320;

        private bool hasReceptor;

        /// <summary>
        /// Reads each key by name, and a key counts as present when its node's text is neither null
        /// nor empty. Prefab arguments pair with keys as follows: step with step, contraStep with
        /// contraStep, railing with railing, guardPalier with guardPalier, platform with palier,
        /// support with support, socle with soclu. For example, with step and guard entries but a
        /// null step prefab, StairStep stays the placeholder with hasSteps false, while hasGuard
        /// becomes true. No exception is caught, so a failure in parsing or in any component
        /// constructor propagates to the caller.
        /// </summary>
        public DefaultComponents(string stringJson, GameObject stairPrefab, GameObject step, GameObject contraStep, GameObject railing, GameObject guardPalier, GameObject platform, GameObject support, Sprite[] spritesStair, GameObject socle)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);

            // No placeholder is stored first, so StairType returns null when this entry is empty.
            if (!string.IsNullOrEmpty(jsonNode["stairType"].ToString()))
            {
                stairType = new StairType(jsonNode["stairType"].ToString());
            }

            if (stairPrefab != null)
            {
                stairPrefabWithMaterial = stairPrefab;
            }

            if (spritesStair != null)
            {
                image = spritesStair;
            }

            // Placeholder first, so StairStep is non-null even when the entry is missing or its
            // prefab is null; only the configured branch sets hasSteps.
            stairStep = new StairStep();
            if (!string.IsNullOrEmpty(jsonNode["step"].ToString()))
            {
                // A present entry without its prefab is logged and skipped, which leaves the
                // placeholder in place and hasSteps false.
                if (step == null)
                {
                    Debug.Log(step + " prefabs step are mising from Resources" + "  " + jsonNode["step"].ToString());
                }
                else
                {
                    stairStep = new StairStep(jsonNode["step"].ToString(), step);
                    hasSteps = true;
                }
            }

            // The step palier takes no prefab, so any non-empty entry sets hasStepPalier.
            stairStepPalier = new StairStepPalier();
            if (!string.IsNullOrEmpty(jsonNode["stepPalier"].ToString()))
            {
                stairStepPalier = new StairStepPalier(jsonNode["stepPalier"].ToString());
                hasStepPalier = true;
            }

            // Same pattern as the step: a present entry with a null contraStep prefab is logged
            // and leaves hasContraSteps false.
            stairContraStep = new StairContraStep();
            if (!string.IsNullOrEmpty(jsonNode["contraStep"].ToString()))
            {
                if (contraStep == null)
                {
                    Debug.Log("prefabs contraStep are mising from Resources" + "  " + jsonNode["contraStep"].ToString());
                }
                else
                {
                    stairContraStep = new StairContraStep(jsonNode["contraStep"].ToString(), contraStep);
                    hasContraSteps = true;
                }
            }

            // The guard palier follows the step pattern, and its flag is named hasGuarPalier.
            stairGuardPalier = new StairGuardPalier();
            if (!string.IsNullOrEmpty(jsonNode["guardPalier"].ToString()))
            {
                if (guardPalier == null)
                {
                    Debug.Log("prefabs guardPalier are mising from Resources" + "  " + jsonNode["guardPalier"].ToString());
                }
                else
                {
                    stairGuardPalier = new StairGuardPalier(jsonNode["guardPalier"].ToString(), guardPalier);
                    hasGuarPalier = true;
                }
            }

            // No prefab is involved here, so hasContraStepsPalier follows the entry alone.
            stairContraStepPalier = new StairContraStepPalier();
            if (!string.IsNullOrEmpty(jsonNode["contraStepPalier"].ToString()))
            {
                stairContraStepPalier = new StairContraStepPalier(jsonNode["contraStepPalier"].ToString());
                hasContraStepsPalier = true;
            }

            // Railing follows the step pattern; isDefaultRailingOn is separate and is not touched
            // by this block.
            stairRailing = new StairRailing();
            if (!string.IsNullOrEmpty(jsonNode["railing"].ToString()))
            {
                if (railing == null)
                {
                    Debug.Log("prefabs railing are mising from Resources" + "  " + (string)jsonNode["railing"]);
                }
                else
                {
                    hasRailing = true;
                    stairRailing = new StairRailing(jsonNode["railing"].ToString(), railing);
                }
            }

            // Lights take no prefab, so hasLights follows the entry alone.
            stairLight = new StairLight();
            if (!string.IsNullOrEmpty(jsonNode["light"].ToString()))
            {
                stairLight = new StairLight(jsonNode["light"].ToString());
                hasLights = true;
            }

            // The plain guard and the 100, 120, 200 and 320 variants each come from their own key
            // and set their own flag; one being present says nothing about the others.
            stairGuard = new StairGuard();
            if (!string.IsNullOrEmpty(jsonNode["guard"].ToString()))
            {
                stairGuard = new StairGuard(jsonNode["guard"].ToString());
                hasGuard = true;
            }

            stairGuard100 = new StairGuard100();
            if (!string.IsNullOrEmpty(jsonNode["guard100"].ToString()))
            {
                stairGuard100 = new StairGuard100(jsonNode["guard100"].ToString());
                hasGuard100 = true;
            }

            stairGuard120 = new StairGuard120();
            if (!string.IsNullOrEmpty(jsonNode["guard120"].ToString()))
            {
                stairGuard120 = new StairGuard120(jsonNode["guard120"].ToString());
                // Sets the flag through the HasGuard120 property, whose setter writes hasGuard120,
                // so the effect matches the direct field assignments used elsewhere.
                HasGuard120 = true;
            }

            stairGuard200 = new StairGuard200();
            if (!string.IsNullOrEmpty(jsonNode["guard200"].ToString()))
            {
                stairGuard200 = new StairGuard200(jsonNode["guard200"].ToString());
                hasGuard200 = true;
            }
            stairGuard320 = new StairGuard320();
            if (!string.IsNullOrEmpty(jsonNode["guard320"].ToString()))
            {
                stairGuard320 = new StairGuard320(jsonNode["guard320"].ToString());
                // Goes through the HasGuard320 setter, which writes hasGuard320.
                HasGuard320 = true;
            }

            // The receptor takes no prefab, so hasReceptor follows the entry alone.
            stairReceptor = new StairReceptor();
            if (!string.IsNullOrEmpty(jsonNode["receptor"].ToString()))
            {
                stairReceptor = new StairReceptor(jsonNode["receptor"].ToString());
                hasReceptor = true;
            }

            // The support entry alone decides hasSupport; the support argument is handed to the
            // component as given, with no null check like the one used for steps.
            stairSupport = new StairSupport();
            if (!string.IsNullOrEmpty(jsonNode["support"].ToString()))
            {
                stairSupport = new StairSupport(jsonNode["support"].ToString(), support);
                hasSupport = true;
            }

            // Likewise the platform argument goes to StairPalier as given, and hasPalier follows
            // the palier entry only.
            stairPalier = new StairPalier();
            if (!string.IsNullOrEmpty(jsonNode["palier"].ToString()))
            {
                stairPalier = new StairPalier(jsonNode["palier"].ToString(), platform);
                hasPalier = true;
            }

            // The key is looked up in lowercase as modulesmartphone, unlike the camel-cased keys
            // around it.
            stairModuleSmartPhone = new ModuleSmartPhone();
            if (!string.IsNullOrEmpty(jsonNode["modulesmartphone"].ToString()))
            {
                stairModuleSmartPhone = new ModuleSmartPhone(jsonNode["modulesmartphone"].ToString());
                hasSmartPhoneModule = true;
            }

            stairSoclu = new Socle();
            // Both conditions are needed. Unlike the step, contra-step, railing and guard-palier
            // cases, a missing socle prefab is not logged; it leaves the placeholder and hasSoclu
            // false.
            if (!(string.IsNullOrEmpty(jsonNode["soclu"].ToString())) && (socle != null))
            {
                stairSoclu = new Socle(jsonNode["soclu"].ToString(), socle);
                hasSoclu = true;
            }

            // extraStep and extraExtraStep take no prefab, so each flag follows its own entry
            // alone.
            extraStep = new ExtraStep();
            if (!string.IsNullOrEmpty(jsonNode["extraStep"].ToString()))
            {
                extraStep = new ExtraStep(jsonNode["extraStep"].ToString());
                hasExtraStep = true;
            }
            extraExtraStep = new ExtraExtraStep();
            if (!string.IsNullOrEmpty(jsonNode["extraExtraStep"].ToString()))
            {
                extraExtraStep = new ExtraExtraStep(jsonNode["extraExtraStep"].ToString());
                hasExtraExtraStep = true;
            }
        }

        /// <summary>
        /// The Has properties below are plain field accessors. Setting one does not change the
        /// matching component, so a flag set to true can sit next to a placeholder component.
        /// </summary>
        public bool HasReceptor
        {
            get
            {
                return hasReceptor;
            }

            set
            {
                hasReceptor = value;
            }
        }

        public bool HasGuard
        {
            get
            {
                return hasGuard;
            }

            set
            {
                hasGuard = value;
            }
        }

        public bool HasSmartPhoneModule
        {
            get
            {
                return hasSmartPhoneModule;
            }

            set
            {
                hasSmartPhoneModule = value;
            }
        }

        public bool HasSupport
        {
            get
            {
                return hasSupport;
            }

            set
            {
                hasSupport = value;
            }
        }

        public bool HasContraStepsPalier
        {
            get
            {
                return hasContraStepsPalier;
            }

            set
            {
                hasContraStepsPalier = value;
            }
        }

        public bool HasPalier
        {
            get
            {
                return hasPalier;
            }

            set
            {
                hasPalier = value;
            }
        }

        /// <summary>
        /// Reads and writes hasSoclu even though its name says Socle.
        /// </summary>
        public bool HasSocle
        {
            get
            {
                return hasSoclu;
            }

            set
            {
                hasSoclu = value;
            }
        }

        public bool HasExtraStep
        {
            get
            {
                return hasExtraStep;
            }

            set
            {
                hasExtraStep = value;
            }
        }

        public bool HasExtraExtraStep
        {
            get
            {
                return hasExtraExtraStep;
            }

            set
            {
                hasExtraExtraStep = value;
            }
        }

        public bool HasRailing
        {
            get
            {
                return hasRailing;
            }

            set
            {
                hasRailing = value;
            }
        }

        /// <summary>
        /// Outside the constructor's reach: only this property ever changes isDefaultRailingOn.
        /// </summary>
        public bool IsDefaultRailingOn
        {
            get
            {
                return isDefaultRailingOn;
            }

            set
            {
                isDefaultRailingOn = value;
            }
        }

        public bool HasSteps
        {
            get
            {
                return hasSteps;
            }

            set
            {
                hasSteps = value;
            }
        }

        public bool HasStepPalier
        {
            get
            {
                return hasStepPalier;
            }

            set
            {
                hasStepPalier = value;
            }
        }

        public bool HasContraSteps
        {
            get
            {
                return hasContraSteps;
            }

            set
            {
                hasContraSteps = value;
            }
        }

        public bool HasGuarPalier
        {
            get
            {
                return hasGuarPalier;
            }

            set
            {
                hasGuarPalier = value;
            }
        }

        public bool HasLights
        {
            get
            {
                return hasLights;
            }

            set
            {
                hasLights = value;
            }
        }

        public bool HasGuard100
        {
            get
            {
                return hasGuard100;
            }

            set
            {
                hasGuard100 = value;
            }
        }

        public bool HasGuard120
        {
            get
            {
                return hasGuard120;
            }

            set
            {
                hasGuard120 = value;
            }
        }

        public bool HasGuard200
        {
            get
            {
                return hasGuard200;
            }

            set
            {
                hasGuard200 = value;
            }
        }

        public bool HasGuard320
        {
            get
            {
                return hasGuard320;
            }

            set
            {
                hasGuard320 = value;
            }
        }

        /// <summary>
        /// Getter only, and it returns the stored array itself, so changes made to its elements are
        /// seen by every holder of this instance.
        /// </summary>
        public Sprite[] Image
        {
            get
            {
                return image;
            }
        }

        /// <summary>
        /// Component setters replace the object without touching its has-flag, so after a set the
        /// two can disagree, and assigning null removes the non-null guarantee the placeholders
        /// give.
        /// </summary>
        public StairReceptor StairReceptor
        {
            get
            {
                return stairReceptor;
            }
            set
            {
                stairReceptor = value;
            }
        }

        public StairGuard StairGuard
        {
            get
            {
                return stairGuard;
            }
            set
            {
                stairGuard = value;
            }
        }

        public StairStep StairStep
        {
            get
            {
                return stairStep;
            }
            set
            {
                stairStep = value;
            }
        }

        public StairContraStep StairContraStep
        {
            get
            {
                return stairContraStep;
            }
            set
            {
                stairContraStep = value;
            }
        }


        public StairStepPalier StairStepPalier
        {
            get
            {
                return stairStepPalier;
            }

            set
            {
                stairStepPalier = value;
            }
        }

        public StairContraStepPalier StairContraStepPalier
        {
            get
            {
                return stairContraStepPalier;
            }

            set
            {
                stairContraStepPalier = value;
            }
        }

        public StairGuardPalier StairGuardPalier
        {
            get
            {
                return stairGuardPalier;
            }

            set
            {
                stairGuardPalier = value;
            }
        }
        public StairRailing StairRailing
        {
            get
            {
                return stairRailing;
            }
            set
            {
                stairRailing = value;
            }
        }

        public StairLight StairLight
        {
            get
            {
                return stairLight;
            }
            set
            {
                stairLight = value;
            }
        }

        public ModuleSmartPhone StairModuleSmartPhone
        {
            get
            {
                return stairModuleSmartPhone;
            }

            set
            {
                stairModuleSmartPhone = value;
            }
        }

        public StairPalier StairPalier
        {
            get
            {
                return stairPalier;
            }

            set
            {
                stairPalier = value;
            }
        }

        public StairSupport StairSupport
        {
            get
            {
                return stairSupport;
            }
            set
            {
                stairSupport = value;
            }
        }

        /// <summary>
        /// Getter only, and null when the stairType entry was empty.
        /// </summary>
        public StairType StairType
        {
            get
            {
                return stairType;
            }
        }

        /// <summary>
        /// Exposes stairPrefabWithMaterial under a shorter name; the constructor sets it only from
        /// a non-null argument.
        /// </summary>
        public GameObject StairPrefab
        {
            get
            {
                return stairPrefabWithMaterial;
            }

            set
            {
                stairPrefabWithMaterial = value;
            }
        }
        public StairGuard100 StairGuard100
        {
            get
            {
                return stairGuard100;
            }

            set
            {
                stairGuard100 = value;
            }
        }

        public StairGuard120 StairGuard120
        {
            get
            {
                return stairGuard120;
            }

            set
            {
                stairGuard120 = value;
            }
        }

        public StairGuard200 StairGuard200
        {
            get
            {
                return stairGuard200;
            }

            set
            {
                stairGuard200 = value;
            }
        }

        public StairGuard320 StairGuard320
        {
            get
            {
                return stairGuard320;
            }

            set
            {
                stairGuard320 = value;
            }
        }

        /// <summary>
        /// Exposes the stairSoclu field built from the soclu key.
        /// </summary>
        public Socle StairSocle
        {
            get
            {
                return stairSoclu;
            }
            set
            {
                stairSoclu = value;
            }
        }

        public ExtraStep ExtraStep
        {
            get
            {
                return extraStep;
            }
            set
            {
                extraStep = value;
            }
        }

        public ExtraExtraStep ExtraExtraStep
        {
            get
            {
                return extraExtraStep;
            }
            set
            {
                extraExtraStep = value;
            }
        }
    }
}
