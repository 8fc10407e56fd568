/*
 * Launches the object once at start, with a velocity taken from its spawn position.
 */
using UnityEngine;

public class Dollar : MonoBehaviour {
	public float speed = 0.1f;

	private void Start()
	{
		// This replaces any speed set in the Inspector, so the x-velocity is always 3.9 times
		// position.x.
		this.speed = 3.9f;
		// For example, an object spawned at (2, 1) gets a velocity of (7.8, 1).
		rigidbody2D.velocity = new Vector2(transform.position.x*speed, transform.position.y);
	}
}
