/*
 * Keeps a score tally that survives scene loads. It adds 100 per setPunkte call and keeps a
 * separate negative tally in steps of 50. It draws the current score near the top centre until
 * SetTimeOver hides it.
 */
using UnityEngine;

public class GUIPunkte : MonoBehaviour 
{
	private int 		punkte;
	private int 		negativPunkte;
	private Rect		rect;
	private GUIStyle	style;
	private bool		timeOver;
	
	private float		xRes = Screen.width / 1280f;
	private float		yRes = Screen.height / 800f;
	
	void Awake()
	{
		// Keeps this object, and both tallies with it, across level loads.
		DontDestroyOnLoad(this.gameObject);
		
		rect = new Rect(575 *xRes, 20 * yRes, 130 * xRes, 25 * yRes);
		style = new GUIStyle();
		style.normal.textColor = Color.black;
		style.fontSize = 20;
		style.fontStyle = FontStyle.Bold;
		if(Screen.width < 1280)
			style.fontSize = 20 - (20 - Mathf.RoundToInt(20*xRes));
	}
	
	void OnGUI()
	{
		if(!timeOver)
			GUI.Label(rect, "Punkte: " + punkte, style);
	}
	
	public void setPunkte()
	{
		// Three calls give 300.
		punkte += 100;
	}
	
	public void setNegativPunkte()
	{
		// Kept apart from punkte; the displayed score never includes it.
		negativPunkte += 50;
	}
	
	public int getPunkte()
	{
		return punkte;
	}
	
	public int getNegativPunkte()
	{
		return negativPunkte;
	}
	
	public void SetTimeOver()
	{
		// Hides the label for good, since no method here clears the flag.
		this.timeOver = true;
	}
}
