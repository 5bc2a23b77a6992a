// Stand-in for the Unity engine's web requests, asset bundles and Android Java bridge (not the engine).
// A WWW request completes in its constructor: file: URLs read the disk, http(s) URLs go out with
// HttpClient, and WWW_REDIRECT (environment) sends https://HOST/PATH to $WWW_REDIRECT/HOST/PATH.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace UnityEngine {

	public class WWW : IDisposable {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		string url;
		public string error;
		public byte[] bytes = new byte[0];
		public bool isDone = true;
		public float progress = 1;

		public WWW(string url) : this(url, null) {}

		public WWW(string url, WWWForm form) {
			this.url = url;
			try {
				if (url.StartsWith("file:")) {
					string path = url.Substring(5);
					bytes = File.ReadAllBytes(path.StartsWith("//") ? path.Substring(2) : path);
					return;
				}
				string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
				if (redirect != null && url.StartsWith("https://")) url = redirect.TrimEnd('/') + "/" + url.Substring(8);
				HttpResponseMessage response = client.Send(new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = form?.content });
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if ((int)response.StatusCode >= 400) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		string FileName { get { return Path.GetFileNameWithoutExtension(url); } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>A new texture at each read, as the engine's is.</summary>
		public Texture2D texture { get { return Texture2D.Decode(bytes, FileName); } }
		public AudioClip audioClip { get { return new AudioClip { name = FileName }; } }
		/// <summary>
		/// Each read builds a new prefab named after the URL's file, with only a MeshRenderer, and
		/// ignores the downloaded bytes; Unity builds the bundle from those bytes.
		/// </summary>
		public AssetBundle assetBundle {
			get {
				GameObject model = Host.Prefab(new GameObject(FileName));
				model.AddComponent<MeshRenderer>();
				return new AssetBundle { mainAsset = model };
			}
		}

		public void Dispose() {}
	}

	public class WWWForm {
		internal MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddField(string fieldName, string value) { content.Add(new StringContent(value ?? ""), fieldName); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) {
			ByteArrayContent part = new ByteArrayContent(contents);
			part.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}

	public class AssetBundle : Object {
		public Object mainAsset;
		/// <summary>
		/// The argument is ignored and only the bundle is destroyed; in Unity, passing true also
		/// destroys the objects loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { Destroy(this); }
	}

	/// <summary>Calls go to the handlers the host registers in Host.Android as "class.member".</summary>
	public class AndroidJavaObject {
		string className;

		public AndroidJavaObject(string className) { this.className = className; }

		object Run(string member, object[] args) {
			if (!Host.Android.TryGetValue(className + "." + member, out Func<object[], object> handler))
				throw new Exception("java.lang.NoSuchMethodError: " + className + "." + member);
			return handler(args);
		}

		public void Call(string methodName, params object[] args) { Run(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Run(methodName, args); }
		public T GetStatic<T>(string fieldName) { return (T)Run(fieldName, new object[0]); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
	}
}
