/*
 * Builds and runs the stair-model picker screen: one card per stair in FilterHandler's filtered
 * list, shown in a scroll view. ShowModelStairsView first tears down any earlier cards, then
 * LoadContent makes new ones, setting each card's title and choosing its picture from the stair's
 * default components and railing flags. A click scales the chosen card up and stores its index.
 * CheckViewValidity and GotoNextView use that index to allow or block the move to the details
 * view. The shared isReadyToGo flag and the current-view value on the title controllers are set
 * here so that swipe navigation stays in step with the button navigation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    // Represent stair mode view.
    // References: Stair Models Scene > StairsModelViewController GameObject
    public class StairsModels_ViewController : MonoBehaviour
    {

        //This variable is used on FilterHandler class
        public int idModels;

        //The buttons located on stair model scene 
        public Button nextButtonStair;

        //The buttons located on stair model scene 
        public Button backButtonStair;

        //The content view of scroll view
        public GameObject contentView;

        //The image of stairs 
        public GameObject imageContainerPrefab;

        // Array of stairs models images 
        public Sprite[] stairModelImages;

        // Stores the selected stair upon drop down option
        public Enums.InsideOutside idSelectedPanel;

        // Stair texts
        // ED: At first I dont know why the text for the scene is outside of the panel
        // but I would belive that for performance reason they do.
        public Text descriptionText;
        public Text nextButtonText;
        public Text backButtonText;
        public GameObject arrowLeft;
        public GameObject arrowRight;

        public Scrollbar scrollBar;
        public ScrollRect scrollRect;


        // Set to true when the content is loaded. This happens when the view is shown.
        bool isContentLoaded;

        /// <summary>
        /// Cards made by LoadContent, one per filtered stair, in list order; null when nothing is
        /// loaded, which is how UnloadContent knows there is nothing to destroy.
        /// </summary>
        GameObject[] modelGameObjectImage;

        // To get the index of the selected stair container
        private int stairIndexSelected = -1;

        /// <summary>
        /// Index of the clicked card in the filtered stair list, or -1 when nothing has been picked
        /// since the view was last shown; the swipe handler reads it to decide whether moving
        /// forward is allowed.
        /// </summary>
        public int StairIndexSelected
        {
            get
            {
                return stairIndexSelected;
            }
        }

        // Hides the current view and skips to the previous.
        public void HideScene()
        {
            // HideScene and UnloadContent call each other; the loop ends because UnloadContent
            // sets the card array to null before it calls HideScene, so the second UnloadContent
            // call returns at once.
            gameObject.SetActive(false);
            UnloadContent();
        }

        // ED: Hides the current view and skips to the Inside/outside scene by clicking on BACK button.
        public void HideSceneGoBackInsideOustideSelection()
        {
            // The branch taken depends on the inside/outside choice made on the earlier screen; if
            // that choice is neither Inside nor Outside, only the arrows are hidden.
            idSelectedPanel = GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex;
            if (idSelectedPanel == Enums.InsideOutside.Inside)
            {
                // The CLASSIC path returns early, so the scroll arrows are left as they are in
                // that case only.
                if (GUIManagerViewController.SpecsViewController.Familyselected == Enums.FamilyType.CLASSIC)
                {
                    HideScene();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    GUIManagerViewController.SpecsViewController.gameObject.SetActive(true);
                    ClasicController.InstanceClassicController.ShowClassicView();
                    return;
                }
                else
                {
                    HideScene();
                    TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                    GUIManagerViewController.SpecsViewController.ShowSpecificationView();
                }
            }
            else if (idSelectedPanel == Enums.InsideOutside.Outside)
            {
                HideScene();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
                GUIManagerViewController.SpecificationExteriorStair.ShowSpecificationExteriorStair();
            }
            // Reached by the non-classic inside path and by the outside path.
            HideArrowLeftRight();
        }

        /// <summary>
        /// Destroys every card, resets the shared grid snap position to the first image and hides
        /// this view; it can be called when nothing is loaded, because the null check returns
        /// first.
        /// </summary>
        public void UnloadContent()
        {

            if (modelGameObjectImage == null)
                return;

            for (int i = 0; i < modelGameObjectImage.Length; i++)
            {
                Destroy(modelGameObjectImage[i]);
            }

            // Resets the snap position so that a reloaded list starts at its first card and not at
            // an old index that may be out of range.
            GridSnap.indexImagePosition = 0;
            isContentLoaded = false;
            // Must be cleared before HideScene below, which calls back into this method.
            modelGameObjectImage = null;
            HideScene();
        }

        /// <summary>
        /// Shows the models of the stairs for the selected specs
        /// </summary>
        public void ShowModelStairsView()
        {
            // Clears cards from any earlier visit so that they don't pile up in the content view;
            // this also hides the object, which is why SetActive(true) comes after LoadContent.
            UnloadContent();
            stairModelImages = new Sprite[FilterHandler.Instance.filteredStairs.Count];
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            // The current view is set before the title strip moves, so that a later swipe picks
            // the StairsModelView case in ChangeView.
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsModelView;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.StairsModelView);
			LoadContent (FilterHandler.Instance.CurrentSelectedFamily);
            gameObject.SetActive(true);
            // Any earlier pick is dropped because the cards were rebuilt and the old index may
            // point at a different stair.
            stairIndexSelected = -1;
            // Every card is set back to normal size, so no card looks selected while the index is
            // -1.
            if (modelGameObjectImage.Length > 0)
            {
                for (int i = 0; i < modelGameObjectImage.Length; i++)
                {
                    if (modelGameObjectImage[i] != null)
                    {
                        modelGameObjectImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            }
        }

        /// <summary>
        /// click on this stair.
        /// </summary>
        /// <param name="indexOfClick">Index of click.</param>
        public void OnClickEventsStairsModel(int indexOfClick)
        {
            // Resets every card to normal size so that only one card looks enlarged at a time;
            // indexOfClick must lie within the card array or the indexer throws.
            for (int i = 0; i < modelGameObjectImage.Length; i++)
            {
                modelGameObjectImage[i].transform.localScale = new Vector3(1f, 1f, 1f);
            }
            // For example, clicking the third card stores 2 and scales that card to 1.25 while the
            // others go back to 1.
            stairIndexSelected = indexOfClick;
            modelGameObjectImage[indexOfClick].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
        }

        /// <summary>
        /// Checks the view validity. If the user tries to skip the view without selecting
        /// </summary>
        /// <returns><c>true</c>, if view validity was checked, <c>false</c> otherwise.</returns>
        public bool CheckViewValidity()
        {
            // -1 means no card was clicked; the user is alerted and isReadyToGo is cleared, which
            // makes the title strip's MoveToRight and MoveToLeft do nothing.
            if (stairIndexSelected == -1)
            {
                LanguageManager.Instance.CurrentView = Enums.ViewsNames.StairsModelView;
                NotificationCenter.Instance.AlertChangeLanguageNotificationUser();
                TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = false;
                TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.StairsModelView;
                return false;
            }
            // A valid pick sets isReadyToGo again, so that the title strip can follow the next
            // move.
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            return true;
        }

        // ED: Go to next view.
        public void GotoNextView()
        {
            // Stops here without a pick; CheckViewValidity has already raised the alert.
            if (!CheckViewValidity())
                return;

            HideScene();
            GUIManagerViewController.StairsDetailsViewController.ShowStairDetailsView();
        }

        // Use this for initialization
        void Start()
        {
            // Button listeners are added once, when the object starts, so showing the view again
            // does not add duplicate handlers.
            ListenerButtonsStairModels();
            ShowHideRightLeftArrow();
            
        }

        void ListenerButtonsStairModels()
        {
            // Both buttons route into the same methods that swipes use, so the button path and the
            // swipe path give the same checks.
            nextButtonStair.onClick.AddListener(() => { GotoNextView(); });
            backButtonStair.onClick.AddListener(() => { HideSceneGoBackInsideOustideSelection(); });
        }

        // Change the language of the UI controls
        void ChangeLanguageModelsView()
        {
            // The view name is set before LoadLanguage, so the dictionary that is loaded holds
            // this view's strings.
            LanguageManager.Instance.CurrentView = Enums.ViewsNames.StairsModelView;
            LanguageManager.Instance.LoadLanguage();
            string tempText;
            // A missing key leaves the label's current text unchanged; only a missing back-button
            // key is logged.
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("description", out tempText))
            {
                descriptionText.text = tempText;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("nextbutton", out tempText))
            {
                nextButtonText.text = tempText;
            }
            if (LanguageManager.Instance.CurrentLanguage.languageDictionary.TryGetValue("backbutton", out tempText))
            {
                backButtonText.text = tempText;
            }
            else
            {
                print("Key not found");
            }
        }

		void LoadContent (Enums.FamilyType family)
		{
			
			// The list is read, not copied, so card i always matches filteredStairs[i] as long as
			// the list is not changed during the loop.
			List<Stair> localStairList = FilterHandler.Instance.filteredStairs;
			stairModelImages = new Sprite[localStairList.Count];
            // The language is reloaded on every load, so the labels follow the language chosen
            // most recently.
            ChangeLanguageModelsView();
            // One card per filtered stair; an empty list gives an empty array, so no cards are
            // made.
            modelGameObjectImage = new GameObject[localStairList.Count];
			//load game object image
			for (int i = 0; i < modelGameObjectImage.Length; i++) {
                //Instantiate
                modelGameObjectImage[i] = Instantiate(imageContainerPrefab);
                //Set parent
                modelGameObjectImage[i].transform.SetParent(contentView.transform, false);
                // The prefab may be stored inactive, so each copy is switched on explicitly.
                modelGameObjectImage[i].SetActive(true);
                //Set Games object name
                modelGameObjectImage[i].name = "Image_" + modelGameObjectImage[i].name;
                //Cache the component image container Stairs Models
                ImageContainerStairsModels imageContainerScriptRef = modelGameObjectImage[i].GetComponent<ImageContainerStairsModels>();
                //Check is the selected stair either turned to left or right
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
                {
                    //Get the image's scale for the localscale node on inspectors
                    Vector3 tempScale = imageContainerScriptRef.imageView.GetComponent<RectTransform>().localScale;
                    //Flip the image
                    imageContainerScriptRef.imageView.GetComponent<RectTransform>().localScale = new Vector3(-tempScale.x, tempScale.x, tempScale.x);

                    // This array was just allocated in this method, so the picture set here stays
                    // only unless the default-material branch below replaces it.
                    imageContainerScriptRef.imageView.sprite = stairModelImages[i];
                }

                // For a RIGHT turn the image keeps its current scale and is not mirrored.
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
                {
                    Vector3 tempScale = imageContainerScriptRef.imageView.GetComponent<RectTransform>().localScale;
                    imageContainerScriptRef.imageView.GetComponent<RectTransform>().localScale = new Vector3(tempScale.x, tempScale.y, tempScale.z);
                    imageContainerScriptRef.imageView.sprite = stairModelImages[i];
                }

                //Set the stairs names
                //ED: Very inefficient but works.
                if (localStairList[i].Model != null)
                {
                    // NameModel is preferred when it is present; otherwise the raw Model string is
                    // used as the title.
                    if (localStairList[i].Model != null)
                    {
                        string stairName;

                        if (localStairList[i].NameModel != null)
                        {
							stairName = localStairList[i].NameModel;


						}else{
							stairName = localStairList[i].Model;
						}

						// Each word is removed wherever it appears, including inside other words,
						// and spaces are kept, so "ESCALIER DROIT CHENE 12" becomes three spaces
						// followed by "12"; the match is case-sensitive.
						imageContainerScriptRef.title.text = stairName.Replace("TOURNANT", string.Empty).Replace("DROIT", string.Empty)
											.Replace("BAS", string.Empty).Replace("QT", string.Empty).Replace("HAUT", string.Empty)
							.Replace("MONTE", string.Empty).Replace("CM", string.Empty).Replace("HETRE", string.Empty)
							.Replace("ESCALIER", string.Empty).Replace("+", string.Empty).Replace("CHENE", string.Empty)
											.Replace("MASSIF", string.Empty).Replace("PALIER", string.Empty).Replace("SAPIN", string.Empty)
							.Replace("SANS", string.Empty).Replace("RAMPE", string.Empty).Replace("AVEC", string.Empty);
                        // A picture is picked only for stairs with default materials; the Image
                        // array is indexed by how many images it holds and by whether any railing
                        // applies.
                        if (localStairList[i].HasDefaultMaterial)
                        {

                            // A railing counts if the default components have one, if the default
                            // top railing is on, or if any optional railing is listed.
                            bool IsStairWithRailing = localStairList[i].SelectedStairMaterials.DefaultComponents.HasRailing;
                            bool HasTopRailing = localStairList[i].SelectedStairMaterials.DefaultComponents.StairRailing.IsDefaultRailingOn;
                            bool HasOptionRailings = localStairList[i].SelectedStairMaterials.OptionsComponents.StairRailings.Count > 0;
							
                            // With a socle: with no railing and 4 images, Image[3]; with 3 images,
                            // Image[2]; with 4 images and some railing, Image[2]; otherwise
                            // Image[1], which needs at least 2 images.
                            if (localStairList[i].IsFinalStairWithSocle)
                            {
                                if ((IsStairWithRailing == false && HasTopRailing == false && HasOptionRailings == false) && (localStairList[i].SelectedStairMaterials.DefaultComponents.Image.Length == 4))
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[3];
                                }
                                else if (localStairList[i].SelectedStairMaterials.DefaultComponents.Image.Length == 3)
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[2];
                                }
                                else if (localStairList[i].SelectedStairMaterials.DefaultComponents.Image.Length == 4)
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[2];
                                }
                                else
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[1];
                                }

                            }
                            else
                            {
                                // Without a socle: with no railing, Image[0]; with a railing and 3
                                // or 4 images, Image[1]; otherwise Image[0].
                                if (IsStairWithRailing == false && HasTopRailing == false && HasOptionRailings == false)
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[0];
                                }
                                else if (localStairList[i].SelectedStairMaterials.DefaultComponents.Image.Length == 3)
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[1];
                                }
                                else if (localStairList[i].SelectedStairMaterials.DefaultComponents.Image.Length == 4)
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[1];
                                }
                                else
                                {
                                    imageContainerScriptRef.imageView.sprite = localStairList[i].SelectedStairMaterials.DefaultComponents.Image[0];
                                }
                            }


                        }
                    }
                    else
                    {
                        imageContainerScriptRef.title.text = "None!!!!";
                    }

                }
                else
                {
                    imageContainerScriptRef.title.text = "JSON missing name";
                }

                //Assign the id for stairs. This is used on filter logic.
                imageContainerScriptRef.idStairs = i;

            }
            // Marked loaded only after every card has been built and labelled.
            isContentLoaded = true;

        }

        // Shows or hides the right and left arrow depending on the size of the scrollbar.
        public void ShowHideRightLeftArrow()
        {
            // When the bar size is 1 the whole content fits and the arrows are left as they are;
            // this method never hides both arrows at once.
            if (scrollBar.size != 1)
            {
                // Value 0 is the far-left end, so there is nothing more to scroll to on the left.
                if (scrollBar.value == 0)
                {
                    arrowLeft.SetActive(false);
                }
                else
                {
                    arrowLeft.SetActive(true);
                }
                // Value 1 is the far-right end; the exact float comparisons mean the arrows change
                // only at the very ends.
                if (scrollBar.value == 1)
                {
                    arrowRight.SetActive(false);
                }
                else
                {
                    arrowRight.SetActive(true);
                }
            }
        }

        //Hide both
        public void HideArrowLeftRight()
        {
            // Called when leaving the view, so that the arrows do not stay visible over other
            // screens.
            arrowLeft.SetActive(false); arrowRight.SetActive(false);
        }

        //Move the view to the left.
        public void MoveContentToLeft()
        {
            // Shifts the content 100 units along its own positive x axis, which brings cards on
            // the left into view; nothing here stops it at the end of the list.
            scrollRect.content.Translate(100, 0, 0);
        }
        //Move the view to the right.
        public void MoveContentToRigth()
        {
            // The opposite shift of 100 units, bringing cards on the right into view; it is not
            // clamped either.
            scrollRect.content.Translate(-100, 0, 0);
        }
    }
}
