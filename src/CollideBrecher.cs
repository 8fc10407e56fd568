using UnityEngine;

public class CollideBrecher : MonoBehaviour {

	public GameObject plusDollar;
	public GUIPunkte punkteScript;
	public GameObject Schotter;
	public GameObject InstSchotter;
	/// <summary>
	/// Scale against an 800-pixel height, so the dollar starts 3 units up at 800 pixels and 6 units
	/// up at 1600.
	/// </summary>
	private float yRes = Screen.height/800f;

	/// <summary>
	/// Whatever hits the crusher is destroyed, because no tag or name is checked.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D col)
	{
		// Wenn der Brecher mit einem Klotz collidiert wird dieser gelöscht,
		// der Geldscheine oben hochfliegt,
		// die Punktzahl erhöht wird
		// und der Schotter hinten auf das Band geworfen wird.
		Destroy(col.gameObject);
		GameObject plus = Instantiate(plusDollar, transform.position + new Vector3(0, 3*yRes), Quaternion.identity) as GameObject;
		plus.rigidbody2D.velocity = new Vector2(0, 3);
		punkteScript.setPunkte();
		Instantiate(Schotter, InstSchotter.transform.position, Schotter.transform.rotation);
	}
}
