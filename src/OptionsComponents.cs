/*
 * Builds the lists of alternative stair components out of one JSON string and arrays of prefabs.
 * Each array-valued key is walked by index. Entries that need a prefab take it from the matching
 * array at index i + 1, so element 0 of those prefab arrays is never used here. For these
 * prefab-backed keys, a message is logged and the list stays empty when the JSON holds more
 * entries than the array has after element 0. Every list except Image is created in the
 * constructor, so it is non-null afterwards.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

namespace Dalnolor
{
    public class OptionsComponents
    {
        private List<Sprite> image;
        /// <summary>
        /// Each list is filled in JSON order, so index k in a list matches entry k of its key
        /// whenever that key was accepted.
        /// </summary>
        private List<StairStep> stairSteps;

        private List<StairContraStep> stairContraSteps;

        private List<StairStepPalier> stairStepsPalier;

        private List<StairContraStepPalier> stairContraStepsPalier;

        private List<StairGuardPalier> stairGuardsPalier;

        private List<StairRailing> stairRailings;

        private List<StairLight> stairLight;

        private List<ModuleSmartPhone> stairModuleSmartPhone;

        private List<StairPalier> stairPaliers;

        private List<StairSupport> stairSupports;

        private List<StairGuard> stairGuards;

        private List<StairGuard100> stairGuard100;

        private List<StairGuard120> stairGuard120;

        private List<StairGuard200> stairGuard200;

        private List<StairGuard320> stairGuard320;

        private List<StairReceptor> stairReceptors;

        /// <summary>
        /// True only if at least one step was added; an empty steps array or a rejected key leaves
        /// it false.
        /// </summary>
        private bool hasSteps;

        /// <summary>
        /// True only if at least one contra step palier was added.
        /// </summary>
        private bool hasContraStepsPalier;

        private bool hasSuports;
        private GameObject stairPrefabWithMaterial;

        /// <summary>
        /// Whenever its key's text is non-empty, each prefab array must be non-null, because its
        /// Length is read before any entry is used. The keys read are steps, contraSteps,
        /// guardsPalier, stepsPalier, contraStepsPalier, railings, lights, guard, guard100,
        /// guard120, guard200, guard320, receptors, paliers, supports and modulesmartphone.
        /// </summary>
        public OptionsComponents(string stringJson, GameObject[] steps, GameObject[] contraSteps, GameObject[] railings, GameObject[] guardsPalier, GameObject[] paliers, GameObject[] supports)
        {
            JSONNode jsonNode = JSON.Parse(stringJson);
            stairSteps = new List<StairStep>();
            if (!string.IsNullOrEmpty(jsonNode["steps"].ToString()))
            {
                // The bound keeps steps[i + 1] in range. With 3 entries and an array of length 4,
                // 3 > 3 is false and indices 1 to 3 are used. With length 3, 3 > 2 logs the
                // message and no step is added, so the whole key is rejected rather than just the
                // extra entries.
                if (jsonNode["steps"].Count > steps.Length - 1)
                {
                    Debug.Log("prefabs steps are mising from Resources" + "  " + (string)jsonNode["steps"]);
                }
                else
                {
                    for (int i = 0; i < jsonNode["steps"].Count; ++i)
                    {
                        // Entry i pairs with prefab i + 1, skipping element 0 of the array.
                        stairSteps.Add(new StairStep(jsonNode["steps"][i].ToString(), steps[i + 1]));
                        // Set inside the loop, so it records that at least one step exists.
                        hasSteps = true;
                    }
                }
            }

            stairContraSteps = new List<StairContraStep>();
            if (!string.IsNullOrEmpty(jsonNode["contraSteps"].ToString()))
            {
                // Same bound as for steps: contraSteps.Length must be at least the entry count
                // plus one.
                if (jsonNode["contraSteps"].Count > contraSteps.Length - 1)
                {
                    Debug.Log("prefabs contraSteps are mising from Resources" + "  " + jsonNode["contraSteps"].ToString());
                }
                else
                {
                    for (int i = 0; i < jsonNode["contraSteps"].Count; ++i)
                    {
                        // No flag is kept for contra steps, so callers can test the list's Count
                        // instead.
                        stairContraSteps.Add(new StairContraStep(jsonNode["contraSteps"][i].ToString(), contraSteps[i + 1]));
                    }
                }
            }

            stairGuardsPalier = new List<StairGuardPalier>();
            if (!string.IsNullOrEmpty(jsonNode["guardsPalier"].ToString()))
            {
                // Same bound and i + 1 pairing for the guard paliers.
                if (jsonNode["guardsPalier"].Count > guardsPalier.Length - 1)
                {
                    Debug.Log("prefabs guar palier are mising from Resources" + "  " + jsonNode["guardsPalier"].ToString());
                }
                else
                {
                    for (int i = 0; i < jsonNode["guardsPalier"].Count; ++i)
                    {
                        stairGuardsPalier.Add(new StairGuardPalier(jsonNode["guardsPalier"][i].ToString(), guardsPalier[i + 1]));
                    }
                }
            }

            stairStepsPalier = new List<StairStepPalier>();
            if (!string.IsNullOrEmpty(jsonNode["stepsPalier"].ToString()))
            {
                // Step paliers take no prefab, so every entry is taken with no bound check and no
                // flag.
                for (int i = 0; i < jsonNode["stepsPalier"].Count; ++i)
                {
                    stairStepsPalier.Add(new StairStepPalier(jsonNode["stepsPalier"][i].ToString()));
                }
            }

            stairContraStepsPalier = new List<StairContraStepPalier>();
            if (!string.IsNullOrEmpty(jsonNode["contraStepsPalier"].ToString()))
            {
                for (int i = 0; i < jsonNode["contraStepsPalier"].Count; ++i)
                {
                    stairContraStepsPalier.Add(new StairContraStepPalier(jsonNode["contraStepsPalier"][i].ToString()));
                    // Set inside the loop, so it stays false when the array has no entries.
                    hasContraStepsPalier = true;
                }
            }

            stairRailings = new List<StairRailing>();
            if (!string.IsNullOrEmpty(jsonNode["railings"].ToString()))
            {
                if (jsonNode["railings"].Count > railings.Length - 1)
                {
                    // Besides the entries, the log prints the entry count and the array length, so
                    // the gap between them can be read directly.
                    Debug.Log("prefabs railings are mising from Resources" + "  " + jsonNode["railings"].ToString() + "  " + jsonNode["railings"].Count + "  " + railings.Length);
                }
                else
                {
                    for (int i = 0; i < jsonNode["railings"].Count; ++i)
                    {
                        stairRailings.Add(new StairRailing(jsonNode["railings"][i].ToString(), railings[i + 1]));
                    }
                }
            }

            // Lights take no prefab and are all taken; no flag is kept.
            stairLight = new List<StairLight>();
            if (!string.IsNullOrEmpty(jsonNode["lights"].ToString()))
            {
                for (int i = 0; i < jsonNode["lights"].Count; ++i)
                {
                    stairLight.Add(new StairLight(jsonNode["lights"][i].ToString()));
                }
            }

            stairGuards = new List<StairGuard>();
            // Read from the singular key guard, while most list keys here are plural.
            if (!string.IsNullOrEmpty(jsonNode["guard"].ToString()))
            {
                for (int i = 0; i < jsonNode["guard"].Count; ++i)
                {
                    stairGuards.Add(new StairGuard(jsonNode["guard"][i].ToString()));
                }
            }

            // Each guard size has its own key and list, and none depends on another.
            stairGuard100 = new List<StairGuard100>();
            if (!string.IsNullOrEmpty(jsonNode["guard100"].ToString()))
            {
                for (int i = 0; i < jsonNode["guard100"].Count; ++i)
                {
                    stairGuard100.Add(new StairGuard100(jsonNode["guard100"][i].ToString()));
                }
            }

            stairGuard120 = new List<StairGuard120>();
            if (!string.IsNullOrEmpty(jsonNode["guard120"].ToString()))
            {
                for (int i = 0; i < jsonNode["guard120"].Count; ++i)
                {
                    stairGuard120.Add(new StairGuard120(jsonNode["guard120"][i].ToString()));
                }
            }
            stairGuard200 = new List<StairGuard200>();
            if (!string.IsNullOrEmpty(jsonNode["guard200"].ToString()))
            {
                for (int i = 0; i < jsonNode["guard200"].Count; ++i)
                {
                    stairGuard200.Add(new StairGuard200(jsonNode["guard200"][i].ToString()));
                }
            }

            stairGuard320 = new List<StairGuard320>();
            if (!string.IsNullOrEmpty(jsonNode["guard320"].ToString()))
            {
                for (int i = 0; i < jsonNode["guard320"].Count; ++i)
                {
                    stairGuard320.Add(new StairGuard320(jsonNode["guard320"][i].ToString()));
                }
            }

            // Receptors take no prefab and are all taken.
            stairReceptors = new List<StairReceptor>();
            if (!string.IsNullOrEmpty(jsonNode["receptors"].ToString()))
            {
                for (int i = 0; i < jsonNode["receptors"].Count; ++i)
                {
                    stairReceptors.Add(new StairReceptor(jsonNode["receptors"][i].ToString()));
                }
            }

            stairPaliers = new List<StairPalier>();
            if (!string.IsNullOrEmpty(jsonNode["paliers"].ToString()))
            {
                // Paliers use the same bound and i + 1 pairing as steps.
                if (jsonNode["paliers"].Count > paliers.Length - 1)
                {
                    Debug.Log("prefabs support are mising from Resources" + "  " + jsonNode["paliers"].ToString());
                }
                else
                {
                    for (int i = 0; i < jsonNode["paliers"].Count; ++i)
                    {
                        // This list is returned by both StairPalier and StairPlatform.
                        stairPaliers.Add(new StairPalier(jsonNode["paliers"][i].ToString(), paliers[i + 1]));
                    }
                }
            }

            stairSupports = new List<StairSupport>();
            if (!string.IsNullOrEmpty(jsonNode["supports"].ToString()))
            {
                // Supports use the same bound and i + 1 pairing as steps.
                if (jsonNode["supports"].Count > supports.Length - 1)
                {
                    Debug.Log("prefabs support are mising from Resources" + "  " + jsonNode["supports"].ToString());
                }
                else
                {
                    for (int i = 0; i < jsonNode["supports"].Count; ++i)
                    {
                        stairSupports.Add(new StairSupport(jsonNode["supports"][i].ToString(), supports[i + 1]));
                    }
                }
            }

            stairModuleSmartPhone = new List<ModuleSmartPhone>();
            // Uses the same lowercase modulesmartphone key as the default configuration, but reads
            // it by index as an array here.
            if (!string.IsNullOrEmpty(jsonNode["modulesmartphone"].ToString()))
            {
                for (int i = 0; i < jsonNode["modulesmartphone"].Count; ++i)
                {
                    stairModuleSmartPhone.Add(new ModuleSmartPhone(jsonNode["modulesmartphone"][i].ToString()));
                }
            }
        }

        /// <summary>
        /// Nothing sets this flag, so it reads false after construction regardless of the
        /// supports found.
        /// </summary>
        public bool HasSupports
        {
            get
            {
                return hasSuports;
            }
        }

        public bool HasContraStepsPalier
        {
            get
            {
                return hasContraStepsPalier;
            }
        }

        /// <summary>
        /// List getters hand out the stored list itself, so a caller's Add or Remove changes what
        /// every other reader sees.
        /// </summary>
        public List<StairReceptor> StairReceptors
        {
            get
            {
                return stairReceptors;
            }
        }

        public List<StairGuard> StairGuards
        {
            get
            {
                return stairGuards;
            }
        }

        /// <summary>
        /// Nothing assigns this list, so it is null after construction.
        /// </summary>
        public List<Sprite> Image
        {
            get
            {
                return image;
            }
        }

        public List<StairStep> StairSteps
        {
            get
            {
                return stairSteps;
            }
        }

        public List<StairContraStep> StairContraSteps
        {
            get
            {
                return stairContraSteps;
            }
        }

        /// <summary>
        /// StairPalier and StairPlatform are two names for the same list.
        /// </summary>
        public List<StairPalier> StairPalier
        {
            get
            {
                return stairPaliers;
            }
        }

        public List<StairStepPalier> StairStepPaliers
        {
            get
            {
                return stairStepsPalier;
            }
        }

        public List<StairContraStepPalier> StairContraStepPalier
        {
            get
            {
                return stairContraStepsPalier;
            }
        }

        public List<StairGuardPalier> StairGuardsPalier
        {
            get
            {
                return stairGuardsPalier;
            }
        }

        public List<StairRailing> StairRailings
        {
            get
            {
                return stairRailings;
            }
        }

        public List<StairLight> StairLight
        {
            get
            {
                return stairLight;
            }
        }

        public List<ModuleSmartPhone> StairModuleSmartPhone
        {
            get
            {
                return stairModuleSmartPhone;
            }
        }

        public List<StairPalier> StairPlatform
        {
            get
            {
                return stairPaliers;
            }
        }

        public List<StairSupport> StairSupport
        {
            get
            {
                return stairSupports;
            }
        }

        public List<StairGuard100> StairGuard100
        {
            get
            {
                return stairGuard100;
            }
        }

        public List<StairGuard120> StairGuard120
        {
            get
            {
                return stairGuard120;
            }
        }

        public List<StairGuard200> StairGuard200
        {
            get
            {
                return stairGuard200;
            }
        }

        public List<StairGuard320> StairGuard320
        {
            get
            {
                return stairGuard320;
            }
        }

        /// <summary>
        /// The setter discards the value and nothing assigns the field, so this reads null
        /// after construction.
        /// </summary>
        public GameObject StairPrefab
        {
            get
            {
                return stairPrefabWithMaterial;
            }

            set
            {
            }
        }

        /// <summary>
        /// Mirrors the flag set in the steps loop, so it is true exactly when StairSteps is
        /// non-empty after construction.
        /// </summary>
        public bool HasSteps
        {
            get
            {
                return hasSteps;
            }
        }
    }
}
