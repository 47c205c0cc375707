// Stand-in for Unity's UnityEngine (Unity is not rebuilt): downloads, asset bundles and resources.
// WWW reads file:// from disk and http:// with HttpClient, which honours http_proxy; an asset
// bundle is a zip file with one entry per asset; Resources is the Resources/ folder beside the
// assemblies. Textures are kept as bytes: nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum ThreadPriority
	{
		Low,
		BelowNormal,
		Normal,
		High
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();

		private readonly Task<byte[]> load;

		private AssetBundle bundle;

		/// <summary>
		/// Never read here; Unity uses it for the priority of the asset bundle decompression
		/// thread.
		/// </summary>
		public ThreadPriority threadPriority;

		public float progress { get; private set; }

		public WWW(string url)
		{
			load = Task.Run(() => Read(url));
		}

		private async Task<byte[]> Read(string url)
		{
			if (url.StartsWith("file://"))
			{
				byte[] file = await File.ReadAllBytesAsync(url.Substring("file://".Length));
				progress = 1f;
				return file;
			}
			// Any other scheme, https included, faults the load here; Unity's WWW downloads https.
			if (!url.StartsWith("http://"))
			{
				throw new NotSupportedException("cannot read " + url);
			}
			using HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
			response.EnsureSuccessStatusCode();
			long length = response.Content.Headers.ContentLength ?? 0;
			using Stream stream = await response.Content.ReadAsStreamAsync();
			MemoryStream data = new MemoryStream();
			byte[] buffer = new byte[8192];
			for (int n; (n = await stream.ReadAsync(buffer)) > 0;)
			{
				data.Write(buffer, 0, n);
				progress = length > 0 ? (float)data.Length / length : 0f;
			}
			progress = 1f;
			return data.ToArray();
		}

		public bool isDone
		{
			get { return load.IsCompleted; }
		}

		public string error
		{
			get { return load.IsFaulted ? load.Exception.InnerException.Message : null; }
		}

		public byte[] bytes
		{
			get { return load.IsCompletedSuccessfully ? load.Result : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public AssetBundle assetBundle
		{
			get { return bundle ??= load.IsCompletedSuccessfully ? new AssetBundle(bytes) : null; }
		}

		public Texture2D texture
		{
			get { return new Texture2D { data = bytes }; }
		}

		/// <summary>
		/// Empty: the task keeps running, unlike Unity, where Dispose stops the download.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class AssetBundle : Object
	{
		private static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

		private readonly Dictionary<string, byte[]> assets = new Dictionary<string, byte[]>();

		internal AssetBundle(byte[] data)
		{
			using ZipArchive zip = new ZipArchive(new MemoryStream(data));
			foreach (ZipArchiveEntry entry in zip.Entries)
			{
				using Stream stream = entry.Open();
				MemoryStream content = new MemoryStream();
				stream.CopyTo(content);
				assets[Path.GetFileNameWithoutExtension(entry.Name)] = content.ToArray();
			}
		}

		/// <summary>A TextAsset of the entry, or the component on a new object with its public fields from the entry's JSON.</summary>
		public Object Load(string name, Type type)
		{
			if (!assets.TryGetValue(name, out byte[] data))
			{
				return null;
			}
			if (type == typeof(TextAsset))
			{
				return new TextAsset { name = name, bytes = data };
			}
			Component component = new GameObject(name, true).AddComponent(type);
			using JsonDocument document = JsonDocument.Parse(data);
			foreach (JsonProperty property in document.RootElement.EnumerateObject())
			{
				FieldInfo field = type.GetField(property.Name);
				field?.SetValue(component, property.Value.Deserialize(field.FieldType, json));
			}
			return component;
		}

		/// <summary>
		/// The flag is ignored and loaded objects stay; Unity with true also destroys them.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			assets.Clear();
		}
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		internal byte[] data;

		/// <summary>GPU compression: there is no GPU here.</summary>
		public void Compress(bool highQuality)
		{
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Never null here, unlike Unity, which returns null for an unknown shader name.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		/// <summary>A .prefab gives a GameObject named as in the prefab, a .txt or .bytes a TextAsset; else null.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			Object asset = null;
			if (File.Exists(file + ".prefab"))
			{
				string line = File.ReadLines(file + ".prefab").Select(l => l.Trim()).First(l => l.StartsWith("m_Name:"));
				asset = new GameObject(line.Substring("m_Name:".Length).Trim(), true);
			}
			foreach (string extension in new[] { ".txt", ".bytes" }.Where(e => File.Exists(file + e)))
			{
				asset = new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file + extension) };
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}
	}
}
