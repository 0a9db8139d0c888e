/*
 * Static helpers: screen scale factors against a 960x640 reference, computed once when the class
 * is first used, plus float and angle helpers, array lookup, one-shot sound playback, hashtable
 * overwrite and recursive child search.
 */
using UnityEngine;
using System.Collections;

class Util
{
	public static float		SCR_CX			= 960;
	public static float		SCR_CY			= 640;
	
	//Android는 ScreenSize가 비율이 왜곡되어 들어온다.
	//IPHONE을 원도에서 사용하면 높이가 320,480으로 들어온다. 80 넓이가 늘어나므로 480 비율로 해야 한다.
	public static float		SCR_X_RATE	 	= Screen.width  / SCR_CX;
	public static float		SCR_Y_RATE	 	= Screen.height / SCR_CY;
	
	//화면비에 따른 UI처리를 위한 가상의 비율 IPHONE(2 : 3 => 320:428)값으로 사용된다.
	public static float		IPHONE_SCR_CX	= Screen.width / SCR_Y_RATE;
	public static float		SCR_CX_RATE		= IPHONE_SCR_CX / SCR_CX;
	
	/// <summary>
	/// Scales position and size per axis. For example, on a 1920x1280 screen the rect (100, 50,
	/// 200, 100) becomes (200, 100, 400, 200).
	/// </summary>
	static Rect		ConvertAs4G(Rect _rect)//_rect:3g기준
	{
		Rect rectRet = _rect;
		//4g기준으로 변경
		rectRet.x		*= SCR_X_RATE;
		rectRet.y		*= SCR_Y_RATE;
		rectRet.width	*= SCR_X_RATE;
		rectRet.height	*= SCR_Y_RATE;
		return rectRet;
	}

	public static bool FloatEqual(float a, float b)
	{
		return Mathf.Abs(a - b) < 0.0001f;
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		// Removes at most one full turn before clamping. For example, 370 becomes 10, while 730
		// becomes 370 and is then clamped to max.
		if (angle < -360F)
		{
			angle += 360F;
		}
		if (angle > 360F)
		{
			angle -= 360F;
		}
		return Mathf.Clamp(angle, min, max);
	}
	
	/// <summary>
	/// Returns the index of the first string equal to the value, or -1 when there is none.
	/// </summary>
	public static int	GetIndex(string[] _arr, string _val)
	{
		int n = -1;
		foreach(string s in _arr){
			++n;
			if(s==_val)	return n;
		}
		return -1;
	}
	
	public static float Smooth(float x)
	{
		// Gives an ease-in, ease-out curve: 0 maps to 0, 0.5 to 0.5 and 1 to 1.
		return (Mathf.Sin(x * Mathf.PI - Mathf.PI * 0.5f) + 1) * 0.5f;
	}

	/// <summary>
	/// Loads the clip from Resources under Sfx. A one-shot sound destroys its object after the clip
	/// length and returns null. A looping sound returns its object so the caller can stop or
	/// destroy it.
	/// </summary>
	public static GameObject PlaySound(string _snd, bool _repeat, float _vol)
	{
		AudioClip audioclip = Resources.Load("Sfx/" + _snd) as AudioClip;
        GameObject obj = new GameObject("_auto_play_sound");

        AudioSource soundSource = obj.AddComponent(typeof(AudioSource)) as AudioSource;
        
        soundSource.clip = audioclip;
        soundSource.volume = _vol;
        soundSource.loop = _repeat;
        soundSource.Play();

        if (!_repeat)
            GameObject.Destroy(obj, audioclip.length);

        return _repeat ? obj : null;
	}
	
	public static	void SafeAddToHashtable(Hashtable _hs, Object _key, Object _val)
	{
   		// Removing the key first lets Add overwrite it instead of throwing on a duplicate.
   		if(_hs.ContainsKey(_key))
	        _hs.Remove(_key);
        _hs.Add(_key, _val);
     }
	
	// vector2의 우방은 0, 위쪽은 90, 좌방은180,아래쪽은 270 
	public static float GetAngleFromRightToVector(Vector2 v)
	{
		// Vector2.Angle only gives 0 to 180, so vectors below the x axis are mirrored. For
		// example, (0, -1) gives 90 and returns 270.
		float a = Vector2.Angle(v, Vector2.right);
		if (v.y >= 0.0f)
			return a;
		else
			return 180.0f + (180.0f - a);
	}
	
	public static GameObject FindChild(GameObject _parent, string _name, bool _recursive)
	{
	    if (_parent == null)
	        return null;
	
	    // Transform.Find checks direct children, or a slash path. Failing that, the recursive mode
	    // searches each child's subtree depth-first and returns the first match.
	    Transform t = _parent.transform.Find(_name);
	
	    if (t != null)
	        return t.gameObject;
	
	    if (_recursive)
	    {
	        GameObject go = null;
	
	        int childCount = _parent.transform.GetChildCount();
	
	        for (int i = 0; i < childCount; ++i)
	        {
	            go = FindChild(_parent.transform.GetChild(i).gameObject, _name, _recursive);
	
	            if (go != null)
	                return go;
	        }
	    }
	
	    return null;
	}
}
