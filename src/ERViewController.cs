using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor
{
    /// <summary>
    /// The room view, the ninth view: the final stair placed in the room, under the room transform
    /// of SceneManager that fits its form, turn, socle and place, with the room's materials.
    /// </summary>
    public class ERViewController : MonoBehaviour
    {
        public ChangeRoomMaterial changeRoomMaterial;
        public Button backButtonER;

        void Start()
        {
            backButtonER.onClick.AddListener(() =>
            {
                HideERView();
                GUIManagerViewController.PriceViewController.ShowPriceView();
            });
        }

        public void ShowERView()
        {
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToRight(Enums.ViewsNames.ErView);
            TitlePanelController.InstanceTitlePanelController.CurentView = Enums.ViewsNames.ErView;
            this.gameObject.SetActive(true);
            changeRoomMaterial.ShowRoomCustomize();

            GameObject stair = FilterHandler.Instance.finalStair.object3d;
            stair.transform.SetParent(RoomTransformOfFinalStair(), false);
            ManagerERController.CurrentStairController.CurrentStair = stair;
        }

        public void HideERView()
        {
            changeRoomMaterial.HideRoomCustomize();
            this.gameObject.SetActive(false);
            TitleSceneViewController.InstanceTitleSceneViewController.isReadyToGo = true;
            TitleSceneViewController.InstanceTitleSceneViewController.MoveToLeft(Enums.ViewsNames.PriceView);
        }

        /// <summary>
        /// Outside: with or without a landing. Inside: a spiral stair, a straight one, or a
        /// turning one by its turn, with or without socle.
        /// </summary>
        private Transform RoomTransformOfFinalStair()
        {
            Stair finalStair = FilterHandler.Instance.finalStair;
            SceneManager scene = SceneManager.Instance;
            bool isLeft = GUIManagerViewController.SpecsViewController.StairTurn == Enums.StairTurned.LEFT;

            if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == Enums.InsideOutside.Outside)
            {
                return finalStair.SelectedStairMaterials.DefaultComponents.HasPalier ? scene.outsideTransformWithPalier : scene.outsideTransform;
            }
            if (finalStair.StairType == "spiral")
            {
                return scene.roomTransformForTurnRightSpiral;
            }
            if (finalStair.StairType == "simple")
            {
                return scene.room3DTransform;
            }
            if (finalStair.IsFinalStairWithSocle)
            {
                return isLeft ? scene.roomTransformTurnLeftWithSocle : scene.roomTransformTurnRightWithSocle;
            }
            return isLeft ? scene.roomTransformForTurnLeft : scene.roomTransformForTurnRight;
        }
    }
}
