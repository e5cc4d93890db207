// Stand-in for the Unity engine's built-in components and assets, its UI and event-system types,
// and WWW/WWWForm (real HTTP). WWW_BASE_URL sends every request to a base address on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>Counts its plays; there is no audio output.</summary>
	public class AudioSource : Behaviour
	{
		public int playCount;
		public void Play () { playCount++; }
	}

	public class Texture2D : Object
	{
		public int width = 8;
		public int height = 8;
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, name = "Sprite" };
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();
		public void AddField (string fieldName, string value) { fields.Add (new KeyValuePair<string, string> (fieldName, value)); }
		public void AddField (string fieldName, int i) { AddField (fieldName, i.ToString ()); }
	}

	/// <summary>
	/// A GET, or a form POST, done at once: the reply is complete before the next frame. With
	/// WWW_BASE_URL set, the scheme and host are replaced by it and the path and query kept.
	/// </summary>
	public class WWW
	{
		static HttpClient client = new HttpClient (new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds (10) };
		public string text = "";
		public string error;
		public bool isDone;
		public byte[] bytes = new byte[0];

		public WWW (string url) : this (url, null) { }

		public WWW (string url, WWWForm form)
		{
			string baseUrl = Environment.GetEnvironmentVariable ("WWW_BASE_URL");
			if (!string.IsNullOrEmpty (baseUrl)) url = baseUrl.TrimEnd ('/') + new Uri (url).PathAndQuery;
			try {
				HttpResponseMessage reply = form == null
					? client.GetAsync (url).GetAwaiter ().GetResult ()
					: client.PostAsync (url, new FormUrlEncodedContent (form.fields)).GetAwaiter ().GetResult ();
				bytes = reply.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
				text = System.Text.Encoding.UTF8.GetString (bytes);
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
			isDone = true;
		}

		/// <summary>Width and height come from a PNG reply's header; anything else gives 8 x 8.</summary>
		public Texture2D texture {
			get {
				var t = new Texture2D ();
				if (bytes.Length >= 24 && bytes [1] == 'P' && bytes [2] == 'N' && bytes [3] == 'G') {
					t.width = (bytes [16] << 24) | (bytes [17] << 16) | (bytes [18] << 8) | bytes [19];
					t.height = (bytes [20] << 24) | (bytes [21] << 16) | (bytes [22] << 8) | bytes [23];
				}
				return t;
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp (PointerEventData eventData);
	}
}
