// Stands in for Unity's engine (UnityEngine): AndroidJavaClass/AndroidJavaObject. There is no Java here:
// the player's current activity takes calls and does nothing; any other class is not found, as off Android.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (className != "com.unity3d.player.UnityPlayer") throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
		public T GetStatic<T>(string fieldName)
		{
			if (fieldName != "currentActivity") throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
			return (T)(object)new AndroidJavaObject();
		}
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
	}
}
