using UnityEngine;

/// <summary>
/// Empty component; the Start and Update shown do nothing.
/// </summary>
public class DialogueManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
