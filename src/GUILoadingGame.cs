/*
 * Shows a "Tap to start..." prompt at the bottom right and loads the "Game" level on any mouse
 * press.
 */
using UnityEngine;

public class GUILoadingGame : MonoBehaviour 
{
	private GUIStyle	style;
	private Rect			rect;
	
	private float			xRes = Screen.width / 1280f;
	private float			yRes = Screen.height / 800f;
	
	void Start()
	{
		rect = new Rect(1080 * xRes, 720 * yRes, 100 * xRes, 80 * yRes);
		
		style = new GUIStyle();
		style.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		style.fontSize = 45;
		style.alignment = TextAnchor.MiddleCenter;
		style.fontStyle = FontStyle.Bold;
		if(Screen.width < 1280)
			style.fontSize = 45 - (45 - Mathf.RoundToInt(45*xRes));
	}
	
	void OnGUI()
	{
		GUI.Label(rect, "Tap to start...", style);
		
		// The press is not limited to the label's rect; a press anywhere on screen starts the
		// game.
		if(Input.GetMouseButtonDown(0))
			Application.LoadLevel("Game");
	}
}
