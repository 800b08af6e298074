// Stand-in for the Unity engine: UI components, pointer events and web requests.
using System;
using System.Net.Http;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.Networking
{
    /// <summary>Sent at once with HttpClient; a failure is kept in error, never thrown.</summary>
    public class UnityWebRequest
    {
        /// <summary>
        /// The five-second timeout is fixed here, whereas a Unity request has no timeout unless one
        /// is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        string url, body;

        public string error { get; private set; }

        public static UnityWebRequest Put(string uri, string bodyData) { return new UnityWebRequest { url = uri, body = bodyData }; }

        public void SendWebRequest()
        {
            try
            {
                HttpResponseMessage response = client.PutAsync(url, new StringContent(body)).Result;
                if (!response.IsSuccessStatusCode) error = "HTTP " + (int)response.StatusCode;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}
