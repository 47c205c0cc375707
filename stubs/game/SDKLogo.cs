// Stand-in for the game's downloadable code (the message_protobuf and work DLLs, which are not
// part of this project): the entry that SDKLogoDLL starts. It logs and quits.
using UnityEngine;

public class SDKLogo : MonoBehaviour
{
	private void Start()
	{
		Debug.Log("SDKLogo: game code started");
		Application.Quit();
	}
}
