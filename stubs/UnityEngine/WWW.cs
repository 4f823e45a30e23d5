// Stand-in for Unity's WWW, AssetBundle and Caching: reads a file: or http: URL on this machine
// and keeps downloaded bundles, by URL and version, in the data folder's cache.
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		byte[] data;
		AssetBundle bundle;
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && data != null && error == null) bundle = new AssetBundle { name = url };
				return bundle;
			}
		}
		readonly string url;

		/// <summary>
		/// The constructor blocks until the read or download ends, so isDone is always true;
		/// Unity's WWW fetches in the background.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			try { data = Fetch(url); }
			catch (Exception e) { error = e.Message; }
		}

		WWW(string url, byte[] cached) { this.url = url; data = cached; }

		static byte[] Fetch(string url)
		{
			Uri uri = new Uri(url);
			if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
			if (uri.Scheme == "http" || uri.Scheme == "https")
				using (HttpClient client = new HttpClient())
					return client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
			throw new IOException("unsupported URL " + url);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			if (Caching.IsVersionCached(url, version)) return new WWW(url, File.ReadAllBytes(Caching.PathOf(url, version)));
			WWW www = new WWW(url);
			if (www.error == null) Caching.Store(url, version, www.data);
			return www;
		}

		public void Dispose() { data = null; }
	}

	public class AssetBundle : Object
	{
		// Bundles hold blank art: a texture for loading screens, a prefab for models and maps.
		public Object Load(string name)
		{
			if (destroyed) return null;
			if (name.StartsWith("Loading_")) return new Texture2D { name = name };
			return Runtime.Prefab(name);
		}
		/// <summary>
		/// unloadAllLoadedObjects is ignored, so objects already loaded are kept; Unity destroys
		/// them when it is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public static class Caching
	{
		static string Folder { get { return Path.Combine(Application.persistentDataPath, "Cache"); } }

		internal static string PathOf(string url, int version)
		{
			string key = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(url)));
			return Path.Combine(Folder, key + "_" + version);
		}
		internal static void Store(string url, int version, byte[] data)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllBytes(PathOf(url, version), data);
		}
		public static bool IsVersionCached(string url, int version) { return url != null && File.Exists(PathOf(url, version)); }
		public static bool CleanCache()
		{
			if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
			return true;
		}
	}
}
