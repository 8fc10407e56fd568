using UnityEngine;

public class GUILoading : MonoBehaviour 
{
	private GUIStyle	g;
	private Rect		r;
	
	private string		s = string.Empty;
	private float		xRes = Screen.width / 1280f;
	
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
			// Progress in whole percent, e.g. 0.45 gives 45 and 0.9 gives 90.
			s = (LoadingHelper.ao.progress * 100).ToString("0");
			int persent;
			// A failed parse leaves persent at 0.
			int.TryParse(s, out persent);
			GUI.Label(r, "Lade: " + persent + "%", g);
		}
	}
}
