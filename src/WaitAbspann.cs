/*
 * After a 2.5-second wait in WaitToLoad, loads the Deponie scene.
 */
using UnityEngine;
using System.Collections;

public class WaitAbspann : MonoBehaviour {

    
	void Update () {       
        StartCoroutine("WaitToLoad");
	}
	
	IEnumerator WaitToLoad()
    {
        yield return new WaitForSeconds(2.5f);    
        Application.LoadLevel("Deponie");
    }
}
