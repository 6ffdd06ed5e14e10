/*
 * Describes one stair model read from JSON: family, model, display name, turn string, parameters,
 * and a list of StairMaterial options paired with prefabs. The JSON constructor loads prefabs from
 * Resources folders under Stairs/<family>/<model>/ and builds one StairMaterial per JSON material.
 * Material i receives the i-th stair prefab and, when present, the i-th socle prefab, while the
 * part folders are shared by all materials. The first material becomes SelectedStairMaterials,
 * which SceneManager uses to build the model into object3d. The socle, extra-step and turn
 * settings are flags with public setters.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

namespace Dalnolor
{
    public class Stair : MonoBehaviour
    {
        private string family; //Model familly, identificaiton in the category
        private string model; //The stair name in the model familly, identificaiton in the category
		private string nameModel; //Name of the full stair model without customization
		private string stairType; //Types simple, turnata or Ushape

		private Enums.StairTurned turnType; //Turn type Left or Right.
        
        private Parametres stairParametres;

        /// <summary>
        /// Null when the JSON has no materials or too few stair prefabs were found.
        /// </summary>
        private List<StairMaterial> materialsList;

		private StairMaterial selectedStairMaterials;

		private bool hasDefaultMaterial; //Check if there are any default materials

        private bool isFinalStairWithSocle;

		private bool isFinalStairWithExtraStep;

		private bool isFinalStairWithExtraExtraStep;

		private StairLanguages stairAtributes;

        /// <summary>
        /// Live 3D instance of this stair, replaced by SceneManager on each rebuild and used as the
        /// parent of every part.
        /// </summary>
        public GameObject object3d;

        /// <summary>
        /// Models whose first material gets its default railing switched on after parsing. The
        /// match against Model is exact and case-sensitive.
        /// </summary>
        public static List<string> listStairsDefaultRailings = new List<string>()
        {
            "NEVADA DROIT",
			"NEVADA TOURNANT",
			"TRADI ECO TOURNANT"
        };

        /// <summary>
        /// Placeholder values used until JSON is read. The JSON constructor runs this first through
        /// : this().
        /// </summary>
        public Stair()
        {
            family = "none";
            model = "none";
			nameModel = string.Empty;

			stairType = "None";

            stairType = "none";
		}

        public Stair(string stringJson) : this()
        {
            var N = JSON.Parse(stringJson);

            family = (string)N["family"];
            model = (string)N["model"];
			nameModel = (string)N["stairName"];
            stairType = (string)N["stairturn"];

            // An absent parameters block still yields a Parametres object, so Parametres is not
            // null after JSON construction.
            if (string.IsNullOrEmpty(N["parameters"].ToString()))
            {
                stairParametres = new Parametres();
            }
            else
            {
                stairParametres = new Parametres(N["parameters"].ToString());
            }

            if (string.IsNullOrEmpty(N["materials"].ToString()))
            {
                print("no components");
            }
            else
            {
                // Every folder path is built from family and model, so both must be read above
                // first. Each folder is loaded once and the arrays are shared by all materials.
                GameObject[] loadedGameStairPrefab = LoadStairGameObjects();
                GameObject[] loadedGameStepsPrefab = LoadGameStepsPrefab();
                GameObject[] loadedGameContraStepsPrefab = LoadGameContraStepsPrefab();
                GameObject[] loadedGameRailingPrefab = LoadGameRailingsPrefab();
                GameObject[] loadedGameGuardPalierPrefab = LoadGameGuardPalierPrefab();
                GameObject[] loadedGamePlatformPrefab = LoadGamePlatformPrefab();
                GameObject[] loadedGameSupportPrefab = LoadGameSupportPrefab();
                GameObject[] loadedGameSoclePrefab = LoadGameSocluPrefab();
                Sprite[] images = LoadSprites();

                // Material i takes loadedGameStairPrefab[i], so there must be at least as many
                // stair prefabs as materials. For example, 3 materials and 2 prefabs leaves the
                // list null and hasDefaultMaterial false. The order returned by Resources.LoadAll
                // decides which prefab pairs with which material.
                if (N["materials"].Count <= loadedGameStairPrefab.Length)
                {
                    materialsList = new List<StairMaterial>();

                    for (int i = 0; i < N["materials"].Count; i++)
                    {
                        // The socle prefab is also taken by index; a material past the last socle
                        // gets none.
                        if (loadedGameSoclePrefab != null && loadedGameSoclePrefab.Length > i)
                        {
                            materialsList.Add(new StairMaterial(N["materials"][i].ToString(), loadedGameStairPrefab[i], loadedGameStepsPrefab,
                                loadedGameContraStepsPrefab, loadedGameRailingPrefab, loadedGameGuardPalierPrefab, loadedGamePlatformPrefab, loadedGameSupportPrefab, images, loadedGameSoclePrefab[i]));
                        }
                        else
                        {
                            materialsList.Add(new StairMaterial(N["materials"][i].ToString(), loadedGameStairPrefab[i], loadedGameStepsPrefab,
                                loadedGameContraStepsPrefab, loadedGameRailingPrefab, loadedGameGuardPalierPrefab, loadedGamePlatformPrefab, loadedGameSupportPrefab, images, null));
                        }

                        // Set inside the loop, so an empty materials array leaves the flag false.
                        hasDefaultMaterial = true;
                    }

                    // The first material is selected by default, when there is one.
                    if (hasDefaultMaterial)
                    {
                        selectedStairMaterials = materialsList[0];
                    }
                }
                else
                {
                    hasDefaultMaterial = false;
                }

                // Runs only when a material was parsed; otherwise SelectedStairMaterials is null.
                if (hasDefaultMaterial && listStairsDefaultRailings.Contains(Model))
                {
                    // Acts on the railing of the first material only, since that is the one
                    // selected here.
                    SelectedStairMaterials.DefaultComponents.StairRailing.IsDefaultRailingOn = true;
                }
            }
        }

        public bool IsFinalStairWithSocle
        {
            get
            {
                return isFinalStairWithSocle;
            }
            set
            {
                isFinalStairWithSocle = value;
            }
        }

		public bool IsFinalStairWithExtraStep
		{
			get
			{ 
				return isFinalStairWithExtraStep; 
			}
			set
			{ 
				isFinalStairWithExtraStep = value; 
			}
		}

		public bool IsFinalStairWithExtraExtraStep
		{
			get
			{ 
				return isFinalStairWithExtraExtraStep; 
			}
			set
			{ 
				isFinalStairWithExtraExtraStep = value; 
			}
		}

        public string Family
        {
            get
            {
                return family;
            }
        }

        public string Model
        {
            get
            {
                return model;
            }
        }

		public string NameModel
		{
			get
			{
				return nameModel;
			}
		}

        public string StairType
        {
            get
            {
                return stairType;
            }
        }

        public Parametres Parametres
        {
            get
            {
                return stairParametres;
            }
        }

        public List<StairMaterial> StairMaterials
        {
            get
            {
                return materialsList;
            }
        }

        public StairMaterial SelectedStairMaterials
        {
            get
            {
                return selectedStairMaterials;
            }
            set
            {
                selectedStairMaterials = value;
            }
        }

        public bool HasDefaultMaterial
        {
            get
            {
                return hasDefaultMaterial;
            }
        }

		public StairLanguages Atributes
		{
			get
			{ 
				return stairAtributes; 
			}
		}

		public Enums.StairTurned TurnType
		{
			get
			{ 
				return turnType; 
			}
			set
			{ 
				turnType = value; 
			}
		}

        /// <summary>
        /// Ordinary string equality: case-sensitive and ordinal.
        /// </summary>
        public bool IsFamilyEqualTo(string familyToCompare)
        {
            return family == familyToCompare;
        }

        /// <summary>
        /// Multi-line summary of family, model and stair type, one per line.
        /// </summary>
        public string Description()
        {
            return "Family: " + family + "\nModel: " + model + "\nStair type is: " + stairType;
        }

        private GameObject[] LoadStairGameObjects()
        {
            string path = "Stairs/" + family + "/" + model + "/Prefabs";

            return Resources.LoadAll<GameObject>(path);
        }

        /// <summary>
        /// An empty folder yields null rather than an empty array, and StairMaterial receives that
        /// null.
        /// </summary>
        private Sprite[] LoadSprites()
        {
            string path = "Stairs/" + family + "/" + model + "/Images";

            Sprite[] images = Resources.LoadAll<Sprite>(path);

            if(images.Length > 0)
            {
                return images;
            }

            return null;
        }

        private GameObject[] LoadGameStepsPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabsStairSteps";

            return Resources.LoadAll<GameObject>(path);
		}

        private GameObject[] LoadGameContraStepsPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabsStairContraSteps";

            return Resources.LoadAll<GameObject>(path);
		}

        private GameObject[] LoadGameRailingsPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabsStairRailing";

            return Resources.LoadAll<GameObject>(path);
		}

        private GameObject[] LoadGameGuardPalierPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabGuardPalier";

            return Resources.LoadAll<GameObject>(path);
        }

        private GameObject[] LoadGamePlatformPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabsStairPlatform";

            return Resources.LoadAll<GameObject>(path);
        }

        private GameObject[] LoadGameSupportPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabsStairSupport";

            return Resources.LoadAll<GameObject>(path);
		}

        /// <summary>
        /// An empty socle folder yields null, which the constructor checks before indexing it per
        /// material.
        /// </summary>
        private GameObject[] LoadGameSocluPrefab()
        {
            string path = "Stairs/" + family + "/" + model + "/PrefabsStairSocle";

            GameObject[] GameSocluPrefab = Resources.LoadAll<GameObject>(path);

            if (GameSocluPrefab.Length > 0)
            {
                return GameSocluPrefab;
            }

            return null;
		}
    }
}
