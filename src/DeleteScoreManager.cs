using UnityEngine;

public class DeleteScoreManager : MonoBehaviour
// löscht den Scoremanager, sodass er nicht mitgezählt wird.
{
	void Start ()
	{
		// Only the first object with that tag is removed. If none is found, nothing happens.
		GameObject scorem = GameObject.FindGameObjectWithTag("ScoreManager");
		if(scorem!= null)
		Destroy (scorem);
	}
}
