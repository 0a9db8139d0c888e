using UnityEngine;

/// <summary>
/// A trigger region of the machine (the prize chute, the zone where a held toy may slip): whatever
/// enters it is sent to mTarget as mMessage.
/// </summary>
public class FallRegion : MonoBehaviour
{
	public GameObject mTarget;
	public string mMessage;

	void OnTriggerEnter(Collider other)
	{
		if (mTarget != null)
		{
			mTarget.SendMessage(mMessage, other);
		}
	}
}
