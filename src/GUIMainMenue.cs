/*
 * Main menu with three tilted labels (Start, Highscore, Info), a Settings hit area and a Bewerten
 * label. Start loads the "Loading1" level; Highscore, Info and Settings activate their own screen
 * object and deactivate this one. When the device is online, Awake sends the stored player name
 * and highscore through Database coroutines. Update opens external pages for scene objects hit by
 * a mouse ray and quits the application on Escape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIMainMenue : MonoBehaviour 
{
	public GameObject 	HighscoreObj;
	public GameObject 	SettingsObj;
	public GameObject 	InfoObj;
	public GameObject	Bewertung;
	
	private GUIStyle	styleStart;
	private Rect		startRect;
	
	private GUIStyle	styleScore;
	private Rect		scoreRect;
	
	private GUIStyle	styleInfo;
	private Rect		infoRect;
	
	private Rect		SettingRect;
	
	private Rect		txtSettingRect;
	private GUIStyle	txtSettingStyle;
	
	private Rect		bewertenRect;
	private GUIStyle	bewertenStyle;
	
	public Font			fontSchrift;
	
	private Camera		mainCamera;
	
	/// <summary>
	/// Rotation angles in degrees around the screen's z axis for the Start, Highscore and Info
	/// labels.
	/// </summary>
	private int			startAxis = -10;
	private int			scoreAxis = 10;
	private int			infoAxis = -5;
	
	private Color		textCol = new Color(0.34f, 0.26f, 0.21f, 1f);
	
	/// <summary>
	/// The GUI matrix captured in Start; restoring it lets later labels be drawn unrotated.
	/// </summary>
	private Matrix4x4	defaultMatrix;
	
	private Database	db;
	
	private float		xRes = Screen.width / 1280f;
	private float		yRes = Screen.height / 800f;
	
	void Awake()
	{
		db = new Database();
		// Stored as 0 and written out immediately each time this menu wakes.
		PlayerPrefs.SetInt("AktionShown", 0);
		PlayerPrefs.Save();
		
		// Uploads happen only when the network is reachable. The name call needs a PlayerName key,
		// and the score call needs a Highscore above 0. The two coroutines run independently, so
		// their completion order is not fixed.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (PlayerPrefs.HasKey("PlayerName"))
			{
				StartCoroutine(wait());
			}
			if(PlayerPrefs.GetInt("Highscore") > 0)
			{
				StartCoroutine(waitScore());
			}
		}
	}
	
	void Start () 
	{
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		// Must be read here, before OnGUI replaces the matrix, so it holds the untransformed one.
		defaultMatrix = GUI.matrix;
		
		startRect = new Rect(45 * xRes, 290 * yRes, 400 * xRes, 150 * yRes);

		styleStart = new GUIStyle();
		styleStart.font = fontSchrift;
		styleStart.fontSize = 130;
		// At 960 wide, xRes is 0.75 and 130 * 0.75 = 97.5, which rounds to 98.
		if(Screen.width < 1280)
			styleStart.fontSize = 130 - (130 - Mathf.RoundToInt(130*xRes));
		
		styleStart.normal.textColor = textCol;
		styleStart.alignment = TextAnchor.UpperCenter;
		
		scoreRect = new Rect(465 * xRes, 120 * yRes, 250 * xRes, 100 * yRes);
		
		styleScore = new GUIStyle();
		styleScore.font = fontSchrift;
		styleScore.fontSize = 50;
		if(Screen.width < 1280)
			styleScore.fontSize = 50 - (50 - Mathf.RoundToInt(50*xRes));
		
		styleScore.normal.textColor = textCol;
		styleScore.alignment = TextAnchor.MiddleCenter;
		
		infoRect = new Rect(85 * xRes, 80 * yRes, 150 * xRes, 80 * yRes);
		
		styleInfo = new GUIStyle();
		styleInfo.font = fontSchrift;
		styleInfo.fontSize = 50;
		if(Screen.width < 1280)
			styleInfo.fontSize = 50 - (50 - Mathf.RoundToInt(50*xRes));
		
		styleInfo.normal.textColor = textCol;
		styleInfo.alignment = TextAnchor.MiddleCenter;
		
		// SettingRect is only the click area; txtSettingRect only positions the text below it.
		SettingRect = new Rect(1140 * xRes, 25 * yRes, 120 * xRes, 110 * yRes);
		txtSettingRect = new Rect(1200 * xRes, 145 * yRes, 0, 0);
		txtSettingStyle = new GUIStyle();
		txtSettingStyle.alignment = TextAnchor.MiddleCenter;
		txtSettingStyle.fontSize = 25;
		txtSettingStyle.font = fontSchrift;
		if(Screen.width < 1280)
		{
			txtSettingStyle.fontSize = 25 - (25 - Mathf.RoundToInt(25*xRes));
			if(txtSettingStyle.fontSize < 10)
				txtSettingStyle.fontSize = 10;
		}
		
		
		bewertenRect = new Rect(640 * xRes, 120 * yRes, 0, 0);
		bewertenStyle = new GUIStyle(txtSettingStyle);
		bewertenStyle.fontStyle = FontStyle.Bold;
		
		
		// Makes the rating object visible each time the menu starts.
		Bewertung.renderer.enabled = true;
		
	}
	
	void OnGUI()
	{
		//Start

		GUI.matrix = Matrix4x4.TRS(new Vector3(startRect.x, startRect.y), Quaternion.AngleAxis(startAxis, Vector3.forward), new Vector3(1,1,1));
			
		GUI.Label(startRect, "Start", styleStart);
		
		// Hovering one of the three labels turns it black and resets the other two to textCol, so
		// at most one of them is highlighted.
		if(startRect.Contains(Event.current.mousePosition))
		{
			styleStart.normal.textColor = Color.black;
			
			styleScore.normal.textColor = textCol;
			styleInfo.normal.textColor = textCol;
			
			if(Input.GetMouseButtonDown(0))
			{
				if(PlayerPrefs.GetInt("GameVibration") == 1)
				{
					try
					{
						Handheld.Vibrate();
					}
					catch{}
				}
				
				// Start leaves the menu scene entirely by loading a level, instead of switching
				// objects like the other entries.
				Application.LoadLevel("Loading1");
			}	
		}
		else
			styleStart.normal.textColor = textCol;
				
		// Score
		GUI.matrix = defaultMatrix;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(scoreRect.x, scoreRect.y), Quaternion.AngleAxis(scoreAxis, Vector3.forward), new Vector3(1,1,1));
		GUI.Label(scoreRect, "Highscore", styleScore);
		if(scoreRect.Contains(Event.current.mousePosition))
		{
			styleScore.normal.textColor = Color.black;
			
			styleStart.normal.textColor = textCol;
			styleInfo.normal.textColor = textCol;
				
			if(Input.GetMouseButtonDown(0))
			{
				if(PlayerPrefs.GetInt("GameVibration") == 1)
				{
					try
					{
						Handheld.Vibrate();
					}
					catch{}
				}
				
				HighscoreObj.SetActive(true);
				gameObject.SetActive(false);
			}	
		}
		else
			styleScore.normal.textColor = textCol;
				
		// Info
		GUI.matrix = defaultMatrix;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(infoRect.x, infoRect.y), Quaternion.AngleAxis(infoAxis, Vector3.forward), new Vector3(1,1,1));
		GUI.Label(infoRect, "Info", styleInfo);
	
		if(infoRect.Contains(Event.current.mousePosition))
		{
			styleInfo.normal.textColor = Color.black;
			
			styleStart.normal.textColor = textCol;
			styleScore.normal.textColor = textCol;
				
			if(Input.GetMouseButtonDown(0))
			{
				if(PlayerPrefs.GetInt("GameVibration") == 1)
				{
					try
					{
						Handheld.Vibrate();
					}
					catch{}
				}
				
				InfoObj.SetActive(true);
				gameObject.SetActive(false);
			}	
		}
		else
			styleInfo.normal.textColor = textCol;
		
		// Restored so the Settings and Bewerten labels are drawn without rotation.
		GUI.matrix = defaultMatrix;
				
		GUI.Label(txtSettingRect, "Settings", txtSettingStyle);
		
		// Unlike the tilted labels, Settings has no hover colour; only a press inside SettingRect
		// counts.
		if(SettingRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0))
		{
			if(PlayerPrefs.GetInt("GameVibration") == 1)
			{
				try
				{
					Handheld.Vibrate();
				}
				catch{}
			}
			
			SettingsObj.SetActive(true);
			gameObject.SetActive(false);
		}
		
		GUI.Label(bewertenRect, "Bewerten", bewertenStyle);
		
	}
	
	void Update()
	{
		RaycastHit hit;
		// The ray runs up to 1000 units from the camera through the pointer. The hit object's name
		// selects which page opens, and any other name does nothing.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 1000))
		{
			if(hit.collider.gameObject.name == "Schriftzug")
				Application.OpenURL("http://www.vertrieb.example");
			else if(hit.collider.gameObject.name == "BauTruck")
				Application.OpenURL("http://www.baufahrzeuge.example");
			else if(hit.collider.gameObject.name == "bewertung")
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.RecyclingCrusher");
		}
		
		// On the main menu, Escape quits the application instead of navigating.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	
	/// <summary>
	/// Runs db.SetUsername through db.execute and finishes when that coroutine finishes.
	/// </summary>
	IEnumerator wait()
	{
		yield return StartCoroutine(db.execute(db.SetUsername()));
	}
	
	IEnumerator waitScore()
	{
		// Passes the device's unique identifier, the stored PlayerName and the stored Highscore to
		// db.SetScore; if PlayerName is absent, GetString supplies an empty string.
		yield return StartCoroutine(db.execute(db.SetScore(SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("PlayerName"), PlayerPrefs.GetInt("Highscore"))));	
	}
}
