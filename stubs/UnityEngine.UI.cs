// Stand-in for the game engine's (Unity) user interface, events, scene and web modules: plain components
// that keep what the scripts set, events that call their listeners, and web requests sent as real
// HTTP. The setting STAIRS_SERVER (a base URL), when set, takes the place of every request's scheme and
// host, so that the vendor's hosts point at this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events call a copy of their listener list, so a listener may add or remove listeners while
    /// it runs. UI components hold plain values. WWW and UnityWebRequest each finish inside one
    /// call to Web.Send, which turns any failure into an error string.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent<T0>)MemberwiseClone();
            copy.listeners = new List<UnityAction<T0>>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }

        public GameObject pointerPress { get; set; }
    }

    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class EventSystem : Behaviour
    {
        private GameObject selectedGameObject;

        public void SetSelectedGameObject(GameObject selected) { selectedGameObject = selected; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Only imported by the scripts, never called: the namespace needs a type.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class UIBehaviour : MonoBehaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        private Material assigned;

        /// <summary>The assigned material, else the default one of UI graphics.</summary>
        public Material material
        {
            // The first read creates a new material for this graphic and keeps it as the assigned
            // one, while Unity returns one shared default canvas material without storing it.
            get { return assigned ?? (assigned = new Material("Default UI Material")); }
            set { assigned = value; }
        }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = string.Empty;

        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }

        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        private string value = string.Empty;

        public string text
        {
            get { return value; }
            set
            {
                this.value = value ?? string.Empty;
                if (textComponent != null) textComponent.text = this.value;
            }
        }

        public Graphic placeholder;

        public Text textComponent;

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
    }

    public class Scrollbar : Selectable
    {
        /// <summary>
        /// Neither value nor size is clamped here, while Unity's Scrollbar clamps both to 0..1.
        /// </summary>
        public float value { get; set; }

        public float size { get; set; } = 1;
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio { get; set; } = 1;
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }

    public class LayoutGroup : UIBehaviour { }

    public class HorizontalLayoutGroup : LayoutGroup { }

    public class GridLayoutGroup : LayoutGroup { }
}

namespace UnityEngine
{
    using System.Text;

    /// <summary>Sends the stand-in's HTTP requests, synchronously, so that a request is done when sent.</summary>
    internal static class Web
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        internal static string Redirect(string url)
        {
            string server = Environment.GetEnvironmentVariable("STAIRS_SERVER");
            if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return url;
            return server.TrimEnd('/') + uri.PathAndQuery;
        }

        internal static void Send(string method, string url, WWWForm form, out long code, out byte[] body, out string error)
        {
            code = 0;
            body = new byte[0];
            error = null;
            try
            {
                var request = new HttpRequestMessage(method == "POST" ? HttpMethod.Post : HttpMethod.Get, Redirect(url));
                if (form != null) request.Content = form.Content();
                using (HttpResponseMessage response = client.Send(request))
                {
                    code = (long)response.StatusCode;
                    body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = "Cannot connect to destination host (" + e.GetBaseException().Message + ")";
            }
        }
    }

    public class WWWForm
    {
        private readonly List<Tuple<string, string>> fields = new List<Tuple<string, string>>();
        private readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(Tuple.Create(fieldName, value)); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            files.Add(Tuple.Create(fieldName, contents, fileName, mimeType));
        }

        internal HttpContent Content()
        {
            // Always multipart here, while Unity's WWWForm sends a form with only text fields as
            // application/x-www-form-urlencoded and uses multipart only once binary data is added.
            var content = new MultipartFormDataContent();
            foreach (var f in fields) content.Add(new StringContent(f.Item2 ?? string.Empty, Encoding.UTF8), f.Item1);
            foreach (var f in files)
            {
                var part = new ByteArrayContent(f.Item2);
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
                content.Add(part, f.Item1, f.Item3);
            }
            return content;
        }
    }

    /// <summary>The old web request: it is sent when made, and done at once.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly byte[] body;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            Web.Send(form == null ? "GET" : "POST", url, form, out long code, out body, out string failure);
            error = failure;
        }

        public string error { get; private set; }

        public string text { get { return Encoding.UTF8.GetString(body); } }

        public override bool keepWaiting { get { return false; } }

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    using System.Text;

    public class DownloadHandler
    {
        internal byte[] body = new byte[0];

        public string text { get { return Encoding.UTF8.GetString(body); } }

        public byte[] data { get { return body; } }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly WWWForm form;

        public UnityWebRequest(string url, string method) : this(url, method, null) { }

        private UnityWebRequest(string url, string method, WWWForm form)
        {
            this.url = url;
            this.method = method;
            this.form = form;
        }

        public string url { get; set; }

        public string method { get; set; }

        public string error { get; private set; }

        public bool isDone { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError { get; private set; }

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public static UnityWebRequest Get(string url) { return new UnityWebRequest(url, "GET"); }

        public static UnityWebRequest Post(string url, WWWForm form) { return new UnityWebRequest(url, "POST", form); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Web.Send(method, url, form, out long code, out byte[] body, out string failure);
            downloadHandler.body = body;
            error = failure;
            isNetworkError = code == 0;
            isHttpError = code >= 400;
            isDone = true;
            return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true };
        }

        public void Dispose() { }
    }
}
