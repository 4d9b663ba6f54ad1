using UnityEngine;
using MoreMountains.CorgiEngine;

/// <summary>
/// Logs the name of every object entering its trigger or colliding with it.
/// </summary>
public class detector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter2D(Collider2D col)
    {
        print("BU" + col.gameObject.name);
    }

    public void OnCollisionEnter2D(Collision2D col)
    {
        print("BU" + col.gameObject.name);
    }

}
