using UnityEngine;

/// <summary>
/// The trigger inside the claw: remembers the toy part that entered it, until it leaves.
/// </summary>
public class CrookCheck : MonoBehaviour
{
	private GameObject mCheckObj = null;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == SceneRace.mToyTagName)
		{
			mCheckObj = other.gameObject;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject == mCheckObj)
		{
			mCheckObj = null;
		}
	}

	public bool HasCheckObject()
	{
		return mCheckObj != null;
	}

	public GameObject GetCheckObject()
	{
		return mCheckObj;
	}

	public void ResetCheck()
	{
		mCheckObj = null;
	}
}
