using UnityEngine;
using System.Collections;

public class GUIAktion : MonoBehaviour {
	
	// Verweist auf das Hauptmenu, wird beim Klick auf Weiter benutzt, um wieder im Hauptmenu anzukommen
	public GameObject hauptmenu;
	public Texture2D toggleBack, subscripte;
	
	// lädt die Aktionen aus der Datenbank
	private Database db;
	
	// Rects und Styles für die Aktionen, die angezeigt werden sollen
	private Rect aktNameRect;
	private GUIStyle aktNameStyle;
	private Rect aktStartDatumRect;
	private GUIStyle aktStartDatumStyle;
	private Rect aktBeschrRect;
	private GUIStyle aktBeschrStyle;
	private Rect aktSkipRect;
	private GUIStyle aktSkipStyle;
	// Rect für das Ausgeben eines Fehlers, falls in das falsche Format in die Email-Adresse eingegeben wird
	private Rect aktErrRect;
	private GUIStyle aktErrStyle;
	// Gibt den Hinweis wieder, solange die Aktion geladen wird
	private Rect aktLoadRect;
	private GUIStyle aktLoadStyle;
	
	// Email-Textfeld und Text, der anzeigt, wenn nichts eingegeben wurde
	private Rect aktEmailRect;
	private GUIStyle aktEmailStyle;
	private Rect aktSubRect;
	private string email = "Email";
	
	// auslesen der aktuellen Auflösung
	private float xRes = Screen.width/1280f;
	private float yRes = Screen.height/800f;
	
	// Error Text, falls falsches Email-Format vorliegt
	private string errText = string.Empty;
	//Aktionstext, bis die Aktion aus der Datenbank geladen wurde
	private string aktLaden = "Lade Aktion...";

	private void Awake()
	{
		// laden der Datenbank
		db = new Database();
		// Wenn keine Internetverbindung vorhanden ist, wird das Aktionsscript nicht durchlaufen, sondern sofort ins Hauptmenu gesprungen
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Deactivating in Awake also keeps Start and OnGUI from running, so no action request
			// is made offline.
			hauptmenu.SetActive(true);
			gameObject.SetActive(false);
		}
		// ansonsten wird der Benutzer neu angelegt
		else 
			StartCoroutine(createUser());
	}
	
	/// <summary>
	/// All database coroutines run on this component and stop when this object is deactivated.
	/// Their requests are already sent by then.
	/// </summary>
	private IEnumerator createUser()
	{
		// Aufruf des wwws, damit der Benutzer in der Datenbank angelegt wird
		yield return StartCoroutine(db.execute(db.CreateUser()));
	}
	
	private void Start ()
	{
		// Name der Aktion wird gesetzt.
		// Auslesen der aktuellen Auflösung und anpassen der Dimensionen
		aktNameRect = new Rect((Screen.width/2 - 160*xRes), 50*yRes, 320*xRes, 70*yRes);
		aktNameStyle = new GUIStyle();
		aktNameStyle.normal.textColor = Color.black;
		aktNameStyle.fontSize = 60;
		aktNameStyle.alignment = TextAnchor.UpperCenter;
		// The formula reduces to round(60 × xRes), which is 30 at 640 pixels wide. Wider screens
		// keep 60, and this font has no floor of 10 like the others.
		if(Screen.width < 1280)
			aktNameStyle.fontSize = 60 - (60-Mathf.RoundToInt(60*xRes));
		
		// Startdatum wird für die Aktion gesetzt
		aktStartDatumRect = new Rect((Screen.width/2 - 107.5f*xRes), 150*yRes, 215*xRes, 60*yRes);
		aktStartDatumStyle = new GUIStyle(aktNameStyle);
		aktStartDatumStyle.fontSize = 25;
		if(Screen.width < 1280){
			aktStartDatumStyle.fontSize = 25 - (25-Mathf.RoundToInt(25*xRes));
		// Fonts that would be smaller are clamped to 10.
		if(aktStartDatumStyle.fontSize < 10)
		aktStartDatumStyle.fontSize = 10;}
		
		// Aktionsbeschreibung wird gesetzt
		aktBeschrRect = new Rect(315*xRes, 250*yRes, 650*xRes, 0*yRes);
		aktBeschrStyle = new GUIStyle(aktStartDatumStyle);
		aktBeschrStyle.wordWrap = true;
		aktBeschrStyle.fontSize = 20;
		if(Screen.width < 1280){
			aktBeschrStyle.fontSize = 20 - (20-Mathf.RoundToInt(20*xRes));
		if(aktBeschrStyle.fontSize < 10)
		aktBeschrStyle.fontSize = 10;}
		
		// Überspringen der Aktion
		aktSkipRect = new Rect(35*xRes, 740*yRes, 260*xRes, 70*yRes);
		aktSkipStyle = new GUIStyle(aktStartDatumStyle);
		aktSkipStyle.normal.textColor = Color.white;
		aktSkipStyle.fontStyle = FontStyle.Bold;
		
		// Rect und Style des Inputfeldes für die Email-adresse
		aktEmailRect = new Rect((Screen.width/2) - 135*xRes, 600*yRes, 270*xRes, 35*xRes);
		aktEmailStyle = new GUIStyle();
		aktEmailStyle.normal.textColor = Color.white;
		aktEmailStyle.normal.background = toggleBack;
		aktEmailStyle.fontStyle = FontStyle.Bold;
		aktEmailStyle.alignment = TextAnchor.MiddleLeft;
		aktEmailStyle.contentOffset = new Vector2(5*xRes, 0);
		aktEmailStyle.fontSize = 30;
		if(Screen.width < 1280){
			aktEmailStyle.fontSize = 30 - (30-Mathf.RoundToInt(30*xRes));
		if(aktEmailStyle.fontSize < 10) 
		aktEmailStyle.fontSize = 10;}
		
		// Rect und Style des Knopfes zum Speichern der Email
		aktSubRect = new Rect((Screen.width/2) - 90*xRes, 650*yRes, 180*xRes, 50*yRes);
		
		// Rect und Style die Angezeigt wird, falls ein falsches Email-Format vorliegt
		aktErrRect = new Rect(528*xRes, 710*yRes, 0, 0);
		aktErrStyle = new GUIStyle();
		aktErrStyle.normal.textColor = Color.red;
		
		// Hinweis, dass die Aktion geladen wird
		aktLoadRect = new Rect(Screen.width/2 - 50*xRes, Screen.height/2-10*yRes, 100*xRes, 20*yRes);
		aktLoadStyle = new GUIStyle();
		aktLoadStyle.alignment = TextAnchor.UpperCenter;
		aktLoadStyle.fontSize = 15;
		if(Screen.width < 1280){
			aktLoadStyle.fontSize = 15 - (15-Mathf.RoundToInt(15*xRes));
		if(aktLoadStyle.fontSize < 10)
		aktLoadStyle.fontSize = 10;}
		
		// Wartet auf die Daten aus der Datenbank...
		StartCoroutine(wait());
	}
	
	private void OnGUI()
	{
		// Nur Durchführen, wenn AktionShown auf 0 gesetzt ist.
		if(PlayerPrefs.HasKey("AktionShown") && PlayerPrefs.GetInt("AktionShown") == 0)
		{
			// Wenn die Aktion geladen ist, wird sie angezeigt.
			// Wenn noch keine Ergebnisse vorliegen, wird der Hinweis 'Lade Aktion' angezeigt.
			if(db.AktionName() != string.Empty)
			{
				GUI.Label(aktNameRect, db.AktionName(), aktNameStyle);
				GUI.Label(aktStartDatumRect, "Start: "+db.AktionStartDatum()+"\nEnde: "+db.AktionEndDatum(), aktStartDatumStyle);
				GUI.Label(aktBeschrRect, db.AktionBeschreibung(), aktBeschrStyle);
			}
			else GUI.Label(aktLoadRect, aktLaden, aktLoadStyle);
			
			// Anzeigen des SkipButtons
			GUI.Label(aktSkipRect, "Überspringen", aktSkipStyle);
			
			// Anzeigen des EmailButtons
			if(PlayerPrefs.GetString("PlayerEmail") == string.Empty)
			{
				email = GUI.TextField(aktEmailRect, email, aktEmailStyle);
				// Wenn der Cusrsor auf dem Input Field ist und die Maustaste gedrückt wird, wird das Input Field geleert oder 
				// ein eventueller Error noch nicht angezeigt (errText = string.Empty)
				if(aktEmailRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0)){
					if(email == "Email") email = string.Empty;
					errText = string.Empty;
				}
				if(GUI.Button(aktSubRect, subscripte)){
					// The check only requires an "@" and a "." anywhere, so "a@b." passes.
					if(email.Contains("@") && email.Contains(".")){
						errText = string.Empty;
						// The address is stored before the server replies, so the field is no
						// longer shown even if sending fails.
						PlayerPrefs.SetString("PlayerEmail", email);
						PlayerPrefs.Save();
						// This must be set before waitEmail, because SetEmail reads ReceiveEmail
						// when building its form.
						PlayerPrefs.SetInt("ReceiveEmail", 1);
						PlayerPrefs.Save();
						StartCoroutine(waitEmail());
					}
					// Error wird auf dem Display ausgegeben
					else errText = "Keine gültige Email Adresse!";
				}
				// Error Text (Nicht gültige Email-Adresse)
				GUI.Label(aktErrRect, errText, aktErrStyle);
			}
			
			// Vlick auf 'Überspringen', man landet im Hauptmenu
			if(aktSkipRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0)){
				if(PlayerPrefs.GetInt("GameVibration") == 1){
					// Any exception from vibrating is ignored.
					try{
					Handheld.Vibrate();}catch{}
				}
				hauptmenu.SetActive(true);
				gameObject.SetActive(false);
			}
		}
		else{
			hauptmenu.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	private void Update ()
	{
		// Falls der zurück-Button gedrückt wird, wird das Spiel geschlossen
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
	
	private IEnumerator wait()
	{
		// Auflruf der Datenbank-Activitäten
		yield return StartCoroutine(db.execute(db.GetAktion()));
		// Wenn keine Daten vorliegen, wird eine Info an den Nutzer weitergegeben
		if(db.AktionName() == string.Empty)
		{
			aktLaden = "Zur Zeit liegt keine Aktion vor!\nWeiter mit 'Überspringen'.";
		}
		else hauptmenu.SetActive(false);
	}
	
	// Wartet, bis die Email gesetzt wurde
	private IEnumerator waitEmail()
	{
		// Aufruf einer Datenbankfunktion
		yield return StartCoroutine(db.execute(db.SetEmail()));
		// Aufruf einer Datenbankfunktion
		StartCoroutine(getEmailFlag());
		// The SetEmailFlag request is already sent at this point. Deactivating only stops its
		// reply from being read, and flag -2 ignores the reply anyway.
		hauptmenu.SetActive(true);
		gameObject.SetActive(false);
	}
	
	private IEnumerator getEmailFlag()
	{
		// Aufruf einer weiteren Datenbankfunktion
		yield return StartCoroutine(db.execute(db.SetEmailFlag()));
	}
}
