/*
 * Rescales local x by the screen aspect relative to XResolution:YResolution; with 1280:800 on a
 * 1920x1080 screen, 5 becomes about 5.56.
 */
using UnityEngine;

public class PositionWithResolution : MonoBehaviour {

	public int XResolution, YResolution;
	
	// Use this for initialization
	void Start () {
		float x = transform.localPosition.x;
		float correctX = x * YResolution / XResolution * Screen.width / Screen.height;
		
		transform.localPosition = new Vector3(correctX, transform.localPosition.y, transform.localPosition.z);
	}
}
