/*
 * Keeps the ScoreManager-tagged object at index 0 of the found array and destroys every other one.
 */
using UnityEngine;

public class RemoveScoreManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameObject[] go = GameObject.FindGameObjectsWithTag("ScoreManager");
		
        for(int i = 0; i < go.Length; i++)
        {
            if(i != 0)
            {
                Destroy(go[i]);
            }
        }
    }
}
