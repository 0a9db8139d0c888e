using UnityEngine;

/// <summary>
/// Plays one of the scene's music clips, only while music is on (GD.mMusic).
/// </summary>
public class BGMManager : MonoBehaviour
{
	public AudioClip[] mClips;

	private AudioSource mSource = null;

	public void PlayRandom(bool loop)
	{
		if (!GD.mMusic || mClips == null || mClips.Length == 0)
		{
			return;
		}

		if (mSource == null)
		{
			mSource = gameObject.AddComponent<AudioSource>();
		}

		mSource.clip = mClips[Random.Range(0, mClips.Length)];
		mSource.loop = loop;
		mSource.Play();
	}

	public void Stop()
	{
		if (mSource != null)
		{
			mSource.Stop();
		}
	}
}
