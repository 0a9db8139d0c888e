/*
 * Delays SendMessage calls. A MsgElement records the target, the method name, the argument, the
 * delay and its creation time, and each MsgQueue.Update sends the first element whose delay has
 * passed.
 */
using UnityEngine;
using System.Collections;

public class MsgElement
{
	public GameObject	dst;
	public string		msg;
	public object		param;
	public float		delayTm;
	public float		startTm;
	public MsgElement(float _delay, GameObject _dst, string _msg, object _param)
	{
		delayTm	= _delay;
		dst		= _dst;
		msg		= _msg;
		param	= _param;
		startTm	= Time.time;
	}
}

public class MsgQueue
{
	protected ArrayList	queue;
	
	public MsgQueue()
	{
		queue	= new ArrayList();
	}
	
	public void Add(MsgElement _msg)
	{
		queue.Add(_msg);
	}
	
	public void Update()
	{
		for(int i=0; i<queue.Count; ++i){
			MsgElement msg	= queue[i] as MsgElement;
			if(Time.time - msg.startTm > msg.delayTm){
				// Removes the element before sending, then returns, so at most one message goes
				// out per Update call.
				queue.RemoveAt(i);
				msg.dst.SendMessage(msg.msg, msg.param);
				return;
			}
		}
	}

}
