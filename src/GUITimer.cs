/*
 * Counts the round down from timer seconds and shows whole seconds in the top-right corner. When
 * time runs out it calls SetTimeOver on the ScoreManager's GUIPunkte and loads the Loading2 scene;
 * Escape leaves for MainMenue instead.
 */
using UnityEngine;

public class GUITimer : MonoBehaviour {
		
	public float timer = 45.0f;
	
	private GUIPunkte punkteScript;
	private string timeText = string.Empty;
	
	private float xRes = Screen.width / 1280f;
	private float yRes = Screen.height / 800f;
	
	private Rect rect;
	private GUIStyle style;
	
	void Awake()
	{
		punkteScript = GameObject.FindGameObjectWithTag("ScoreManager").GetComponent<GUIPunkte>();
		
		rect = new Rect(1180 * xRes, 20 * yRes, 80 * xRes, 25 * yRes);
		
		style = new GUIStyle();
		style.normal.textColor = Color.black;
		style.fontSize = 20;
		style.fontStyle = FontStyle.Bold;
		
		if(Screen.width < 1280)
		{
			style.fontSize = 20 - (20 - Mathf.RoundToInt(20 * xRes));
		}
	}
	
	void OnGUI()
	{
		if(timer > 0)
		{
			GUI.Label(rect, "Zeit: " + timeText, style);
		}
	}
	
	void FixedUpdate () {
		timer -= Time.deltaTime;
		
		// Invariant culture ensures a '.' separator, and cutting there truncates, so 12.73 shows
		// as 12; with no '.', the whole string is kept.
		string timerText = timer.ToString(System.Globalization.CultureInfo.InvariantCulture);
		int startOfDecimal = timerText.IndexOf(".");
		
		if(startOfDecimal < 0)
		{
			startOfDecimal = timerText.Length;
		}
		
		timeText = timerText.Substring(0, startOfDecimal);
		
		if(timer <= 0)
		{
			// Disabling stops further FixedUpdate calls, so SetTimeOver and the scene load run
			// only once.
			enabled = false;
			
			punkteScript.SetTimeOver();
			
			Application.LoadLevel("Loading2");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			PlayerPrefs.SetInt("AktionShown", 1);
			PlayerPrefs.Save();
			
			Application.LoadLevel("MainMenue");
		}
	}
}
