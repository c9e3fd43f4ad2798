// Stands in for Unity's engine (UnityEngine): Debug logging (to Engine.Log) and UnityException.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// While Engine.Log is null, every message, warning, error and exception is dropped.
		/// </summary>
		static void Write(string kind, object message) { Engine.Log?.WriteLine(kind + message); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
