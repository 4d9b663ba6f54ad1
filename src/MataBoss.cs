using UnityEngine;

/// <summary>
/// Has no behaviour; Start and Update have empty bodies.
/// </summary>
public class MataBoss : MonoBehaviour
{



	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

}
