/*
 * Builds the 3D model of the stair held in FilterHandler.Instance.finalStair and swaps its parts
 * as the user changes options. InstantiateStair records a parent object, then
 * InstantiateFinalStair3dModelComponets creates the main stair prefab there, mirrors it for a left
 * turn, adds the socle and support, and makes it the FreeLookCam target. Each per-part method
 * (step, contra step, guard palier, railing, support, palier) destroys the instance it made last
 * time. When the selected material supplies a prefab for that part, it attaches a fresh copy under
 * the stair's object3d. Those part methods parent to the cached finalStair field, so the main
 * build must already have run for the current stair.
 */
using UnityEngine;

namespace Dalnolor
{
    public class SceneManager : MonoBehaviour
    {
        public Transform DefaultCameraTransformForPreView;
        public Transform DefaultCameraTransformFor3DView;

        public Transform previewTransform;
        public Transform room3DTransform;
        public Transform exterior3dTransform;

        public Transform roomTransformForTurnLeft;
        public Transform roomTransformForTurnRight;
        public Transform roomTransformForTurnRightSpiral;
        public Transform roomTransformTurnLeftWithSocle;
        public Transform roomTransformTurnRightWithSocle;
        public Transform outsideTransform;
        public Transform outsideTransformWithPalier;

        /// <summary>
        /// Finds the SceneManager in the scene on first access and caches it in sceneManager. If
        /// none exists, FindObjectOfType returns null, nothing is cached, and the search runs again
        /// on every later access.
        /// </summary>
        public static SceneManager Instance
        {
            get
            {
                if (sceneManager == null)
                {
                    sceneManager = FindObjectOfType<SceneManager>();
                }
                return (sceneManager);
            }
        }

        private static SceneManager sceneManager;

       
        
        private GameObject steps3dRef;

        //Stair defaults
        private GameObject stairStepRef;
        /// <summary>
        /// Each of these fields holds the last instance created for one part, so the matching
        /// method can destroy it before building a replacement and repeated calls keep at most one
        /// copy. stairSupportRef is shared by the main build, InstantiateFinalStair3dModelSupport
        /// and DestroySupport.
        /// </summary>
        private GameObject stairContraStepRef;
        private GameObject stairGuardPalierRef;
        private GameObject stairRailingRef;
        private GameObject stairSupportRef;
        private GameObject stairPalierRef; //Plus one stair Alaska avec Palier
        private GameObject stairSocluRef;

        /// <summary>
        /// Copy of FilterHandler.Instance.finalStair taken by the main build. The part methods read
        /// components from the live FilterHandler stair but parent under this field's object3d.
        /// </summary>
        private Stair finalStair;

        /// <summary>
        /// Parent passed to InstantiateStair. The main stair prefab is spawned at its position and
        /// becomes its child.
        /// </summary>
        GameObject locationOfInstanceParent;
        
        
        public void InstantiateStair(GameObject locationOfInstance, int currentIndexMatIndex)
        {
            // Must be stored before the build, because InstantiateFinalStair3dModelComponets reads
            // this parent for both position and parenting.
            locationOfInstanceParent = locationOfInstance;
            InstantiateFinalStair3dModelComponets();
        }
        
        /* Instantiate a new stair based on the user selected stair.
	 * * Instantiates 3D object prefab of the selected stair material and mirrors it for a left turn.
	 * * Instantiates 3D obejct prefab of stair depending on the socle option.
	 * * Check if selected stair has a support and instantiats support with the stair.
	 * * Passes the stair object reference to the camera to be shown in 3D.
	 */
	public void InstantiateFinalStair3dModelComponets()
	{
            // The whole build depends on HasDefaultMaterial. Without a selected material there is
            // no stair prefab to spawn, so the else branch only logs the model name and returns.
            finalStair = FilterHandler.Instance.finalStair;

            if (finalStair.HasDefaultMaterial)
            {
                if(finalStair.object3d != null)
                {
                    // Removes the previous model before replacing it. Unity destroys children with
                    // their parent, so part instances attached under the old model go with it.
                    Destroy(finalStair.object3d);
                }

                finalStair.object3d = Instantiate(finalStair.SelectedStairMaterials.DefaultComponents.StairPrefab, locationOfInstanceParent.transform.position, Quaternion.identity);
                // Passing true keeps the world position and identity rotation set by Instantiate,
                // instead of treating them as local offsets inside the parent.
                finalStair.object3d.transform.SetParent(locationOfInstanceParent.transform, true); //HARD CODED

                finalStair.object3d.gameObject.SetActive(true);

                // A left turn negates the local X scale, so a single prefab serves both turns, and
                // every part attached later under object3d inherits the mirror. A RIGHT turn
                // resets the scale to 1; any other value leaves the prefab's own scale.
                if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT)
                {
                    finalStair.object3d.transform.localScale = new Vector3(-1, 1, 1);
                }
                else if (GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.RIGHT)
                {
                    finalStair.object3d.transform.localScale = new Vector3(1, 1, 1);
                }

                if (finalStair.IsFinalStairWithSocle)
                {
                    GameObject stairSoclePrefab = finalStair.SelectedStairMaterials.DefaultComponents.StairSocle.SoclePrefab;

                    stairSocluRef = Instantiate(stairSoclePrefab);
                    // Socle and support are parented with false, so their prefab transforms act as
                    // local offsets from the stair and follow its mirroring.
                    stairSocluRef.transform.SetParent(finalStair.object3d.transform, false);
                }

                if (finalStair.SelectedStairMaterials.DefaultComponents.HasSupport)
                {
                    GameObject stairSupportPrefab = finalStair.SelectedStairMaterials.DefaultComponents.StairSupport.SupportPrefab;

                    stairSupportRef = Instantiate(stairSupportPrefab);
                    // This reference is what InstantiateFinalStair3dModelSupport and
                    // DestroySupport later remove.
                    stairSupportRef.transform.SetParent(finalStair.object3d.transform, false); //HARD CODED
                }
                
                // Points the orbit camera at the new model so the 3D view shows it.
                FreeLookCam.Instance.SetTarget(finalStair.object3d.transform);
            }
            else
            {
                Debug.LogError("Prefab is missing " + finalStair.Model);
                return;
            }
        }

        /* Instantiate default components of a stair respectivly. [STEP].
		 */ 
        public void InstantiateFinalStair3dModelStep()
        {
            // Reads the step from the live FilterHandler stair but parents under the cached
            // finalStair.object3d, so both must refer to the same stair.
            StairStep stairStep = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairStep;

            // The old instance is destroyed even when the new prefab is null. In that case the
            // stair ends up with no steps.
            if (stairStepRef != null)
            {
                Destroy(stairStepRef);
            }

            if (stairStep.StepsPrefab == null)
            {
                return;
            }

            stairStepRef = Instantiate(stairStep.StepsPrefab);
            stairStepRef.transform.SetParent(finalStair.object3d.transform, false); //HARD CODED
        }

        /* Instantiate default components of a stair respectivly. [CONTRA STEP].
		 */ 
        public void InstantiateFinalStair3dModelContraStep()
        {
            StairContraStep stairContraStep = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairContraStep;

            // Same pattern as the steps: always drop the old contra steps, then build new ones
            // only if the prefab exists.
            if(stairContraStepRef != null)
            {
                Destroy(stairContraStepRef);
            }

            if(stairContraStep.ContraStepsPrefab == null)
            {
                return;
            }
            
            stairContraStepRef = Instantiate (stairContraStep.ContraStepsPrefab);
            stairContraStepRef.transform.SetParent (finalStair.object3d.transform, false); //HARD CODED
        }

        /* Instantiate default components of a stair respectivly. [GUARD PALLIER].
		 */ 
        public void InstantiateFinalStair3dModelGuardPalier()
        {
            StairGuardPalier stairGuardPalier = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairGuardPalier;

            if (stairGuardPalierRef != null)
            {
                Destroy(stairGuardPalierRef);
            }

            if(stairGuardPalier.GuardPalierPrefab == null)
            {
                return;
            }

            stairGuardPalierRef = Instantiate(stairGuardPalier.GuardPalierPrefab);
            stairGuardPalierRef.transform.SetParent(finalStair.object3d.transform, false); //HARD CODED

            // For these three exact, case-sensitive model names, the guard takes the material of
            // the stair's root renderer so both look alike. This requires a Renderer on the root
            // of both the stair and the guard prefab.
            if ((FilterHandler.Instance.finalStair.Model == "ALASKA DROIT") ||
                (FilterHandler.Instance.finalStair.Model == "ALASKA AVEC PALIER") ||
                (FilterHandler.Instance.finalStair.Model == "TRADI ECO DROIT"))
            {
                Renderer stairRenderer = FilterHandler.Instance.finalStair.object3d.gameObject.GetComponent<Renderer>();
                Renderer guardPalierRenderer = stairGuardPalierRef.gameObject.GetComponent<Renderer>();

                guardPalierRenderer.material = stairRenderer.material;
            }
        }

        /* Instantiate default components of a stair respectivly. [RAILING].
		 */ 
        public void InstantiateFinalStair3dModelRailing()
        {
            StairRailing stairRailing = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairRailing;

            if (stairRailingRef != null)
            {
                Destroy(stairRailingRef);
            }

            // Unlike the other parts, the railing component itself may be null here. Either null
            // skips creation, leaving no railing after the destroy above.
            if (stairRailing != null && stairRailing.RailingPrefab != null)
            {
                stairRailingRef = Instantiate(stairRailing.RailingPrefab);
                stairRailingRef.transform.SetParent(finalStair.object3d.transform, false); //HARD CODED

                // Same material matching as the guard palier, limited to the same three model
                // names.
                if (FilterHandler.Instance.finalStair.Model == "ALASKA DROIT" ||
                    FilterHandler.Instance.finalStair.Model == "ALASKA AVEC PALIER" ||
                    FilterHandler.Instance.finalStair.Model == "TRADI ECO DROIT")
                {
                    Renderer stairRenderer = FilterHandler.Instance.finalStair.object3d.gameObject.GetComponent<Renderer>();
                    Renderer railingRenderer = stairRailingRef.gameObject.GetComponent<Renderer>();

                    railingRenderer.material = stairRenderer.material;
                }
            }
        }

        /* Instantiate default components of a stair respectivly. [SUPPORT].
		 */ 
        public void InstantiateFinalStair3dModelSupport()
        {
            StairSupport stairSupport = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport;

            if(stairSupportRef != null)
            {
                Debug.Log(FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairSupport + " BVLA");
                Destroy(stairSupportRef);
            }

            // A null support prefab leaves the stair without a support once the old one is
            // destroyed.
            if(stairSupport.SupportPrefab != null)
            {
                stairSupportRef = Instantiate(stairSupport.SupportPrefab);
                stairSupportRef.transform.SetParent(finalStair.object3d.transform, false); //HARD CODED
            }
        }

        /// <summary>
        /// Removes the current support without creating another. The field keeps the destroyed
        /// object, which Unity then compares equal to null, so a later call does nothing.
        /// </summary>
        public void DestroySupport()
        {
            if(stairSupportRef != null)
            {                
                Destroy(stairSupportRef);
            }
        }

        /* Instantiate default components of a stair respectivly. [PALLIER].
		 */ 
        public void InstantiateFinalStair3dModelPalier()
        {
            StairPalier stairPalier = FilterHandler.Instance.finalStair.SelectedStairMaterials.DefaultComponents.StairPalier;

            if (stairPalierRef != null)
            {
                Destroy(stairPalierRef);
            }

            // The palier prefab is exposed as PlatfromPrefab. A null value leaves the stair
            // without a palier.
            if (stairPalier.PlatfromPrefab != null)
            {
                stairPalierRef = Instantiate(stairPalier.PlatfromPrefab);
                stairPalierRef.transform.SetParent(finalStair.object3d.transform, false); //HARD CODED
            }
        }
    }
}
