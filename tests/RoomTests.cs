/*
 * Takes a modern stair through its details and prices into the room view, then checks where its 3D
 * object is placed and how the room and stair controls change it. It also covers the camera photo,
 * the screenshot upload and the exit dialog. OpenRoom builds on App.ModernDetails with an optional
 * turn and online flag, then presses next on the details and price screens. Positions and
 * materials are read from live objects such as finalStair.object3d and the ChangeRoomMaterial
 * component.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Dalnolor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The room view: the stair in the room, the camera and its photo, the upload, the exit dialog.</summary>
public class RoomTests
{
    const string Room = "ERViewController/changeRoomMaterial/";

    /// <summary>
    /// Defaults are turn -1 and offline; the turning test passes 0 or 1, and the upload test goes
    /// online.
    /// </summary>
    static string OpenRoom(int turn = -1, bool online = false)
    {
        App.ModernDetails(0, turn, online);
        return App.Do("click StairsDetails_ViewController/nextButtonSD", "click PriceView_Controller/nextButtonPV");
    }

    [Fact]
    public void TheStairStandsInTheRoomWhoseMaterialsChangeAndItMovesScalesTurnsAndResets()
    {
        OpenRoom();
        GameObject stair = FilterHandler.Instance.finalStair.object3d;

        Assert.True(App.Active("ERViewController"));
        // The stair's object is parented to the room transform and is the object the current stair
        // controller works on.
        Assert.Same(SceneManager.Instance.room3DTransform, stair.transform.parent);
        Assert.Same(stair, ManagerERController.CurrentStairController.CurrentStair);

        // One floor click and two wall clicks move the floor to index 1 and the wall to index 2,
        // which renderer slots 0 and 2 and the wall sprite must show.
        App.Do("click " + Room + "nextButtonMaterialsFloor", "click " + Room + "nextButtonMaterialsWall", "click " + Room + "nextButtonMaterialsWall");
        ChangeRoomMaterial room = App.Object(Room.TrimEnd('/')).GetComponent<ChangeRoomMaterial>();
        Material[] materials = room.roomPrefab.GetComponent<Renderer>().materials;
        Assert.Same(room.materialsFloor[1], materials[0]);
        Assert.Same(room.materialsWall[2], materials[2]);
        Assert.Same(room.materialWallSprites[2], room.materialWallImage.sprite);

        // The pointer is set before the move call; the expected x is 200 × 10 / (540 / tan 30°) ≈
        // 2.138, compared to three places.
        App.Do("pointer 1160 540", "call ManagerERController CurrentStairController.MoveToMousePosition");
        Assert.Equal(200 * 10 / (540 / Mathf.Tan(30 * Mathf.Deg2Rad)), stair.transform.localPosition.x, 3);

        App.Do("call ManagerERController CurrentStairController.ScaleStair 20", "call ManagerERController CurrentStairController.RotateStair 90");
        Assert.Equal(0.8f, stair.transform.localScale.y, 3);
        // Rotations are compared through the forward vector each one produces, which avoids the
        // sign choice between a quaternion and its negation for the same turn.
        Assert.True(Quaternion.Euler(new Vector3(0, -90, 0)) * new Vector3(0, 0, 1) == stair.transform.rotation * new Vector3(0, 0, 1));

        // Reset returns the scale to one and also the free-look camera's angle to zero.
        App.Do("call ManagerERController CurrentStairController.ResetStair");
        Assert.Equal(Vector3.one, stair.transform.localScale);
        Assert.Equal(0f, FreeLookCam.Instance.m_LookAngle);

        App.Do("click ERViewController/backButtonER");
        Assert.True(App.Active("PriceView_Controller"));
    }

    [Theory]
    [InlineData(0, "roomTransformForTurnLeft")]
    [InlineData(1, "roomTransformForTurnRight")]
    public void ATurningStairStandsAtTheRoomTransformOfItsTurn(int turn, string transform)
    {
        // Turn 0 puts the stair under the left-turn transform and turn 1 under the right one,
        // checked by parent name.
        OpenRoom(turn);

        Assert.Equal(transform, FilterHandler.Instance.finalStair.object3d.transform.parent.name);
    }

    [Fact]
    public void AnOutsideStairStandsAtTheOutsideTransform()
    {
        const string form = "SpecificationExteriorStair_ViewController/simple/";
        // Outdoor flow: option 0, the first outdoor stair kind, the four measures, then the first
        // listed model through to the room.
        App.Start();
        App.Do("click WelcomeViewController/nextButtonWE", "click InsideOutside_ViewController/contentView/selectionPanelPrefab(Clone)[0]",
            "click InsideOutside_ViewController/nextButton",
            "call SpecificationExteriorStair_ViewController SpecificationExteriorStair_ViewController.OnClickEventsExteriorStairs 0",
            "type " + form + "lenght 330", "type " + form + "heigthFloorCeiling 270", "type " + form + "lenghtCavity 240", "type " + form + "widthCavity 100",
            "click SpecificationExteriorStair_ViewController/nextButton", "click StairsModels_ViewController/contentView/Image_imageContainerPrefab(Clone)[0]",
            "click StairsModels_ViewController/nextButtonStair", "click StairsDetails_ViewController/nextButtonSD", "click PriceView_Controller/nextButtonPV");

        Assert.Equal("EASYSTEEL DROIT", FilterHandler.Instance.finalStair.Model);
        Assert.Same(SceneManager.Instance.outsideTransform, FilterHandler.Instance.finalStair.object3d.transform.parent);
    }

    [Fact]
    public void WithoutAStairTheRoomViewTellsTheUser()
    {
        App.Start();
        // Reset right after start, with no stair chosen, shows the notification panel with its
        // fixed text.
        App.Do("call ManagerERController CurrentStairController.ResetStair");

        Assert.True(App.Active("ManagerERController/panelNotification"));
        Assert.Equal("You didn't select a stair yet!!!", App.Text("ManagerERController/notificationText"));
    }

    [Fact]
    public void TheCameraRunsWithTheRoomViewAndAPhotoGoesToTheGalleryWithItsNotice()
    {
        // A fresh temp folder named by a GUID keeps earlier photos out of the file count; its path
        // is passed through STAIRS_GALLERY.
        string gallery = Path.Combine(Path.GetTempPath(), "stairs-gallery-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("STAIRS_GALLERY", gallery);
        // Opening the room must start the webcam texture and the stop call must stop it, both seen
        // in the printed log.
        Assert.Contains("Log WebCamTexture playing", OpenRoom());
        Assert.Contains("Log WebCamTexture stopped", App.Do("call ERViewController/MainCameraController MainCameraController.StopRecorderCamera"));

        // The 1.5-second wait gives the photo time to be written; the variable is then removed so
        // it does not reach later tests.
        App.Do("call ERViewController/MainCameraController MainCameraController.TakePhotoOnAllDev", "wait 1.5");
        Environment.SetEnvironmentVariable("STAIRS_GALLERY", null);

        // Exactly one PNG must exist anywhere under the folder, and the notice only has to begin
        // with the screenshot message.
        Assert.Single(Directory.GetFiles(gallery, "*.png", SearchOption.AllDirectories));
        Assert.StartsWith(App.LanguageText("EN", "StairsDetailsView", "warnMessageTextScreenShot"), Shown.Notice());
        Assert.Equal(App.LanguageText("EN", "StairsDetailsView", "warnButtonTextOpenScreenShot"), App.Text("NotificationCenter/notifyPrefab(Clone)/_buttonOpen/Text"));
        App.Do("click NotificationCenter/notifyPrefab(Clone)/_buttonDismiss");
        // Dismissing destroys the notification object, so the lookup returns null.
        Assert.Null(App.Object("NotificationCenter/notifyPrefab(Clone)"));
    }

    [Fact]
    public void TheScreenshotUploadOpensThePageThatTheServerReturns()
    {
        OpenRoom(-1, true);

        // Online, the screenshot is taken and uploaded, and the wait lets the reply arrive before
        // the output is read.
        string printed = App.Do("call CameraPrintScreen CameraPrintScreen.TakeScreenShoot", "wait 1");

        string link = printed.Split('\n').Single(line => line.StartsWith("OpenURL ")).Substring("OpenURL ".Length).Trim();
        // The link must point into Server.Url's images folder, and the file fetched from it must
        // begin with the PNG signature bytes.
        Assert.StartsWith(Server.Url + "/apipdf/resources/assets/images/", link);
        byte[] image = new HttpClient().GetByteArrayAsync(link).GetAwaiter().GetResult();
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, image.Take(4).ToArray());
    }

    [Fact]
    public void TheBackKeyOpensTheExitDialogOnceWhoseExitQuitsAndDismissCloses()
    {
        App.Start();
        // Escape is pressed twice, yet only one exit dialog may exist.
        App.Do("key Escape", "key Escape");

        Assert.Single(App.Object("NotificationCenter").GetComponentsInChildren<NotifyExitApplication>());
        Assert.Equal(App.LanguageText("EN", null, "exitApplicationText"), App.Text("NotificationCenter/notifyExitPrefab(Clone)/_title"));
        // Pressing exit must print Quit as the whole trimmed output.
        Assert.Equal("Quit", App.Do("click NotificationCenter/notifyExitPrefab(Clone)/exitAppButton").Trim());

        App.Do("click NotificationCenter/notifyExitPrefab(Clone)/dismissPanelButton");
        Assert.Null(App.Object("NotificationCenter/notifyExitPrefab(Clone)"));
    }
}
