// Stand-in for the Unity engine's bridge to Java on Android: a Java class is the C# class of the
// same full name in the program's assemblies (see stubs/Android), called by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly object mObject;

		public AndroidJavaObject(object instance) { mObject = instance; }

		internal object instance { get { return mObject; } }

		/// <summary>
		/// Releases nothing in this stub, unlike Unity, where Dispose frees the Java-side
		/// reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type mType;

		public AndroidJavaClass(string className) : base(null)
		{
			mType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (mType == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		public T GetStatic<T>(string fieldName)
		{
			object v = mType.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(v) : (T)v;
		}

		object Invoke(string methodName, object[] args)
		{
			args = args.Select(a => a is AndroidJavaObject o ? o.instance : a).ToArray();
			// The first method with that name and argument count wins here, while Unity also
			// matches the argument types.
			MethodInfo m = mType.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
			try
			{
				return m.Invoke(null, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}
	}
}
