using UnityEngine;

/// <summary>
/// Holds only a toy type tag and has no behaviour of its own.
/// </summary>
public class Toy : MonoBehaviour
{
	public string mToyType;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
