/*
 * Fills in default preferences on start and sends stored values to the server when online. A first
 * run, marked by a missing FirstStart key, wipes all preferences. A missing name becomes Player,
 * then Player plus the user count once the count request finishes, after which the name and
 * highscore owner are uploaded. An existing e-mail flag and a non-empty e-mail are sent; missing
 * ones get defaults instead.
 */
using UnityEngine;
using System.Collections;

public class PlayerPrefSet : MonoBehaviour {

	private Database db;
	// Use this for initialization
	void Start () {
		db = new Database();
		
		if(!PlayerPrefs.HasKey("FirstStart"))
		{
			// DeleteAll runs before any default below is written, so the defaults go into an empty
			// store.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("FirstStart", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("PlayerName"))
		{
			PlayerPrefs.SetString("PlayerName", "Player");
			PlayerPrefs.Save();
			
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{	
				StartCoroutine(waitPlayerCount());
			}
		}
		else
		{
			// Any stored name containing Player, such as Player12, is not uploaded here.
			if(!PlayerPrefs.GetString("PlayerName").Contains("Player"))
			{
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{	
					StartCoroutine(waitSetPlayerName(PlayerPrefs.GetString("PlayerName")));
				}
			}
		}
		
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			StartCoroutine(createUser());
		}
		
		// Defaults: Highscore 0, AktionShown 0, sound on, vibration off, e-mail off.
		if(!PlayerPrefs.HasKey("Highscore"))
		{
			PlayerPrefs.SetInt("Highscore", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("AktionShown"))
		{
			PlayerPrefs.SetInt("AktionShown", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("GameSounds"))
		{
			PlayerPrefs.SetInt("GameSounds", 1);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("GameVibration"))
		{
			PlayerPrefs.SetInt("GameVibration", 0);
			PlayerPrefs.Save();
		}
		
		if(!PlayerPrefs.HasKey("ReceiveEmail"))
		{
			PlayerPrefs.SetInt("ReceiveEmail", 0);
			PlayerPrefs.Save();
		}
		else
		{
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				StartCoroutine(emailFlag());
			}
		}
		
		if(!PlayerPrefs.HasKey("PlayerEmail"))
		{
			PlayerPrefs.SetString("PlayerEmail", string.Empty);
			PlayerPrefs.Save();
		}
		else
		{
			if(PlayerPrefs.GetString("PlayerEmail") != string.Empty)
			{
				if(Application.internetReachability != NetworkReachability.NotReachable)
				{
					StartCoroutine(setEmail());	
				}
			}
		}
	}
	
	IEnumerator setEmail()
	{
		yield return StartCoroutine(db.execute(db.SetEmail()));
	}
	
	IEnumerator emailFlag()
	{
		yield return StartCoroutine(db.execute(db.SetEmailFlag()));
	}
	
	IEnumerator createUser()
	{
		yield return StartCoroutine(db.execute(db.CreateUser()));
	}
	
	IEnumerator waitPlayerCount()
	{
		yield return StartCoroutine(db.execute(db.GetUserCount()));

		// AnzahlUser is read only after the count request completes, because the yield above waits
		// for it.
		PlayerPrefs.SetString("PlayerName", "Player" + db.AnzahlUser());
		PlayerPrefs.Save();
		
		StartCoroutine(waitSetPlayerName(PlayerPrefs.GetString("PlayerName")));
	}
	
	IEnumerator waitSetPlayerName(string name)
	{		
		yield return StartCoroutine(db.execute(db.SetUsername()));
		yield return StartCoroutine(db.execute(db.SetUserOfHighscore()));
	}
}
