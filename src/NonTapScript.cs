using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it has no behaviour of its own.
/// </summary>
public class NonTapScript : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	 
	}
}
