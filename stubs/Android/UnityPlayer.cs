// Stand-in for the engine's Android player class com.unity3d.player.UnityPlayer: only the current
// activity that the payment service is handed.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = new object();
	}
}
