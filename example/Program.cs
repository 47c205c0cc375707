// The host's part: builds the objects that Unity would load from the start-up scene, then runs
// frames until the game quits. Argument: the client's Assets folder (Application.dataPath).
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Application.dataPath = Path.GetFullPath(args[0]).TrimEnd('/');
		CreateScene();
		return Engine.Run(() => Application.hasQuit, 300f) ? 0 : 1;
	}

	/// <summary>The scene's objects: CodeUpdate (UIRoot, CodeUpdateC, LoadResourceC), its Camera and that camera's Anchor.</summary>
	public static GameObject CreateScene()
	{
		GameObject root = new GameObject("CodeUpdate");
		root.AddComponent<UIRoot>();
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = root.transform;
		new GameObject("Anchor").transform.parent = camera.transform;
		root.AddComponent<CodeUpdateC>();
		root.AddComponent<LoadResourceC>();
		return root;
	}
}
