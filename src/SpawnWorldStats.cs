using UnityEngine;

/// <summary>
/// Empty behaviour that does nothing at run time.
/// </summary>
public class SpawnWorldStats : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
