/*
 * Shows a help overlay until the first click, then runs a countdown and hands control to the game.
 * A click hides finger, pfeil and the renderers of each child and grandchild, and starts timer.
 * FixedUpdate counts timer down from 4, and once it reaches 1 it activates ScoreManager, enables
 * inputScr and deactivates this object.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour {

	public GameObject finger, pfeil;
	public InputControl inputScr;
	public GameObject ScoreManager;
	
	private float xRes = Screen.width / 1280f; 
	private float yRes = Screen.height / 800f;
	
	private float timer = 4.0f;
	
	private bool playTimer;
	
	public Rect timerRect;
	private GUIStyle timerStyle;

	// Use this for initialization
	void Start () {
		timerRect = new Rect(575 * xRes, 365 * yRes, 0, 0);
			
		timerStyle = new GUIStyle();
		timerStyle.fontSize = 130;
		
		if(Screen.width < 1280)
		{
			timerStyle.fontSize = 130 - (130 - Mathf.RoundToInt(130 * xRes));
		}
	}
	
	void OnGUI()
	{
		if(playTimer)
		{
			// Only the first character is drawn, so 2.6 shows as 2; the object goes away at 1, so
			// 1 is the last digit seen.
			GUI.Label(timerRect, timer.ToString().Substring(0, 1), timerStyle);
		}
	}
	
	void FixedUpdate () {
		if(playTimer)
		{
			timer -= Time.deltaTime;
		}
		
		if(timer <= 1)
		{
			ScoreManager.SetActive(true);
			inputScr.enabled = true;
			
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			playTimer = true;
			
			finger.SetActive(false);
			pfeil.SetActive(false);
			
			for(int i = 0; i < gameObject.transform.childCount; i++)
			{
				if(gameObject.transform.GetChild(i).childCount > 0)
				{
					for(int x = 0; x < gameObject.transform.GetChild(i).childCount; x++)
					{
						gameObject.transform.GetChild(i).GetChild(x).renderer.enabled = false;
					}
				}
				
				gameObject.transform.GetChild(i).renderer.enabled = false;
			}
		}
	}
}
