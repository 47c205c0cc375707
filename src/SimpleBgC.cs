/*
 * Displays one picture as an NGUI texture, loading it by file name through WWW with up to five
 * attempts. Setting Url before Start only records the name: createChildren builds the texture and
 * loads it, while later Url changes load at once. setSize marks a pending resize that Update
 * applies next frame. A finished load applies the current size and depth itself.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class SimpleBgC : MonoBehaviour
{
	public delegate void loadCompleteCallback(string url);

	private string _url = string.Empty;

	public int w = 1;

	public int h = 1;

	protected UITexture texture;

	public int depth;

	private bool isChange;

	/// <summary>
	/// Attempts left for the current load. LoadUrl resets it to 5.
	/// </summary>
	private int loadMaxCount = 5;

	public loadCompleteCallback loadOverFun;

	private void Start()
	{
		createChildren();
	}

	protected virtual void createChildren()
	{
		texture = NGUITools.AddWidget<UITexture>(gameObject);
		texture.name = "pic";
		texture.transform.localPosition = new Vector3(0f, 0f, 0f);
		texture.shader = Shader.Find("Unlit/Transparent Colored");
		gameObject.transform.localScale = Vector3.one;
		LoadUrl(_url);
	}

	public string Url
	{
		get
		{
			return _url;
		}
		set
		{
			// Null is ignored, and setting the same name again doesn't reload. After Unload
			// empties the name, setting the old name loads it again.
			if (value != null)
			{
				if (_url == value)
				{
					return;
				}
				_url = value;
				LoadUrl(value);
			}
		}
	}

	public void setSize(int w, int h)
	{
		this.w = w;
		this.h = h;
		isChange = true;
	}

	public int width
	{
		get
		{
			return w;
		}
	}

	public int height
	{
		get
		{
			return h;
		}
	}

	public void setLocation(float x, float y, float z = 0f)
	{
		gameObject.transform.localPosition = new Vector3(x, y, z);
	}

	protected virtual void changeSize()
	{
		texture.transform.localScale = Vector3.one;
		texture.SetDimensions(w, h);
		isChange = false;
	}

	private void Update()
	{
		if (isChange)
		{
			changeSize();
		}
	}

	public void setGray(bool show)
	{
		if (texture == null)
		{
			return;
		}
		if (show)
		{
			texture.color = Color.gray;
		}
		else
		{
			texture.color = Color.white;
		}
	}

	protected virtual void LoadUrl(string url)
	{
		if (texture == null)
		{
			return;
		}
		// An empty name means no picture, so nothing is requested.
		if (url == string.Empty)
		{
			return;
		}
		loadMaxCount = 5;
		StartCoroutine(loadUrl(url));
	}

	private IEnumerator loadUrl(string name)
	{
		// The Windows editor and web player fetch from the server path. Other platforms use a
		// local file under the resources root when one exists, otherwise the built-in copy.
		string url = UrlManagerC.ResourcesRootPath(string.Empty) + "/images/" + name;
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.WindowsEditor)
		{
			url = UrlManagerC.GetServerFilePath("/images/" + name);
		}
		else if (!File.Exists(url))
		{
			url = UrlManagerC.GetInlayFilePath("xiyouResources/images/" + name);
		}
		else
		{
			url = "file://" + url;
		}
		WWW download = new WWW(url);
		download.threadPriority = ThreadPriority.High;
		yield return download;
		// On success the image is compressed and sized to the current w and h. On error the
		// coroutine restarts while attempts remain: the count goes 4, 3, 2, 1, then 0 stops, five
		// tries in all.
		if (download.error == null)
		{
			Texture2D image = download.texture;
			image.Compress(false);
			texture.mainTexture = image;
			texture.transform.localScale = Vector3.one;
			texture.SetDimensions(w, h);
			texture.depth = depth;
		}
		else if (--loadMaxCount > 0)
		{
			StartCoroutine(loadUrl(name));
		}
	}

	/// <summary>
	/// Clears texture first, so the Url setter's LoadUrl returns without loading. The texture
	/// widget itself stays on the object.
	/// </summary>
	public void Unload()
	{
		texture = null;
		Url = string.Empty;
	}
}
