using UnityEngine;

public class GUILoadingGame : MonoBehaviour 
{
	private GUIStyle	g;
	private Rect			r;
	
	private float			xRes = Screen.width / 1280f;
	private float			yRes = Screen.height / 800f;
	
	void Start()
	{
		r = new Rect(1080 * xRes, 720 * yRes, 100 * xRes, 80 * yRes);
		
		g = new GUIStyle();
		g.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		g.fontSize = 45;
		g.alignment = TextAnchor.MiddleCenter;
		g.fontStyle = FontStyle.Bold;
		if(Screen.width < 1280)
			g.fontSize = 45 - (45 - Mathf.RoundToInt(45*xRes));
	}
	
	void OnGUI()
	{
		GUI.Label(r, "Tap to start...", g);
		
		// Any press during any GUI event loads the scene; OnGUI runs several times per frame, so
		// the load can be requested more than once.
		if(Input.GetMouseButtonDown(0))
			Application.LoadLevel("Game");
	}
}
