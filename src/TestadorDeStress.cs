using UnityEngine;

/// <summary>
/// Runs an empty loop loopings times per frame to add CPU load.
/// </summary>
public class TestadorDeStress : MonoBehaviour {

    public int loopings;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        for (int i = 0; i < loopings; i++)
        {
        }
	}

}
