// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.Networking (not Unity itself): the
// widgets keep their values, a button runs its listeners, and a web request reads a local file.
using System.Collections.Generic;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : System.IDisposable
    {
        readonly string url;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        /// <summary>Reads the file; the operation is done on the next frame.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (File.Exists(url)) downloadHandler.text = File.ReadAllText(url);
            else error = "Cannot connect to destination host";
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>Drops the read text.</summary>
        public void Dispose() => downloadHandler.text = null;
    }
}
