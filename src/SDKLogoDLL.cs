/*
 * Start hands control to the code in SceneData.assembly; when that is null, it only writes a log
 * line.
 */
using UnityEngine;

/// <summary>
/// 程序更新完成后启动游戏代码：在自身上添加已加载程序集中的SDKLogo
/// </summary>
public class SDKLogoDLL : MonoBehaviour
{
	private void Start()
	{
		if (SceneData.assembly == null)
		{
			Debug.Log("SDKLogoDLL: no game code loaded, nothing to start");
			return;
		}
		gameObject.AddComponent(SceneData.assembly.GetType("SDKLogo"));
	}
}
