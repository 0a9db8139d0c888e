/*
 * Merges mouse button 0 and the first active touch into one touch state per frame. Positions are
 * scaled by Util.SCR_X_RATE on both axes, and y is flipped so that 0 is the top. Every getter
 * calls Update, which recomputes only once per Time.frameCount, so later queries in the same frame
 * reuse the result.
 */
using UnityEngine;

class Toucher
{
	static bool	m_touched	= false;
	static private Vector2 m_oldPos;	//이전 프레임에서의 터치 좌표
	static private Vector2 m_newPos;	//현재 프레임에서의 터치 좌표
    static private bool m_untouched;	//마지막 프레임인 현재 터치 상태에서 해제되었는가
    static private bool m_touching;		//현재 프레임에서의 터치상태
    static private int	m_lastFrame;
    static private bool m_phoneTouched;
    static private Vector3 m_phoneTouchPos;
	
	public static bool IsTouching()
	{
		Update();
		return m_touching;
	}
	
	public static bool IsTouching(Rect rc)
	{
		Update();
		return m_touching && rc.Contains(m_newPos);
	}
	
	public static bool IsTouched()
	{
		Update();
		return m_touched;
	}
	
	public static bool IsUntouched()
	{
		Update();
		return m_untouched;
	}
	
	public static Vector2 GetPos()
	{
		Update();
		return m_newPos;
	}
	
	public static Vector2 GetOldPos()
	{
		Update();
		return m_oldPos;
	}
    
	public static Vector2 GetDelta()
	{
		Update();
		return m_newPos - m_oldPos;
	}

    public static void Update()
    {
        if (m_lastFrame == Time.frameCount)
            return;
        m_lastFrame = Time.frameCount;

        m_touched = false;
		m_untouched = false;
		
		UpdatePhoneTouch();
        
		bool bTouching = Input.GetMouseButton(0) || m_phoneTouched;
		
		if (bTouching){
			m_oldPos = m_newPos;
            Vector3 pos = m_phoneTouched ? m_phoneTouchPos : Input.mousePosition;
            m_newPos.x = (pos.x / Util.SCR_X_RATE);
            m_newPos.y = ((Screen.height - pos.y) / Util.SCR_X_RATE);
			// On the first frame of a press, the old position is reset to the new one, so GetDelta
			// returns zero instead of a jump from the last release point.
			if(!m_touching){
				m_oldPos = m_newPos;
				m_touched = true;
			}
		}else if (m_touching){
			// True only during the single frame after the press ends, because each new frame
			// clears it first.
			m_untouched = true;
		}
		
		m_touching = bTouching;
	}
	
	private static void	UpdatePhoneTouch()
	{
		m_phoneTouched = false;
		// Takes the first touch that has not ended or been canceled. Its position wins over the
		// mouse position.
		foreach(Touch touch in Input.touches){
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
				m_phoneTouched = true;
				m_phoneTouchPos = touch.position;
				break;
			}
		}
	}
}
