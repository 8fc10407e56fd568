using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Requests and results share this one object. Each request method sets flag for its reply, and
/// execute reads it.
/// </summary>
public class Database : MonoBehaviour {
	
	// Listen der Namen und Scores für die Highscore-Liste
	private List<string> namen, scores;
	
	// Variablen für die Aktion
	private string aktionName = string.Empty, aktionStartDatum = string.Empty, aktionEndDatum = string.Empty, aktionBeschreibung = string.Empty;
	
	// Wenn die Mail-Adresse gespeichert ist, wird die Variable auf true gesetzt
	private bool mailOk;
	
	// Anzahl der Nutzer
	private string anzahlUser = string.Empty;
	
	// flag, um bei den Callbacks zu wissen, was für Daten verschickt wurden; execute liest ihn beim Start der Anfrage
	// flag = -2 => keine Auswertung, flag = -1 => Email, flag = 0/1 => Scores, flag = 2 => Score setzen, flag = 3 => Aktion, flag = 4 => Anzahl Nutzer
	private int flag = -2;
	
	// Rückgabe WWW, der dann in execute(w) aufgerufen wird. 
	// Dort wird entschieden, was mit den daten aus dem WWW passiert
	// Der Benutzer wird angelegt (Methode CreateUser)
	public WWW CreateUser(){
		// flag wird vor dem Aufruf von execute auf -2 gesetzt
		flag = -2;
		WWWForm form = new WWWForm();
		// SystemInfo.deviceUniqueIdentifier eindeutige Geräte-ID, die von Unity festgelegt wird
		form.AddField("id", SystemInfo.deviceUniqueIdentifier);
		// Name des Benutzers
		form.AddField("benutzer", PlayerPrefs.GetString("PlayerName"));
		// Email des Benutzers
		form.AddField("email", string.Empty);
		// Erlaubnis des Nutzers, Emails zu erhalten
		form.AddField("getEmail", PlayerPrefs.GetInt("ReceiveEmail"));
		// dank dem Flag wird die Create Methode im PHP-Skript aufgerufen
		form.AddField("flag", 0);
		// die Datenbankadresse
		WWW w = new WWW("http://crusher-company.example/RecyclingCrusher/BrecherRegisterUser.php", form);
		return w;
	}
	
	// Der Benutzer kann einen neuen Benutzernamen setzen.
	public WWW SetUsername(){
		flag = -2;
		WWWForm form = new WWWForm();
		form.AddField("id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("benutzer", PlayerPrefs.GetString("PlayerName"));
		form.AddField("email", string.Empty);
		form.AddField("getEmail", PlayerPrefs.GetInt("ReceiveEmail"));
		form.AddField("flag", 1);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherRegisterUser.php", form);
		return w;
	}
	
	// Gibt die Anzahl der Nutzer zurück
	public WWW GetUserCount(){
		flag = 4;
		WWWForm form = new WWWForm();
		form.AddField("id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("benutzer", string.Empty);
		form.AddField("email", string.Empty);
		form.AddField("getEmail", PlayerPrefs.GetInt("ReceiveEmail"));
		// The server gets flag -1 here, while the local flag 4 makes execute store the reply as
		// the user count.
		form.AddField("flag", -1);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherRegisterUser.php", form);
		return w;
	}
	
	// Setzt die Email des Benutzers
	public WWW SetEmail(){
		flag = -1;
		WWWForm form = new WWWForm();
		form.AddField("id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("benutzer", PlayerPrefs.GetString("PlayerName"));
		form.AddField("email", PlayerPrefs.GetString("PlayerEmail"));
		form.AddField("getEmail", PlayerPrefs.GetInt("ReceiveEmail"));
		// Day/month/year without leading zeros, unlike the zero-padded month/year used by the
		// highscore and action requests.
		form.AddField("datum", string.Empty + DateTime.Now.Day+"/"+DateTime.Now.Month+"/"+DateTime.Now.Year);
		form.AddField("flag", 2);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherRegisterUser.php", form);
		return w;
	}
	
	// Setzt das getEmail-Flag des Benutzers
	public WWW SetEmailFlag(){
		flag = -2;
		WWWForm form = new WWWForm();
		form.AddField("id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("benutzer", PlayerPrefs.GetString("PlayerName"));
		form.AddField("email", PlayerPrefs.GetString("PlayerEmail"));
		form.AddField("getEmail", PlayerPrefs.GetInt("ReceiveEmail"));
		form.AddField("flag", 3);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherRegisterUser.php", form);
		return w;
	}
	
	// Ein Score in der Datenbank wird gesetzt. 
	// Diese Daten werden für die Highscore Liste genutzt
	public WWW SetScore(string id, string benutzer, int score){
		flag = 2;
		WWWForm form = new WWWForm();
		form.AddField("id", id);
		form.AddField("name", benutzer);
		form.AddField("score", score);
		// Month padded to two digits as "MM/YYYY", the same format GetScoresByDatum and GetAktion
		// build by hand.
		form.AddField("datum", DateTime.Now.Month.ToString("00") + "/" + DateTime.Now.Year);
		form.AddField("flag", 2);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherHighscore.php", form);
		return w;
	}
	
	// Übergibt den Benutzer an die Highscore-Tabelle
	public WWW SetUserOfHighscore(){
		flag = 2;
		WWWForm form = new WWWForm();
		form.AddField("id", SystemInfo.deviceUniqueIdentifier);
		form.AddField("name", PlayerPrefs.GetString("PlayerName"));
		form.AddField("score", string.Empty);
		form.AddField("datum", string.Empty);
		form.AddField("flag", -1);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherHighscore.php", form);
		return w;
	}
	
	// Gibt alle Scores zurück
	public WWW GetScores(){
		flag = 0;
		// The lists are replaced before sending, so old results are gone even if this request
		// fails.
		namen = new List<string>();
		scores = new List<string>();
		WWWForm form = new WWWForm();
		form.AddField("flag", 0);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherHighscore.php", form);
		return w;
	}
	
	// Gibt alle Scores des Monats des übergebenen Datums zurück
	public WWW GetScoresByDatum(DateTime datum){
		flag = 1;
		namen = new List<string>();
		scores = new List<string>();
		string s = string.Empty;
		// Same result as ToString("00"): month 3 gives "03" and month 11 stays "11".
		if(datum.Month < 10)
			s = "0"+datum.Month;
		else 
			s = string.Empty + datum.Month;
		WWWForm form = new WWWForm();
		form.AddField("datum", string.Empty + s + "/" + datum.Year);
		form.AddField("flag", 1);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherHighscore.php", form);
		return w;
	}
	
	// Setzt die aktion in der Datenbank. 
	public WWW SetAktion(string name, string sdatum, string edatum, string beschr){
		flag = -2;
		WWWForm form = new WWWForm();
		form.AddField("name", name);
		form.AddField("startdatum", sdatum);
		form.AddField("enddatum", edatum);
		form.AddField("beschreibung", beschr);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherAktion.php", form);
		return w;
	}
	
	// Gibt die Aktion des aktuellen Monats zurück
	public WWW GetAktion(){
		flag = 3;
		string s = string.Empty;
		if(DateTime.Now.Month < 10)
			s = "0"+DateTime.Now.Month;
		else 
			s = string.Empty + DateTime.Now.Month;
		WWWForm form = new WWWForm();
		form.AddField("name", string.Empty);
		form.AddField("startdatum", string.Empty);
		form.AddField("enddatum", string.Empty);
		form.AddField("beschreibung", string.Empty);
		form.AddField("datum", s + "/" + DateTime.Now.Year);
		WWW w = new WWW ("http://crusher-company.example/RecyclingCrusher/BrecherAktion.php", form);
		return w;
	}
	
	// Execute wird vom Script, das die Datenbank-Verbindung aufruft, ausgeführt. Kommuniziert mit dem WWW
	public IEnumerator execute(WWW w){
		// flag der eigenen Anfrage merken, bevor eine weitere Anfrage ihn überschreibt
		int flag = this.flag;
		// yield return ist wichtig, weil wir sonst die Daten des WWWs nicht erhalten
		yield return w;
		// flag was copied when StartCoroutine ran this method up to its first yield. The request
		// method must therefore be called right before execute starts, or a later request method
		// decides the branch. On error nothing is updated and the getters keep their previous
		// values.
		if(w.error==null){
			// wir lesen die Daten aus, wenn wir geladen wurden
			if(flag ==0 || flag == 1){
				// Die Namen und Scores kommen zusammen als String an
				// Die Strings werden im SplitStrings aufgeteilt
				string data = w.text.Replace(" ",string.Empty);
				// Spaces are removed from the whole reply, including spaces inside names. The 1
				// only switches SplitStrings into list mode.
				SplitStrings(data, 1);
			}
			else if (flag == 3){
				SplitStrings(w.text);
			}
			else if (flag == -1){
				// Any successful reply counts, whatever its text says.
				mailOk = true;
				Debug.Log("MailOK: "+ w.text);
			}
			else if (flag == 4){
				// The reply text is kept as it arrives, without parsing.
				anzahlUser = w.text;
			}
			Debug.Log(w.text);
		}
		else{
			Debug.Log("ERROR: "+ w.error);
		}
	}
	
	// SplitsStrings wird aufgerufen, wenn entweder die Liste der Scores/Namen oder die Aktion angeforder wird.
	// Wird im optionalen Parameter ein Wert übergeben, wird die Liste geladen. 
	private void SplitStrings(string text, params int[] p){
		// Prüfen, ob das _ in diesem Text vorhanden ist, ansonsten wurden keine Scores oder die Aktion angefordert
		if(text.Contains("_")){
			// Splits on '_'. "a_10_b_20_" gives a, 10, b, 20 and an empty last part, which yields
			// names a, b and scores 10, 20. A skipped empty name still adds its score, so the
			// lists line up only when no name is empty. Text without '_' changes nothing. For the
			// action only the first four parts are used.
			string[] StringPart = text.Split("_"[0]);
			for(int i = 0; i < StringPart.Length; i++)
			{
				// Wenn wir die Namen bzw. die Scores benutzen
				if(p.Length > 0){
					// Namen und Scores hintereinander gestellt, deswegen ist jeder gerade Wert bei stringpart[i] ein Name.
					if(i%2 == 0){
						// leere Namen werden übersprungen
						if(StringPart[i]!=string.Empty)
							namen.Add(StringPart[i]);
					}
					else scores.Add(StringPart[i]);
				}
				else{
					// Wir wollen die Aktion
					if(i == 0) aktionName = StringPart[i];
					else if (i == 1) aktionStartDatum = StringPart[i];
					else if (i == 2) aktionEndDatum = StringPart[i];
					else if (i == 3) aktionBeschreibung = StringPart[i];
				}
			}
		}
	}
	
	// Rückgabe der Namensliste
	public List<string> GetNameList(){
		// Null until GetScores or GetScoresByDatum has run.
		return namen;
	}
	
	// Rückgabe der Scores
	public List<string> GetScoreList(){
		return scores;
	}
	
	// Rückgabe vom Aktionsnamen
	public string AktionName(){
		return aktionName;
	}
	
	// Rückgabe vom Aktionsstartdatum
	public string AktionStartDatum(){
		return aktionStartDatum;
	}
	
	// Rückgabe vom Aktionsenddatum
	public string AktionEndDatum(){
		return aktionEndDatum;
	}
	
	// Rückgabe der Aktionsbeschreibung
	public string AktionBeschreibung(){
		return aktionBeschreibung;
	}
	
	// Rückgabe ob die Email erfolgreich in der Datenbank gespeichert wurde
	public bool MailOK(){
		return mailOk;
	}
	
	// Rückgabe der Anzahl der Benutzer
	public string AnzahlUser(){
		return anzahlUser;
	}
}
