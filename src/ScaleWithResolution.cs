/*
 * Rescales local x scale by the screen aspect over XResolution:YResolution; 1280:800 on a
 * 1920x1080 screen multiplies it by about 1.11.
 */
using UnityEngine;

public class ScaleWithResolution : MonoBehaviour {

	public int XResolution, YResolution;
	
	// Use this for initialization
	void Start () {
		float x = transform.localScale.x;
		float correctX = x * YResolution / XResolution * Screen.width / Screen.height;
		
		transform.localScale = new Vector3(correctX, transform.localScale.y, transform.localScale.z);
	}
}
