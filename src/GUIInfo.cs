/*
 * Shows a static information page: a heading, a subheading, a block of contact text and a credits
 * line, each centred on a fixed point scaled from 1280x800. Leaving works as on the other menu
 * screens: the back label (with optional vibration) or Escape reactivates MainMenuObj and
 * deactivates this object. An external page opens either from an invisible button at the top left
 * or when a mouse press casts a ray from the main camera that hits a scene object named
 * "BauTruck".
 */
using System;
using UnityEngine;

public class GUIInfo : MonoBehaviour 
{
	public GameObject 	MainMenuObj;
	
	/// <summary>
	/// Found by the MainCamera tag in Start; Update's raycast depends on it.
	/// </summary>
	private Camera	mainCamera;
	private Rect 	btnZurueckRect;
	private GUIStyle	btnZurueckStyle;
	public Font			btnZurueckFont;
	
	private Rect		lblTextRect;
	private GUIStyle	lblTextStyle;
	
	private float		xRes = Screen.width / 1280f;
	private float		yRes = Screen.height / 800f;
	
	private Rect		lblUeberschriftRect;
	private GUIStyle	lblUeberschriftStyle;
	
	private Rect		lblSubUeberschriftRect;
	private GUIStyle	lblSubUeberschriftStyle;
	
	private Rect		lblAppTextRect;
	private GUIStyle	lblAppTextStyle;
	
	private Rect		lblBauTruckRect;
	private GUIStyle	lblBauTruckStyle;
	
	private string		uberschrift = "Sieb- und Brecheranlagen";
	private string		subUberschrift = "Vertriebsbüro Jonas K. Beispiel";
	
	private string		text = "Seit mehr als 15 Jahren Ihr Spezialist für Siebmaschinen,\n" +
		"Brecheranlagen und Abscheider.\n\n" +
		"Wir haben die passenden Lösungen für Bauunternehmer,\n" +
		"Ga-La-Bauer, Recycler, Hoch- Tief- und Kabelbau,\n" +
		"Containerdienste, Kompostierer usw. Sprechen Sie uns an,\n" +
		"wir helfen Ihnen gerne....\n\n" +
		"Vetriebsbüro Jonas K. Beispiel\n\n" +
		"Jonas K. Beispiel, Musterweg 1, D-00000 Musterstadt\n\n" +
		"Tel: +49 - (0)000 - 00 00\n\n" +
		"Fax: +49 - (0)000 - 00 00 00\n\n" +
		"Mobil: +49 - (0)000 - 00 00 00 0\n\n" +
		"E-Mail: info@vertrieb.example";
	
	private string appText = "Designed von Anna Beispiel\n" +
		"Programmiert von Paul Muster";
		
	/// <summary>
	/// Left empty, so the button drawn with it shows no text.
	/// </summary>
	private string bauTruckText = string.Empty;
		
	void Start ()
	{
		mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		
		btnZurueckRect = new Rect(25 * xRes, 750 * yRes, 180 * xRes, 60 * yRes);
		btnZurueckStyle = new GUIStyle();
		btnZurueckStyle.normal.textColor = Color.grey;
		btnZurueckStyle.font = btnZurueckFont;
		btnZurueckStyle.fontSize = 30;
		if(Screen.width < 1280)
			btnZurueckStyle.fontSize = 30 - (30 - Mathf.RoundToInt(30*xRes));
		
		// Width and height are zero; the UpperCenter alignment centres each line on x =
		// Screen.width / 2.
		lblUeberschriftRect = new Rect(Screen.width / 2, 30 * yRes, 0, 0);
		lblUeberschriftStyle = new GUIStyle();
		lblUeberschriftStyle.fontSize = 40;
		lblUeberschriftStyle.alignment = TextAnchor.UpperCenter;
		lblUeberschriftStyle.fontStyle = FontStyle.Bold;
		lblUeberschriftStyle.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		if(Screen.width < 1280)
			lblUeberschriftStyle.fontSize = 40 - (40 - Mathf.RoundToInt(40*xRes));
		
		
		lblSubUeberschriftRect = new Rect(Screen.width / 2, 90 * yRes, 0, 0);
		// Copies the heading style, inheriting its bold, centred and coloured settings; only the
		// size changes.
		lblSubUeberschriftStyle = new GUIStyle(lblUeberschriftStyle);
		lblSubUeberschriftStyle.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		lblSubUeberschriftStyle.fontSize = 30;
		if(Screen.width < 1280)
		{
			lblSubUeberschriftStyle.fontSize = 30 - (30 - Mathf.RoundToInt(30*xRes));
			// Lower bound of 10; at 320 wide, xRes is 0.25 and 30 * 0.25 = 7.5, which rounds to 8
			// and is then raised to 10.
			if(lblSubUeberschriftStyle.fontSize < 10)
				lblSubUeberschriftStyle.fontSize = 10;
		}
		
		lblTextRect = new Rect(Screen.width / 2, 150 * yRes, 0, 0);
		// Derived from the subheading style, so the text stays centred but is set back to normal
		// weight.
		lblTextStyle = new GUIStyle(lblSubUeberschriftStyle);
		lblTextStyle.fontStyle = FontStyle.Normal;
		lblTextStyle.normal.textColor = new Color(1.0f, 0.78f, 0.51f);
		lblTextStyle.fontSize = 20;
		if(Screen.width < 1280)
		{
			lblTextStyle.fontSize = 20 - (20 - Mathf.RoundToInt(20*xRes));
			if(lblTextStyle.fontSize < 10)
				lblTextStyle.fontSize = 10;
		}
		
		lblAppTextRect = new Rect(1000 * xRes, 735 * yRes, 0, 0);
		// Same size and colour as the contact text, but bold.
		lblAppTextStyle = new GUIStyle(lblTextStyle);
		lblAppTextStyle.fontStyle = FontStyle.Bold;
		
		lblBauTruckRect = new Rect(5 * xRes, 50 * yRes, 180 * xRes, 100 * yRes);
		// Built from styles with no background image, so with empty text the button is an
		// invisible clickable area of 180 by 100 scaled units.
		lblBauTruckStyle = new GUIStyle(lblTextStyle);
		lblBauTruckStyle.wordWrap = true;
		lblBauTruckStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void OnGUI()
	{
		// Zurueck
		GUI.Label(btnZurueckRect, "Zurück", btnZurueckStyle);
		
		GUI.Label(lblUeberschriftRect, uberschrift, lblUeberschriftStyle);
		GUI.Label(lblSubUeberschriftRect, subUberschrift, lblSubUeberschriftStyle);
		GUI.Label(lblTextRect, text, lblTextStyle);
	
		GUI.Label(lblAppTextRect, appText, lblAppTextStyle);
		
		// Bau-Truck
		if(GUI.Button(lblBauTruckRect, bauTruckText, lblBauTruckStyle))
			Application.OpenURL("http://www.baufahrzeuge.example");
		
		
		// Hovering turns the back label black; a press while hovering leaves, vibrating first if
		// GameVibration is 1 and ignoring any error from the vibration call.
		if(btnZurueckRect.Contains(Event.current.mousePosition))
		{
			btnZurueckStyle.normal.textColor = Color.black;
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
				
				MainMenuObj.SetActive(true);
				gameObject.SetActive(false);
			}
		}
		else
			btnZurueckStyle.normal.textColor = Color.grey;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MainMenuObj.SetActive(true);
			gameObject.SetActive(false);
		}
		
		RaycastHit hit;
		// The ray runs up to 1000 units from the camera through the pointer, and only a hit on an
		// object named exactly "BauTruck" opens the page.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 1000))
		{
			if(hit.collider.gameObject.name == "BauTruck")
				Application.OpenURL("http://www.baufahrzeuge.example");
		}
	}
}
