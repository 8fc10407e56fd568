using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays a sprite list as an animation and, depending on typ, stops after the last sprite, loads
/// the dump scene or keeps spawning minus objects.
/// </summary>
public class AnimBrecher : MonoBehaviour {

	// Animation, die automatisch abgespielt werden kann
	// Eine einzelne Animation wird durch eine Liste von Sprites repräsentiert
	public List<Sprite> idleAnimation;
	public float idleTime = 1.0f;
	
	public bool stopAnim = true;
	public GameObject minusInst, minus;
	private float timer;
	// Spielzeit der Animation, damit sie bei ihrem ersten Bild beginnt
	private float animTime;
	public enum Typ{Brecher, Bagger, LKW, LKW_Deponie}
	public Typ typ;
	private bool LKWWasPlayed;


	private void Start()
	{
		// Wenn der Sound im option menü abgewählt ist, wird dieser ausgestellt
		if(gameObject.audio != null && PlayerPrefs.GetInt("GameSounds") == 0)
			gameObject.audio.enabled = false;
	}


	// Update is called once per frame
	private void Update () {
		// Solange stopAnim false ist, wird die Animation abgespielt
		if(stopAnim == false)
			// Textur bzw. Animation setzen
			SetTexture(idleAnimation);
		// Once the dump truck has finished, one minus object spawns about every second and rises
		// at 2 units per second.
		if(LKWWasPlayed)
		{
			if(timer < 1f)
				timer += Time.deltaTime;
			else{
				GameObject minus_ = Instantiate(minus, minusInst.transform.position, Quaternion.identity) as GameObject;
				minus_.rigidbody2D.velocity = new Vector2(0, 2);
				timer = 0;	
		 	}
		}
	}
		
	// Diese Methode spielt eine Animation ab
	private void SetTexture(List<Sprite> animationSprite){
		// der aktuelle Schritt wird berechnet
		int animStep = (int) (animTime * idleTime);
		// The step is taken from the time before this frame is added, so the first frame always
		// shows sprite 0. idleTime acts as sprites per second: 2.5 s at idleTime 4 gives step 10.
		animTime += Time.deltaTime;
		if(animationSprite.Count > 0){
			// Wraps the step into the list, so with 4 sprites step 10 shows sprite 2. An empty
			// list shows nothing and never stops.
			animStep %= animationSprite.Count;
			// die Textur wird auf den Sprite gesetzt
			(this.renderer as SpriteRenderer).sprite = animationSprite[animStep];
			
			// Wenn die Animation durch ist, wird sie gestoppt und je nach Typ die Deponie geladen oder das Minus angezeigt
			if (animStep == animationSprite.Count-1){
				// Brecher loops endlessly; the other three types stop on their last sprite.
				if(typ == Typ.Bagger || typ == Typ.LKW || typ == Typ.LKW_Deponie){
					stopAnim = true;
					if(typ == Typ.LKW)
					{
						Application.LoadLevel("Deponie");
					}
					else if(typ == Typ.LKW_Deponie)
					{

						LKWWasPlayed = true;
					}
				}
			}
		}
	}

	// Methode um den Status des stopAnim zu setzen
	public void setStop(bool b){
		stopAnim = b;
	}

	// Methoden, um den Status des stopAnim zu bekommen
	public bool getStop(){
		return stopAnim;
	}
	
	private void OnLevelWasLoaded(int i)
	{
		if(i == 2)
		//animation soll erst starten, wenn der neue LKW im Bild ist
				StartCoroutine(waitSeconds());
			if(i == 3)
		//Wenn Level in die Deponie wechselt, wird stopAnim auf false gesetzt, damit die Animation startet
			{
				stopAnim = false;
			}
	}
	
	/// <summary>
	/// Starts the animation one second after the level with index 2 loads.
	/// </summary>
	IEnumerator waitSeconds()
	{
		Debug.Log("WAITING");
		yield return new WaitForSeconds(1f );
		stopAnim = false;
	}
	
	

}
