using UnityEngine;

public class BandEnde : MonoBehaviour {

	/// <summary>
	/// The insts. Positionen, an denen die Schotter an den Bändern erscheinen
	/// </summary>
	public GameObject InstSchotterL, InstSchotterR;
	/// <summary>
	/// The schotter. alle Schottervariationen für die beiden Bänder
	/// </summary>
	public GameObject[] SchotterL, SchotterR;

	private void OnTriggerEnter2D(Collider2D col)
	{
		// Wenn der Gameobject Schotter(Clone) collidiert, wird er zerstört und einer der oberen Schotter wird als gameobject erschaffen
		if(col.gameObject.name == "Schotter(Clone)"){
			Destroy(col.gameObject);
			// Each hit spawns every variant on both belts. SchotterL needs at least as many
			// entries as SchotterR.
			for(int i = 0; i < SchotterR.Length; i++){
				Instantiate(SchotterL[i], InstSchotterL.transform.position, SchotterL[i].transform.rotation);
				Instantiate(SchotterR[i], InstSchotterR.transform.position, SchotterR[i].transform.rotation);
			}
		}
	}
}
