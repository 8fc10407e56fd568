/*
 * Destroys any object that collides with this one in 2D.
 */
using UnityEngine;

public class SandHaufen : MonoBehaviour {
	void OnCollisionEnter2D(Collision2D col)
	{
		Destroy(col.gameObject);		
	}
}
