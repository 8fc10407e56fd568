/*
 * Draws a settings screen with Unity's immediate-mode GUI, laid out for 1280x800 and scaled by
 * xRes and yRes. Start loads the stored preferences into live fields and their temp copies, and
 * builds the rects and styles once. Sound and vibration are saved as soon as a toggle differs from
 * its temp copy, while switching e-mail off must first be confirmed in a window. Leaving through
 * the Zurück label or Escape reactivates MainMenue, saves the name and e-mail flag, uploads them
 * when online, then deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class GUISettings : MonoBehaviour {

	public GameObject MainMenue;
	/// <summary>
	/// toggleBack is the background of the name field, the toggle boxes and the confirmation text;
	/// btnOK and btnCancel are the images on the confirmation buttons.
	/// </summary>
	public Texture2D toggleBack, btnOK, btnCancel;
	
	private Database db;
	private string spielerName = string.Empty;
	/// <summary>
	/// Each temp field holds the value last applied, so OnGUI detects a click by comparing it with
	/// the live field; waitUntilPopup keeps tempGetEmail from catching up while the confirmation
	/// window is open.
	/// </summary>
	private bool soundOn, tempSoundOn, getEmail, tempGetEmail, vibration, tempVibration, waitUntilPopup;
	
	/// <summary>
	/// Ratio of the screen to the 1280x800 layout, read when the component is created; a 640x400
	/// screen gives 0.5 for both.
	/// </summary>
	private float xRes = Screen.width / 1280f;
	private float yRes = Screen.height / 800f;
	
	private Rect btnZurueckRect;
	private GUIStyle btnZurueckStyle;
	public Font btnZurueckFont;
	
	private Rect lblPlayerNameRect;
	private GUIStyle lblPlayerNameStyle;
	
	private Rect txtPlayerNameRect;
	private GUIStyle txtPlayerNameStyle;
	
	private Rect lblSoundRect;
	private GUIStyle lblSoundStyle;
	
	private Rect boxSoundRect;
	private GUIStyle boxSoundStyle;
	
	private Rect lblEmailRect;
	private GUIStyle lblEmailStyle;
	
	private Rect boxEmailRect;
	
	private Rect lblVibrationRect;
	private GUIStyle lblVibrationStyle;
	
	private Rect boxVibrationRect;
		
	private Rect windowRect, boxRect;
	private Rect btnJaRect, btnAbrRect;
	private GUIStyle txtStyle;
	
	// Use this for initialization
	void Start () {
		db = new Database();
		
		spielerName = PlayerPrefs.GetString("PlayerName");
		
		// GetInt returns 0 for a missing key, so anything other than a stored 1 reads as off.
		if (PlayerPrefs.GetInt("GameSounds") == 1) { soundOn = true; } else { soundOn = false; }
		if (PlayerPrefs.GetInt("ReceiveEmail") == 1) { getEmail = true; } else { getEmail = false; }
		if (PlayerPrefs.GetInt("GameVibration") == 1) { vibration = true; } else { vibration = false; }
		// Starting the temp copies equal to the live values keeps the first OnGUI pass from
		// rewriting the preferences.
		tempSoundOn = soundOn;
		tempGetEmail = getEmail;
		tempVibration = vibration;
		
		btnZurueckRect = new Rect(25 * xRes, 750 * yRes, 200 * xRes, 60 * yRes);
		
		btnZurueckStyle = new GUIStyle();
		btnZurueckStyle.normal.textColor = Color.grey;
		btnZurueckStyle.font = btnZurueckFont;
		btnZurueckStyle.fontSize = 30;
		
		// The expression below reduces to round(30 * xRes): a 1024-wide screen gives xRes 0.8 and
		// size 24, and screens 1280 or wider keep 30.
		if(Screen.width < 1280)
		{
			btnZurueckStyle.fontSize = 30 - (30 - Mathf.RoundToInt(30 * xRes));
		}
		
		lblPlayerNameRect = new Rect(360 * xRes, 190 * yRes, 0, 0);
		
		lblPlayerNameStyle = new GUIStyle();
		lblPlayerNameStyle.fontSize = 45;
		
		if(Screen.width < 1280)
		{
			lblPlayerNameStyle.fontSize = 45 - (45 - Mathf.RoundToInt(45 * xRes));
		}
		
		txtPlayerNameRect = new Rect(520 * xRes, 195 * yRes, 160 * xRes, 40 * yRes);
		
		txtPlayerNameStyle = new GUIStyle();
		txtPlayerNameStyle.normal.textColor = Color.white;
		txtPlayerNameStyle.normal.background = toggleBack;
		txtPlayerNameStyle.fontStyle = FontStyle.Bold;
		txtPlayerNameStyle.alignment = TextAnchor.MiddleLeft;
		txtPlayerNameStyle.contentOffset = new Vector2(5 * xRes, 0);
		txtPlayerNameStyle.fontSize = 19;

		if(Screen.width < 1280)
		{
			txtPlayerNameStyle.fontSize = 19 - (19 - Mathf.RoundToInt(19 * xRes));
			
			// Small screens get at least size 10; a 400-wide screen gives round(19 * 0.3125) = 6,
			// which is raised to 10.
			if(txtPlayerNameStyle.fontSize < 10)
			{
				txtPlayerNameStyle.fontSize = 10;
			}
		}
		
		lblSoundRect = new Rect(360 * xRes, 270 * yRes, 0, 0);
		
		lblSoundStyle = new GUIStyle(lblPlayerNameStyle);
		
		boxSoundRect = new Rect(520 * xRes, 275 * yRes, 40 * xRes, 40 * yRes);
		
		boxSoundStyle = new GUIStyle();
		boxSoundStyle.normal.textColor = Color.green;
		boxSoundStyle.alignment = TextAnchor.MiddleCenter;
		boxSoundStyle.fontStyle = FontStyle.Bold;
		boxSoundStyle.normal.background = toggleBack;
		boxSoundStyle.contentOffset = new Vector2(-1.1f * xRes, 0);
		boxSoundStyle.fontSize = 30;

		if(Screen.width < 1280)
		{
			boxSoundStyle.fontSize = 30 - (30 - Mathf.RoundToInt(30 * xRes));
			
			if(boxSoundStyle.fontSize < 10)
			{
				boxSoundStyle.fontSize = 10;
			}
		}
		
		lblVibrationRect = new Rect(360 * xRes, 350 * yRes, 0, 0);
		
		lblVibrationStyle = new GUIStyle(lblSoundStyle);
		
		boxVibrationRect = new Rect(570 * xRes, 355 * yRes, 40 * xRes, 40 * yRes);
		
		lblEmailRect = new Rect(360 * xRes, 430 * yRes, 0, 0);
		
		lblEmailStyle = new GUIStyle(lblPlayerNameStyle);
		
		boxEmailRect = new Rect(890 * xRes, 435 * yRes, 40 * xRes, 40 * yRes);

		// The window is placed from the screen centre, while boxRect and the button rects are
		// relative to the window's own top-left corner.
		windowRect = new Rect((Screen.width/2) - 225 * xRes, (Screen.height/2) - 75 * yRes, 500 * xRes, 200 * yRes);
		
		boxRect = new Rect(0 * xRes, 0 * yRes, 500 * xRes, 165 * yRes);
		
		btnJaRect = new Rect(3 * xRes, 160 * yRes, 90 * xRes, 40 * yRes);
		btnAbrRect = new Rect(406 * xRes, 160 * yRes, 90 * xRes, 40 * yRes);
		
		txtStyle = new GUIStyle();
		txtStyle.fontStyle = FontStyle.Bold;
		txtStyle.alignment = TextAnchor.MiddleCenter;
		txtStyle.normal.background = toggleBack;
		txtStyle.normal.textColor = Color.white;
		txtStyle.wordWrap = true;
		txtStyle.fontSize = 23;

		if(Screen.width < 1280)
		{
			txtStyle.fontSize = 23 - (23 - Mathf.RoundToInt(23 * xRes));
			
			if(txtStyle.fontSize < 10)
			{
				txtStyle.fontSize = 10;
				txtStyle.wordWrap = true;
			}
		}
	}
	
	void OnGUI()
	{
		// The back control is a plain label: hover is checked against the mouse position by hand,
		// and a press is read from Input instead of a GUI button.
		GUI.Label(btnZurueckRect, "Zurück", btnZurueckStyle);
		
		if(btnZurueckRect.Contains(Event.current.mousePosition))
		{
			btnZurueckStyle.normal.textColor = Color.black;
			
			if(Input.GetMouseButtonDown(0))
			{
				//Vibration Start
				if(PlayerPrefs.GetInt("GameVibration") == 1)
				{
					try
					{
						Handheld.Vibrate();
					}
					catch
					{
						
					}
				}
				//ENDE Vibration
				
				MainMenue.SetActive(true);
				
				//Playername speichern update auf db
				if(spielerName.Length >= 3 && spielerName != PlayerPrefs.GetString("PlayerName"))
				{
					// Names shorter than three characters, or equal to the stored one, are neither
					// saved nor uploaded.
					PlayerPrefs.SetString("PlayerName", spielerName);
					PlayerPrefs.Save();
					
					if(Application.internetReachability != NetworkReachability.NotReachable)
					{	
						MainMenue.GetComponent<GUIMainMenue>().StartCoroutine(waitSetPlayerName());
					}
				}
				//ENDE udpate Playername
				
				//Email Flag speichern
				if(!getEmail)
				{
					// The flag is stored and sent on every exit, changed or not; leaving while the
					// confirmation is open stores 0, because getEmail is already false.
					PlayerPrefs.SetInt("ReceiveEmail", 0);
				}
				else
				{
					PlayerPrefs.SetInt("ReceiveEmail", 1);
				}
				
				PlayerPrefs.Save();
				
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{
					StartCoroutine(emailFlag());	
				}
				//ENDE Email Flag speichern
				
				// Deactivating this object also stops its coroutines; the e-mail flag request is
				// already sent, and the name upload runs on the main menu.
				gameObject.SetActive(false);
			}
		}
		else
		{
			btnZurueckStyle.normal.textColor = Color.grey;	
		}
		
		GUI.Label(lblPlayerNameRect, "Spieler: ", lblPlayerNameStyle);
		
		// TextField returns the edited string on each pass, and nothing here limits its length.
		spielerName = GUI.TextField(txtPlayerNameRect, spielerName, txtPlayerNameStyle);
		
		GUI.Label(lblSoundRect, "Sound: ", lblSoundStyle);
		
		if(soundOn)
		{
			// The toggle shows X only when it is on; boxSoundStyle is shared by all three toggles.
			soundOn = GUI.Toggle(boxSoundRect, soundOn, "X", boxSoundStyle);
		}
		else
		{
			soundOn = GUI.Toggle(boxSoundRect, soundOn, string.Empty, boxSoundStyle);	
		}
		
		//Update Box Sound
		if(tempSoundOn != soundOn)
		{
			// Syncing the temp copy first means the preference is written once per change, not on
			// every pass.
			tempSoundOn = soundOn;
			
			if(soundOn)
			{
				PlayerPrefs.SetInt("GameSounds", 1);
			}
			else
			{
				PlayerPrefs.SetInt("GameSounds", 0);
			}
			
			PlayerPrefs.Save();
		}
		
		GUI.Label(lblVibrationRect, "Vibration: ", lblVibrationStyle);
		
		if(vibration)
		{
			vibration = GUI.Toggle(boxVibrationRect, vibration, "X", boxSoundStyle);
		}
		else
		{
			vibration = GUI.Toggle(boxVibrationRect, vibration, string.Empty, boxSoundStyle);
		}
		
		if(tempVibration != vibration)
		{
			tempVibration = vibration;
			
			if(vibration)
			{
				PlayerPrefs.SetInt("GameVibration", 1);
			}
			else
			{
				PlayerPrefs.SetInt("GameVibration", 0);
			}
			
			PlayerPrefs.Save();
		}
		
		GUI.Label(lblEmailRect, "Erhalte Aktionen per Mail: ", lblEmailStyle);
		
		if(getEmail)
		{
			getEmail = GUI.Toggle(boxEmailRect, getEmail, "X", boxSoundStyle);
		}
		else
		{
			getEmail = GUI.Toggle(boxEmailRect, getEmail, string.Empty, boxSoundStyle);
		}
		
		// Only switching e-mail off asks for confirmation; switching it on is taken at once by the
		// sync below. The window is redrawn on each pass until one of its buttons makes the temp
		// copy equal.
		if(tempGetEmail != getEmail && !getEmail)
		{
			waitUntilPopup = true;
			windowRect = GUI.Window(0, windowRect, WindowFunction, "Keine Email-Benachrichtigung bei Aktionen?", txtStyle);
		}
		
		// While waitUntilPopup is set, tempGetEmail keeps its old value, so the condition above
		// stays true and the window stays open.
		if(!waitUntilPopup)
		{
			tempGetEmail = getEmail;
		}
	}
	
	/// <summary>
	/// OK accepts the off state by syncing the temp copy, and Cancel turns e-mail back on; both
	/// clear waitUntilPopup, which closes the window.
	/// </summary>
	void WindowFunction(int windowID)
	{
		GUI.Box(boxRect, "Wollen Sie wirklich nicht mehr über Aktionen von\nwww.firma.example benachrichtigt werden?", txtStyle);
		
		if(GUI.Button(btnJaRect, btnOK))
		{
			tempGetEmail = getEmail;
			waitUntilPopup = false;
		}
		
		if(GUI.Button(btnAbrRect, btnCancel))
		{
			getEmail = true;
			tempGetEmail = getEmail;
			waitUntilPopup = false;
		}
	}
	
	/// <summary>
	/// Escape runs the same exit steps as the Zurück label, but without the vibration.
	/// </summary>
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MainMenue.SetActive(true);
			
			//Playername speichern update auf db
			if(spielerName.Length >= 3 && spielerName != PlayerPrefs.GetString("PlayerName"))
			{
				PlayerPrefs.SetString("PlayerName", spielerName);
				PlayerPrefs.Save();
				
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{	
					MainMenue.GetComponent<GUIMainMenue>().StartCoroutine(waitSetPlayerName());
				}
			}
			//ENDE udpate Playername
			
			//Email Flag speichern
			if(!getEmail)
			{
				PlayerPrefs.SetInt("ReceiveEmail", 0);
			}
			else
			{
				PlayerPrefs.SetInt("ReceiveEmail", 1);
			}
			
			PlayerPrefs.Save();
			
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				StartCoroutine(emailFlag());	
			}
			//ENDE Email Flag speichern
			
			gameObject.SetActive(false);
		}
	}
	
	IEnumerator waitSetPlayerName()
	{		
		// Runs on the main menu, which stays active when this screen closes; the highscore owner
		// is updated only after the user name upload has finished.
		GUIMainMenue menu = MainMenue.GetComponent<GUIMainMenue>();
		yield return menu.StartCoroutine(db.execute(db.SetUsername()));
		yield return menu.StartCoroutine(db.execute(db.SetUserOfHighscore()));
	}
	
	IEnumerator emailFlag()
	{
		yield return StartCoroutine(db.execute(db.SetEmailFlag()));
	}
}
