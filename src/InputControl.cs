/*
 * Turns a press, drag and release into a throw. Pressing Fire1 spawns a random prefab from
 * schuttObj at objInstZone and restarts timer, which FixedUpdate grows while the button is held.
 * On release, the hold time becomes a speed factor, a bonus based on the drag's x length is added,
 * and very short or very wide drags are adjusted. The spawned object's Rigidbody2D velocity is
 * then set from the drag vector scaled by factor / xTime and factor / yTime.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputControl : MonoBehaviour {
	
	private float timer;
	
	private bool isInput;
	
	private Vector2 inputStartPos;
	private Vector2 inputEndPos;
	
	float xTime = 3.9f;
	float yTime = 3.5f;
		
	public GameObject objInstZone;
	
	public List<GameObject> schuttObj;

	private GameObject lastGO;
	
	private float rTimer;
	
	private float ranX, ranY;
	
	void Update ()
	{
		if (Input.GetButtonDown ("Fire1"))
		{
			timer = 0.0f;
			
			isInput = true;
			
			inputStartPos = Input.mousePosition;
			
			int rand = Random.Range(0, schuttObj.Count);
			
			lastGO = Instantiate(schuttObj[rand], objInstZone.transform.position, schuttObj[rand].transform.localRotation) as GameObject;
		}
		else if (Input.GetButtonUp ("Fire1"))
		{
			isInput = false;
			
			inputEndPos = Input.mousePosition;
			
			Vector2 vector = Richtungsvektor(inputStartPos, inputEndPos);
			
			if(lastGO != null)
			{
				lastGO.rigidbody2D.isKinematic = false;

				xTime = 3.9f;
				yTime = 3.5f;
				
				// Shorter holds give a larger factor: a 0.05 s hold gives a random 0.25–0.3, a
				// 0.15 s hold gives 0.15–0.2, and anything longer gives 0.1.
				if(timer <= 0.1f)
				{
					rTimer = Random.Range(0.25f, 0.3f);
					timer = rTimer;
				}
				else if(timer > 0.1f && timer <= 0.2f)
				{
					rTimer = Random.Range(0.15f, 0.2f);
					timer = rTimer;
				}
				else
				{
					timer = 0.1f;
				}
				
				if(timer > 0.3f)
				{
					timer = 0.3f;
				}
				
				//EINWURF XPOS
				//Links
				if(vector.x < 200.0f)
				{
					// Bonus by drag width: under 200 px adds 0.5, from 500 to over 800 px adds
					// 0.08 to 0.12, and exactly 500 adds nothing.
					timer += 0.5f;
				}
				else if(vector.x < 300.0f)
				{
					timer += 0.4f;
				}
				else if(vector.x < 400.0f)
				{
					timer += 0.3f;
				}
				else if(vector.x < 500.0f)
				{
					timer += 0.2f;
				}
				
				//Rechts
				if(vector.x > 800.0f)
				{
					timer += 0.12f;
				}
				else if(vector.x > 700.0f)
				{
					timer += 0.10f;
				}
				else if(vector.x > 600.0f)
				{
					timer += 0.09f;
				}
				else if(vector.x > 500.0f)
				{
					timer += 0.08f;
				}
				//ENDE EINWURF XPOS
				
				if(vector.x < 30.0f)
				{
					vector = new Vector2(100.0f, vector.y);
					timer = 0.1f;
					xTime = 4.5f;
				}
				
				if(vector.y < 10.0f)
				{
					vector = new Vector2(vector.x, 80.0f);
					timer = 0.1f;
					yTime = 4.1f;
				}
				
				if(vector.x > Screen.width)
				{
					vector = new Vector2((Screen.width / 2), vector.y);
					timer -= 0.05f;
				}
				
				// The slope uses the raw press and release points, not the adjusted vector. Flat
				// or downward drags, and NaN when start equals end, get a random y of 200–320
				// instead. Example: a 0.05 s hold gives factor 0.28, and a drag of (350, 400) adds
				// 0.3 for 0.58; the slope is 1.14, so the velocity is about (350 × 0.58 / 3.9, 400
				// × 0.58 / 3.5) = (52, 66).
				if(Steigung(inputStartPos, inputEndPos) > 0.5f)
				{
					ranX = Random.Range(vector.x - 10.0f, vector.x + 10.0f);
					ranY = Random.Range(vector.y - 10.0f, vector.y + 10.0f);
					
					lastGO.rigidbody2D.velocity = new Vector2(ranX * timer / xTime, ranY * timer / yTime);
				}
				else
				{
					ranY = Random.Range(200, 320.0f);
					ranX = Random.Range(vector.x - 20.0f, vector.x + 20.0f);
					
					lastGO.rigidbody2D.velocity = new Vector2(ranX * timer / xTime, ranY * timer / yTime);
				}
				
				Debug.Log(string.Empty + vector.x + " " + vector.y + " " + timer);
			}
		}
	}
	
	void FixedUpdate ()
	{
		if (isInput) { timer += Time.deltaTime; }
	}
	
	float Steigung(Vector2 p1, Vector2 p2)
	{
		float ydiff = p2.y - p1.y;
		float xdiff = p2.x - p1.x;			
		float m = ydiff / xdiff;
		
		return m;
	}
	
	float Achsenabschnitt(Vector2 p, float steigung)
	{
		float b = p.y - steigung * p.x;

		return b;
	}
	
	
	Vector2 Richtungsvektor(Vector2 start, Vector2 end)
	{
		Vector2 vector = end - start;
		
		return vector;
	}
}
