using UnityEngine;
using UnityEngine.UI;

namespace Dalnolor{
/// <summary>
/// Popup gest warnning notificatin for customization panel
/// </summary>
public class Popup : MonoBehaviour
{
    /// <summary>
    /// Indexes 0 to 4 (or more) follow the family index for inside stairs, and index 5 is the
    /// outside background, so the array needs at least six sprites.
    /// </summary>
    public Sprite[] backGroundImage;
    private float delay = 0;
    public float popOutTime = 4;

    /// <summary>
    /// Set up blue and yelllow pop up warnning notification
    /// </summary>
    public void SetUpBackGroundColor()
    {
        //Blue pop warnninig/
        Image image = gameObject.GetComponentInChildren<Image>();
        if(GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == Enums.InsideOutside.Inside)
        {
            image.sprite = backGroundImage[GUIManagerViewController.FamilyModelViewController.FamilyIndexSelected];
        }
        else if (GUIManagerViewController.InsideOutSideController.InsideOutsideSelectedIndex == Enums.InsideOutside.Outside)
        {
            //Yellow pop out waning
            image.sprite = backGroundImage[(int)Enums.FamilyType.OUTSIDE];
        }
    }

        //Update pop out notification to pop out after period of time
    private void Update()
    {
        // The popup destroys itself after popOutTime seconds, 4 by default; resetting delay has no
        // effect once it is destroyed.
        delay += Time.deltaTime;     
        if (delay >= popOutTime)
        {
                delay = 0;
                Destroy(this.gameObject);
            }
    }
}
}
