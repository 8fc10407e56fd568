/*
 * Shows an online highscore table with a Month mode and an Overall mode, a refresh button and a
 * back control. The wait coroutine fetches scores through Database into the names and scores
 * lists. OnGUI draws those lists through GetNames inside a scroll view, and shows "Refreshing..."
 * while a list is null or empty. Switching modes or pressing refresh clears both lists and starts
 * wait again. Leaving by the back label or by Escape reactivates MainMenue and deactivates this
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GUIHighscore : MonoBehaviour
{
	public GameObject 	MainMenue;
	public Texture2D	refreshTex;
	
	/// <summary>
	/// Parallel lists: entry i of names and entry i of scores form one row, and null marks a fetch
	/// in progress.
	/// </summary>
	private List<string>	names;
	private List<string>	scores;
	private Database		db;
	
	/// <summary>
	/// Starts false (Month) while tempOverall starts true, so the first OnGUI sees them differ and
	/// loads the monthly scores without any click.
	/// </summary>
	private bool	overall;
	private bool	tempOverall=true;
	
	/// <summary>
	/// Row count the scroll content was last sized for; it starts at 0, so the first non-empty list
	/// always resizes the content.
	/// </summary>
	private int		lastUserCount;
	
	/// <summary>
	/// Scale factors from the 1280x800 layout the coordinates below are written for; a 640x400
	/// screen gives 0.5 for both.
	/// </summary>
	private float	xRes = Screen.width / 1280f;
	private float	yRes = Screen.height / 800f;
	private float	scrollViewRectHeight;
	
	private Rect 		btnZurueckRect;
	private GUIStyle	btnZurueckStyle;
	public Font			btnZurueckFont;
	
	
	private Rect		lblNameRect;
	private GUIStyle	lblNameStyle;
	public Font			lblNameFont;
	
	private Rect		lblPunkteRect;
	private GUIStyle	lblPunkteStyle;
	
	private Rect		btnRefreshRect;
	
	private Rect		lblMonatRect;
	private GUIStyle	lblMonatStyle;
	public Font			lblMonatFont;
	
	private Rect		lblJahrRect;
	private GUIStyle	lblJahrStyle;
	
	private Rect		lblRefreshRect;
	private GUIStyle	lblRefreshStyle;
	
	private Vector2 	scrollbarPosition;
	private Rect 		scrollbarPositionRect;
	private Rect 		scrollbarViewRect;
	
	void Start()
	{
		names = new List<string>();
		scores = new List<string>();
		db = new Database();
		
		btnZurueckRect = new Rect(25 * xRes, 750 * yRes, 200 * xRes, 60 * yRes);
		btnZurueckStyle = new GUIStyle();
		btnZurueckStyle.normal.textColor = Color.grey;
		btnZurueckStyle.font = btnZurueckFont;
		btnZurueckStyle.fontSize = 30;
		// Below 1280 wide this reduces to RoundToInt(30 * xRes); for example, 800 wide gives xRes
		// 0.625, then 18.75, so size 19. Wider screens keep 30.
		if(Screen.width < 1280)
			btnZurueckStyle.fontSize = 30 - (30 - Mathf.RoundToInt(30*xRes));
		
		
		lblNameRect = new Rect(340 * xRes, 180 * yRes, 160 * xRes, 30 * yRes);
		lblNameStyle = new GUIStyle();
		lblNameStyle.font = lblNameFont;
		lblNameStyle.fontSize = 20;
		if(Screen.width < 1280)
			lblNameStyle.fontSize = 20 - (20 - Mathf.RoundToInt(20*xRes));
		
		lblPunkteRect = new Rect(855 * xRes, 180 * yRes, 85 * xRes, 30 * yRes);
		lblPunkteStyle = new GUIStyle(lblNameStyle);
		lblPunkteStyle.fontSize = 20;
		if(Screen.width < 1280)
			lblPunkteStyle.fontSize = 20 - (20 - Mathf.RoundToInt(20*xRes));
		
		// Subtracting half of the 45 * xRes width centres the button horizontally.
		btnRefreshRect = new Rect(Screen.width/2 - 22.5f * xRes, 120 * yRes, 45 * xRes, 45 * yRes);
		
		lblMonatRect = new Rect(350 * xRes, 120 * yRes, 160 * xRes, 45 * yRes);
		lblMonatStyle = new GUIStyle();
		lblMonatStyle.font = lblMonatFont;
		lblMonatStyle.fontSize = 55;
		if(Screen.width < 1280)
			lblMonatStyle.fontSize = 55 - (55 - Mathf.RoundToInt(55*xRes));
		
		lblJahrRect = new Rect(770 * xRes, 120 * yRes, 165 * xRes, 45 * yRes);
		lblJahrStyle = new GUIStyle(lblMonatStyle);
		lblJahrStyle.normal.textColor = Color.grey;
		
		// Zero-size rect at the screen centre; the UpperCenter alignment centres the status text
		// horizontally on that point.
		lblRefreshRect = new Rect(Screen.width / 2, Screen.height / 2, 0, 0);
		lblRefreshStyle = new GUIStyle();
		lblRefreshStyle.normal.textColor = Color.black;
		lblRefreshStyle.alignment = TextAnchor.UpperCenter;
		lblRefreshStyle.fontSize = 25;
		if(Screen.width < 1280)
			lblRefreshStyle.fontSize = 25 - (25 - Mathf.RoundToInt(25*xRes));
		
		scrollbarPositionRect = new Rect (340 * xRes, 170 * yRes, 600 * xRes, 630 * yRes);
		// The base content height is kept in scrollViewRectHeight, so GetNames grows the content
		// from this value and not from an already grown one.
		scrollbarViewRect = new Rect (330 * xRes, 175 * yRes, 0 * xRes, 630 * yRes);
		scrollViewRectHeight = scrollbarViewRect.height;
	}
	
	void OnGUI()
	{
		// Refresh
		if(GUI.Button(btnRefreshRect, refreshTex))
		{
			StartCoroutine(wait());
		}
		
		// Umschalter Month-Overall; a click on the mode already shown changes nothing
		if(overall && lblMonatRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0))
		{
			names = null;
			scores = null;
			// Taking the old value here makes the check below see the change and start a reload.
			tempOverall = overall;
			overall = false;
			lblMonatStyle.normal.textColor = Color.black;
			lblJahrStyle.normal.textColor = Color.grey;
		}
		
		if(!overall && lblJahrRect.Contains(Event.current.mousePosition) && Input.GetMouseButtonDown(0))
		{
			names = null;
			scores = null;
			tempOverall = overall;
			overall = true;
			lblMonatStyle.normal.textColor = Color.grey;
			lblJahrStyle.normal.textColor = Color.black;
		}
		
		
		// Also fires on the first frame because of the initial field values; once the load starts,
		// both flags stay equal until the next mode click.
		if(tempOverall != overall)
		{
			StartCoroutine(wait());
			tempOverall = overall;
		}
		
		// Zurueck
		GUI.Label(btnZurueckRect, "Zurück", btnZurueckStyle);
		
		// Without reachability the scroll view is skipped and only the offline message is drawn;
		// GetNames runs inside the view, so its row rects are in content coordinates.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			scrollbarPosition = GUI.BeginScrollView(scrollbarPositionRect, scrollbarPosition, scrollbarViewRect);
			GetNames();	
			GUI.EndScrollView();
		}
		else
			GUI.Label(lblRefreshRect, "Keine Internetverbindung!", lblRefreshStyle);
		
		GUI.Label(lblMonatRect, "Month", lblMonatStyle);
		GUI.Label(lblJahrRect, "Overall", lblJahrStyle);
		
		// Hovering turns the back label black; a press while hovering leaves the screen, vibrating
		// first if GameVibration is 1, and any error from the vibration call is swallowed so
		// navigation still happens.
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
				
				MainMenue.SetActive(true);
				gameObject.SetActive(false);
			}
		}
		else
			btnZurueckStyle.normal.textColor = Color.grey;
	}
	
	void Update()
	{
		// Escape leaves the same way as the back label, but without vibrating.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			MainMenue.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Clears both lists first so GetNames shows the loading text, waits until db.execute finishes
	/// the query for the current mode, then reads both lists back from db.
	/// </summary>
	IEnumerator wait()
	{
		names = null;
		scores = null;
		
		if(overall)
			yield return StartCoroutine(db.execute(db.GetScores()));
		else
			yield return StartCoroutine(db.execute(db.GetScoresByDatum(System.DateTime.Now)));
		names = db.GetNameList();
		scores = db.GetScoreList();
	}
	
	private void GetNames()
	{
		// scores is indexed with the same i, so it must hold at least as many entries as names.
		if(names != null && names.Count > 0)
		{
			for(int i=0; i<names.Count; i++)
			{
				GUI.Label(new Rect(lblNameRect.x, lblNameRect.y + (lblNameRect.height * i), lblNameRect.width, lblNameRect.height), names[i], lblNameStyle);
				GUI.Label(new Rect(lblPunkteRect.x, lblPunkteRect.y + (lblPunkteRect.height * i), lblPunkteRect.width, lblPunkteRect.height), scores[i], lblPunkteStyle);
			}
			
			// The content rect is rebuilt only when the row count changes, not on every GUI pass.
			if(lastUserCount != names.Count)
			{
				lastUserCount = names.Count;
				// The first 20 rows fit in the base height, and each extra row adds one row
				// height; 25 rows at 800 high (row height 30) give 5 * 30 = 150, so the content
				// height becomes 630 + 150 = 780.
				float diffHeight = Mathf.Max(0, names.Count - 20) * lblNameRect.height;
				scrollbarViewRect = new Rect(scrollbarViewRect.x, scrollbarViewRect.y, scrollbarViewRect.width, scrollViewRectHeight + diffHeight);
			}
		}
		else
			GUI.Label(lblRefreshRect, "Refreshing...", lblRefreshStyle);
	}
	
}
