/*
 * Starts an async scene load, keeping its AsyncOperation in static ao.
 */
using UnityEngine;

public class LoadingHelper : MonoBehaviour {
	
	public static AsyncOperation ao;
	
	public static void LoadLevel(string levelName)
	{	
		ao = Application.LoadLevelAsync(levelName);
	}
}
