/*
 * Starts loading the "Abspann" level through LoadingHelper when the component starts, then shows
 * the load progress as a centred, bold percentage for as long as LoadingHelper.ao is set.
 */
using UnityEngine;

public class GUILoading : MonoBehaviour 
{
	private GUIStyle	style;
	private Rect		rect;
	
	private string		progressText = string.Empty;
	private float		xRes = Screen.width / 1280f;
	
	void Start()
	{
		rect = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);
		style = new GUIStyle();
		style.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		style.fontSize = 45;
		style.alignment = TextAnchor.MiddleCenter;
		style.fontStyle = FontStyle.Bold;
		if(Screen.width < 1280)
			style.fontSize = 45 - (45 - Mathf.RoundToInt(45*xRes));
		
		// Cleared before the load call, so OnGUI draws nothing until a new value is present.
		LoadingHelper.ao = null;
		
		LoadingHelper.LoadLevel("Abspann");
	}
	
	void OnGUI()
	{
		if(LoadingHelper.ao != null)
		{
			// Progress in whole percent, e.g. 0.45 gives 45 and 0.9 gives 90.
			progressText = (LoadingHelper.ao.progress * 100).ToString("0");
			int percent;
			// A failed parse leaves percent at 0.
			int.TryParse(progressText, out percent);
			GUI.Label(rect, "Lade: " + percent + "%", style);
		}
	}
}
