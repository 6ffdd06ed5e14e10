using System.Collections;
using UnityEngine;
using UnityEngine.Networking;   // For submit score or upload a image in our case
using UnityEngine.UI;
using System;

/// <summary>
/// Camera controller for PDF5
/// </summary>
public class CameraPrintScreen : MonoBehaviour
{
    public Camera printScreenCamera;
    public GameObject testObj;
    public Transform targetToLookAt; // Daca selectionam asta atunci ne uitam la acest obiect
    [Range(32f, 2048f)]
    public int resolutionWidth = 1024;
    [Range(32f, 2048f)]
    public int resoulutionHeight = 1024;

    // target url for the PHP or ASP.NET file on the server side
    [TextArea]
    public string urlTarget = "http://uploads.example/apipdf/resources/assets/images";

    /// <summary>
    /// Starts taking and uploading a screen shoot
    /// </summary>
    public void TakeScreenShoot()
    {
        StartCoroutine(UploadPhoto());
    }

    /// <summary>
    /// method for taking screen shoots on PC
    /// </summary>
    private IEnumerator UploadPhoto()
    {
        yield return new WaitForEndOfFrame();
        if (targetToLookAt != null)
        {
            printScreenCamera.transform.LookAt(targetToLookAt);
        }

        printScreenCamera.enabled = true;

        // Renders off-screen at the configured size, which is independent of the screen
        // resolution. The depth buffer is 24 bits.
        RenderTexture rt = new RenderTexture(resolutionWidth, resoulutionHeight, 24);
        printScreenCamera.targetTexture = rt;
        Texture2D screenShot = new Texture2D(resolutionWidth, resoulutionHeight, TextureFormat.RGB24, false);
        printScreenCamera.Render();
        // ReadPixels reads from the active RenderTexture, so rt must be active at this point.
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, resolutionWidth, resoulutionHeight), 0, 0);
        printScreenCamera.targetTexture = null;
        // Clearing the target and the active texture before Destroy leaves no reference to the
        // freed texture.
        RenderTexture.active = null; // added to avoid errors
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);

        // Here we will submit the score or upload the image in our case
        WWWForm form = new WWWForm();
        form.AddField("frameCount", Time.frameCount.ToString());
        form.AddBinaryData("fileUpload", bytes, "screenShot.png", "image/png");
        // The first upload only reports its status. On failure testObj is shown.
        using (UnityWebRequest w = UnityWebRequest.Post(urlTarget, form))
        {
            yield return w.SendWebRequest();
            if (w.isNetworkError || w.isHttpError)
            {
                print(w.error);
                testObj.SetActive(true);
            }
            else
            {
                print("Finished Uploading Screenshot");
            }
        }

        // The same form is posted a second time, and the reply text is then read as an address to
        // open.
        WWW www = new WWW(urlTarget, form);

        yield return www;

        string openUrl = (www.text ?? string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty).Trim();
        www.Dispose();
        Uri openUri;
        // Only absolute http or https addresses reach the browser call.
        if (Uri.TryCreate(openUrl, UriKind.Absolute, out openUri)
            && (openUri.Scheme == Uri.UriSchemeHttp || openUri.Scheme == Uri.UriSchemeHttps))
        {
            // The address is escaped, so quotes and brackets in it cannot end the JS string
            // literal.
            Application.ExternalEval("{window.open('" + EncodeJsStringContent(openUrl) + "', '_blank')}");
        }
        else
        {
            print("Upload response is not a web address");
        }

        form.AddField("data", "Ceva2");

        Debug.Log(string.Format("Screens shot made to the folder : {0}", urlTarget));

        // The camera is disabled again only after both requests finish.
        printScreenCamera.enabled = false;
    }

    /// <summary>
    /// Encodes text for use inside a single-quoted JavaScript string literal
    /// </summary>
    private static string EncodeJsStringContent(string value)
    {
        // Capacity of twice the length is only a hint, since each escaped char becomes six chars.
        var builder = new System.Text.StringBuilder(value.Length * 2);
        foreach (char c in value)
        {
            if (c < 128 && char.IsLetterOrDigit(c))
            {
                builder.Append(c);
            }
            else
            {
                builder.Append("\\u").Append(((int)c).ToString("x4"));
            }
        }
        return builder.ToString();
    }
}
