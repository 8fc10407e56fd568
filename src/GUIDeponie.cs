using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SocialPlatforms;

public class GUIDeponie : MonoBehaviour {
	public Font SchriftFont, HauptmenuFont;
	
	// Rect und Stile der Labels auf der Deponie Map
	private Rect minusRect;
	private GUIStyle minusStyle;
	
	private Rect plusRect;
	private GUIStyle plusStyle;
	
	private Rect gesamtRect;
	private GUIStyle gesamtStyle;
	
	// Rect und Stil des Hauptmenu-Buttons auf der Deponiemap
	private Rect hauptmenuRect;
	private GUIStyle hauptmenuStyle;
	
	// Instanz des Punktemanagers, um die Scores aus dem GUIPunkte-Script auszulesen
	private GUIPunkte punkteScript;
	
	// Resultat für den Score
	private int result;
	
	// Instanz der Datenbank, um den score an die Datenbank zu übergeben
	private Database db;
	
	// Auslesen der aktuellen Auflösung
	private float xRes = Screen.width/1280f;
	private float yRes = Screen.height/800f;

	private void Start ()
	{
		// Wenn der ScoreManager vorhanden ist, wird der GUIPunkte-Component ausgelesen
		if(GameObject.FindGameObjectWithTag("ScoreManager"))
			punkteScript = GameObject.FindGameObjectWithTag("ScoreManager").GetComponent<GUIPunkte>();
		
		// Laden der Datenbank
		db = new Database();
		
		// Anpassen der Größe der Labels, Zeichensätze etc. ausgehend von der Auflösung 1280 x 800
		// Labels für die +/- Punkte und für die gesamt Punktezahl
		minusRect = new Rect(1000*xRes,210*yRes,200*xRes,60*yRes);
		minusStyle = new GUIStyle();
		minusStyle.normal.textColor = Color.red;
		minusStyle.fontSize = 70;
		if(Screen.width < 1280)
			minusStyle.fontSize = 70 - (70-Mathf.RoundToInt(70*xRes));
		minusStyle.font = SchriftFont;
		
		plusRect = new Rect(980*xRes,350*yRes,200*xRes,60*yRes);
		plusStyle = new GUIStyle(minusStyle);
		plusStyle.normal.textColor = new Color(0f,0.79f,0.11f);
		
		gesamtRect = new Rect(980*xRes,530*yRes,200*xRes,60*yRes);
		gesamtStyle = new GUIStyle(plusStyle);
		
		// Label für das Hauptmenu
		hauptmenuRect = new Rect(850*xRes,670*yRes,235*xRes,45*yRes);
		hauptmenuStyle = new GUIStyle();
		hauptmenuStyle.normal.textColor = Color.grey;
		hauptmenuStyle.fontStyle = FontStyle.Bold;
		hauptmenuStyle.font = HauptmenuFont;
		hauptmenuStyle.fontSize = 45;
		if(Screen.width < 1280)
			hauptmenuStyle.fontSize = 45 - (45-Mathf.RoundToInt(45*xRes));
	}
	
	private void OnGUI()
	{
		if(punkteScript!=null){
				// Anzeige der Minus-, Plus- und Gesamtpunkte
				GUI.Label(minusRect, "-"+punkteScript.getNegativPunkte(), minusStyle);
				GUI.Label(plusRect, "+"+punkteScript.getPunkte(), plusStyle);
				// With 12 plus and 5 minus this shows "+7". With 3 plus and 8 minus it shows "-5".
				result = punkteScript.getPunkte() - punkteScript.getNegativPunkte();
				if(result >= 0)
					GUI.Label(gesamtRect, "+"+result, gesamtStyle);
				else
				{
					gesamtStyle.normal.textColor = Color.red;
					GUI.Label(gesamtRect, "-"+Mathf.Abs(result), gesamtStyle);
				}
		}		
		// Aendert die Farbe des Hauptmenubuttons auf schwarz, wenn auf diesem die Maus draufliegt
		GUI.Label(hauptmenuRect, "Hauptmenü", hauptmenuStyle);
		if(hauptmenuRect.Contains(Event.current.mousePosition)){
			hauptmenuStyle.normal.textColor = Color.black;
			if(Input.GetMouseButtonDown(0)){
				if(PlayerPrefs.GetInt("GameVibration") == 1){
					try{
					Handheld.Vibrate();
					}catch{}
				}
				// A score is stored only when it is above 0 and, if a highscore exists, above that
				// highscore. The server is updated only when a network is reachable.
				if(PlayerPrefs.HasKey("Highscore")){
					if(result > 0)
						// Wenn der letzte Wert des Highscore-Keys schlechter  ist, so 
						// wird dieser überschrieben (führt dazu, dass der Score erhöht wird)...
					if(PlayerPrefs.GetInt("Highscore") < result){
						PlayerPrefs.SetInt("Highscore", result);
						PlayerPrefs.Save();
						// ...daraufhin wird die Datenbankfunktion SetScore aufgerufen, um den Score auch auf dem Server zu speichern
						if(Application.internetReachability != NetworkReachability.NotReachable)
							StartCoroutine(wait());
						
					}
				}else{
				// Setzen des Scores in Unity und auf der Datenbank
				if(result>0){
					PlayerPrefs.SetInt("Highscore", result);
					PlayerPrefs.Save();
					if(Application.internetReachability != NetworkReachability.NotReachable)
						StartCoroutine(wait());
					
				}
				}
				// Keeps GUIAktion from showing the action screen again.
				PlayerPrefs.SetInt("AktionShown", 1);
				PlayerPrefs.Save();
				Application.LoadLevel("MainMenue");
			}
		}
		else hauptmenuStyle.normal.textColor = Color.grey;
	}
	
	private void Update ()
	{
		// Kann der Spiler mit Escape verlassen
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
		
		// Je nachdem, welches Objekt angeklickt wird, wird die entsprechende Homepage geöffnet
		RaycastHit hit;
		// Physics.Raycast only hits 3D colliders within 1000 units of the camera on this object.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 1000))
		{
			if (hit.collider.gameObject.name == "Schriftzug")
			{
				Application.OpenURL("http://www.crusher-company.example");
			}
			else if (hit.collider.gameObject.name == "EllaRa")
			{
				Application.OpenURL("http://www.vehicle-partner.example");
			}
		}
	}
	
	
	//Datenbankaufruf, um den Highscore zu speichern
	private IEnumerator wait()
	{
		// result is read when the coroutine starts, which is in the frame of the click.
		yield return StartCoroutine(db.execute(db.SetScore(SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("PlayerName"), result)));
	}
}
