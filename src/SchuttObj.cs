/*
 * Each physics step with positive x velocity takes scaleFactor off the x and y scale while x
 * exceeds 0.1. When no camera renders the object, Update calls setNegativPunkte on the
 * ScoreManager's GUIPunkte and destroys it.
 */
using UnityEngine;

public class SchuttObj : MonoBehaviour {

	public float scaleFactor = 0.004f;
	
	private GUIPunkte punkteScript;
		
	// Use this for initialization
	void Start () {
		punkteScript = GameObject.FindGameObjectWithTag("ScoreManager").GetComponent<GUIPunkte>();
	}
	
	void FixedUpdate()
	{
		if(gameObject.rigidbody2D.velocity.x > 0)
		{
			if(gameObject.transform.localScale.x > 0.1f)
			{
				gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x - scaleFactor, gameObject.transform.localScale.y - scaleFactor, gameObject.transform.localScale.z);
			}
		}
	}
	// Update is called once per frame
	void Update () {
		if(!renderer.isVisible)
		{
			punkteScript.setNegativPunkte();
			Destroy(gameObject);
		}
	}
}
