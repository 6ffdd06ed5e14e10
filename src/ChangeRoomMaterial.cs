using System.Collections.Generic;
using Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    public class ChangeRoomMaterial : MonoBehaviour
    {

        public Button backButtonMaterialsFloor;
        public Button nextButtonMaterialsFloor;
        public Button backButtonMaterialsWall;
        public Button nextButtonMaterialsWall;

        /// <summary>
        /// Materialele untilizate pentru podea
        /// </summary>
        public List<Material> materialsFloor;
        /// <summary>
        /// Materialele untilizate pentru perete
        /// </summary>
        public List<Material> materialsWall;

        /// <summary>
        /// Imagini pentru personalizare material podea
        /// </summary>
        public List<Sprite> materialFloorSprites;

        /// <summary>
        /// Imagini pentru personalizare material perete
        /// </summary>
        public List<Sprite> materialWallSprites;

        /// <summary>
        /// Imagini pentru fundalul cmaerei, inside sau outside
        /// </summary>
        public List<Sprite> backgroundCustomizeRoom;
        public Image backgroundCustomizeRoomImage;

        /// <summary>
        /// Materialele asociate pentru podea
        /// </summary>
        public Material materialFloor;
        public Material MaterialIzolatie;
        /// <summary>
        /// Materialele asociate pentru perete
        /// </summary>
        public Material materialWall;
        public Material materialCenturaPerete;
        public Material materialFurniture;

        /// <summary>
        /// Imaginea personlizata a materialului
        /// </summary>
        public Image materialFloorImage;
        public Image materialWallImage;
   
        /// <summary>
        /// Cel curent al mmaterislelor de podea
        /// </summary>
        private int indexCurrentMaterialFloor = 0;

        /// <summary>
        /// Cel curent al mmaterislelor de perete
        /// </summary>
        private int indexCurrentMaterialWall = 0;

        /// <summary>
        /// Cel curet al materiallului furnitue
        /// </summary>
        private int indexCurrentMaterialFurniture = 0;


        /// <summary>
        /// Camera prefab
        /// </summary>
        public GameObject roomPrefab;
        /// <summary>
        /// Furnitura la camera prefab
        /// </summary>
        public GameObject furniturePrefab;

        // Start is called before the first frame update
        void Start()
        {
            backButtonMaterialsFloor.onClick.AddListener(() =>
            {
                ChangeToLeftFloorMaterial();
            });

            nextButtonMaterialsFloor.onClick.AddListener(() =>
            {
                ChangeToRightFloorMaterial();
            });

            backButtonMaterialsWall.onClick.AddListener(() =>
            {
                ChangeToLeftWallMaterial();
            });

            nextButtonMaterialsWall.onClick.AddListener(() =>
            {
                ChangeToRightWallMaterial();
            });
        }

        /// <summary>
        /// Deschidem panoul de customizare
        /// </summary>
        public void ShowRoomCustomize()
        {
            // Both indexes go back to 0 on every open because the Show methods below also select
            // the first material.
            indexCurrentMaterialFloor = 0;
            indexCurrentMaterialWall = 0;
            gameObject.SetActive(true);
            ShowCustomizeFloorMaterial();
            ShowCustomizeWallMaterial();
            ChangeBackgroundCustomizeMaterial();
        }

        /// <summary>
        /// Inchidem panoul de customizare
        /// </summary>
        public void HideRoomCustomize()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Schimbam la stanga, materialul de perete
        /// </summary>
        private void ChangeToLeftWallMaterial()
        {
            indexCurrentMaterialWall--;
            // No lower bound check here; the back button is hidden at index 0, and that is the
            // only thing keeping the index from going negative.
            materialWall = materialsWall[indexCurrentMaterialWall];
            ChangeCustomPanelRoom();
            // Moving left from the last item lands on Count-2, which is the only case where next
            // had been hidden.
            if (indexCurrentMaterialWall == (materialsWall.Count - 2))
            {
                nextButtonMaterialsWall.gameObject.SetActive(true);
            }
            if (indexCurrentMaterialWall == 0)
            {
                backButtonMaterialsWall.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Schimbam la dreapta, materialul de perete
        /// </summary>
        private void ChangeToRightWallMaterial()
        {
            indexCurrentMaterialWall++;
            materialWall = materialsWall[indexCurrentMaterialWall];
            ChangeCustomPanelRoom();
            // Index 1 means the user just left the first item, so the back button becomes valid
            // again.
            if (indexCurrentMaterialWall == 1)
            {
                backButtonMaterialsWall.gameObject.SetActive(true);
            }
            // At Count-1 there is nothing to the right, so next is hidden; the list must not
            // shrink while open or the index goes out of range.
            if (indexCurrentMaterialWall == (materialsWall.Count - 1))
            {
                nextButtonMaterialsWall.gameObject.SetActive(false);
            }
        }

        // <summary>
        /// Schimbam la stanga, materialul de podea
        /// </summary>
        private void ChangeToLeftFloorMaterial()
        {
            indexCurrentMaterialFloor--;
            materialFloor = materialsFloor[indexCurrentMaterialFloor];
            ChangeCustomPanelRoom();
            // Same rule as for walls: coming back from the last floor item makes next usable
            // again.
            if (indexCurrentMaterialFloor == (materialsFloor.Count - 2))
            {
                nextButtonMaterialsFloor.gameObject.SetActive(true);
            }

            if (indexCurrentMaterialFloor == 0)
            {
                backButtonMaterialsFloor.gameObject.SetActive(false);
            }
        }

        // <summary>
        /// Schimbam la dreapta, materialul de podea
        /// </summary>
        private void ChangeToRightFloorMaterial()
        {
            indexCurrentMaterialFloor++;
            materialFloor = materialsFloor[indexCurrentMaterialFloor];
            ChangeCustomPanelRoom();    
            if (indexCurrentMaterialFloor == 1)
            {
                backButtonMaterialsFloor.gameObject.SetActive(true);
            }
            // Hides next at the last floor material so that ++ cannot go past the end of the list.
            if (indexCurrentMaterialFloor == (materialsFloor.Count -1))
            {
                nextButtonMaterialsFloor.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Chimbam aspectul panoului in functie de materialul curent
        /// </summary>
        private void ChangeCustomPanelRoom()
        {
            Renderer rendererComp = roomPrefab.GetComponent<Renderer>();
            // The array order must match the renderer's submesh slots: floor, insulation, wall,
            // then wall belt.
            rendererComp.materials = new[] { materialFloor, MaterialIzolatie, materialWall, materialCenturaPerete};
            // The sprite lists must be index-aligned with and at least as long as their material
            // lists.
            materialFloorImage.sprite = materialFloorSprites[indexCurrentMaterialFloor];
            materialWallImage.sprite = materialWallSprites[indexCurrentMaterialWall];
        }

        /// <summary>
        /// Metoda aafiseaza panoul de customizare a materialului de podea
        /// Inactive arroww back, and arrow next contor is graeter that 0
        /// </summary>
        private void ShowCustomizeFloorMaterial()
        {
            backButtonMaterialsFloor.gameObject.SetActive(false);
            // The null check does not guard the Count read below, and an empty list throws at
            // index 0.
            if (materialsFloor != null)
            {
                materialFloor = materialsFloor[0];
                ChangeCustomPanelRoom();
            }
            // With a single material, both arrows stay hidden, so the choice is fixed.
            if(materialsFloor.Count > 1)
            {
                nextButtonMaterialsFloor.gameObject.SetActive(true);
            }
            else
            {
                nextButtonMaterialsFloor.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Metoda aafiseaza panoul de customizare a materialului de prererete
        /// Inactive arroww back, and arrow next contor is graeter that 0
        /// </summary>
        private void ShowCustomizeWallMaterial()
        {
            backButtonMaterialsWall.gameObject.SetActive(false);
            if (materialsWall != null)
            {
                materialWall = materialsWall[0];
                // ChangeCustomPanelRoom runs twice on open, once per list; the second call applies
                // both current picks.
                ChangeCustomPanelRoom();
            }
            if (materialsWall.Count > 1)
            {
                nextButtonMaterialsWall.gameObject.SetActive(true);
            }
            else
            {
                nextButtonMaterialsWall.gameObject.SetActive(false);
            }
        }

        private void ChangeBackgroundCustomizeMaterial()
        {
            int familyIndexSelected = GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected;
            //Scena outside foloseste primul fundal din array
            if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == InsideOutside.Outside && backgroundCustomizeRoom.Count > 0)
            {
                backgroundCustomizeRoomImage.sprite = backgroundCustomizeRoom[0];
            }
            //Sunt 8 obiectele de tip Famliy, sunt locationate in Array din ordinea corespunzatoare
            if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == InsideOutside.Inside && backgroundCustomizeRoom.Count > 0)
            {
                // The family index is used directly, so the list needs one sprite per family; the
                // Count > 0 check does not bound it.
                backgroundCustomizeRoomImage.sprite = backgroundCustomizeRoom[familyIndexSelected];
            }
        }
    }
    }
