using UnityEngine;

public class DestroyMoney : MonoBehaviour {

	private void Update () {
		// Wenn das Geld unter y = -10 fällt, wird es zerstört.
		if(transform.position.y < -10){
			Destroy (gameObject);
		}
		
	}
}
