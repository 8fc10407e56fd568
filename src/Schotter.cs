/*
 * Moves the object up its local y axis at speed units per second.
 */
using UnityEngine;

public class Schotter : MonoBehaviour {

	public float speed = 5.0f;
	
	void Update () {
		transform.Translate(Vector3.up * Time.deltaTime * speed);
	}
}
