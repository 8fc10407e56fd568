using UnityEngine;

public class GUILoading : MonoBehaviour 
{
	private GUIStyle	g;
	private Rect		r;
	
	private string		s = string.Empty;
	private float		xRes = (float)Screen.width / 1280f;
	
	void Start()
	{
		r = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);
		g = new GUIStyle();
		g.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		g.fontSize = 45;
		g.alignment = TextAnchor.MiddleCenter;
		g.fontStyle = FontStyle.Bold;
		if(Screen.width < 1280)
			g.fontSize = 45 - (45 - Mathf.RoundToInt(45*xRes));
		
		// Cleared before loading so OnGUI draws nothing until LoadLevel assigns a new operation.
		LoadingHelper.ao = null;
		
		LoadingHelper.LoadLevel("Abspann");
	}
	
	void OnGUI()
	{
		if(LoadingHelper.ao != null)
		{
			// Takes two digits after "0." from the progress text, e.g. "0.45" gives 45; shorter
			// strings keep the last value, and 1 gives none.
			if(LoadingHelper.ao.progress.ToString().Length >= 4)
			{
				s = LoadingHelper.ao.progress.ToString().Substring(2,2);
			}
			int persent;
			// A failed parse leaves persent at 0.
			int.TryParse(s, out persent);
			GUI.Label(r, "Lade: " + persent + "%", g);
		}
	}
}
