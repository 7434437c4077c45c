// Stand-in of the Unity engine, written from the callers in src/: the Java bridge (AndroidJavaObject, Class,
// Proxy). This machine has no Java VM, so creating a Java object or class fails with AndroidJavaException
// ("class not found"), as it does in a Unity player without the Java class.
using System;

namespace UnityEngine
{
	public sealed partial class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) {}
	}

	public partial class AndroidJavaObject : IDisposable
	{
		protected AndroidJavaObject() {}
		public AndroidJavaObject(string className, params object[] args) { throw NoJava(className); }

		internal static AndroidJavaException NoJava(string className) =>
			new AndroidJavaException($"java.lang.ClassNotFoundException: {className} (no Java VM in the stand-in)");

		public void Call(string methodName, params object[] args) => throw NoJava(methodName);
		public T Call<T>(string methodName, params object[] args) => throw NoJava(methodName);
		public void CallStatic(string methodName, params object[] args) => throw NoJava(methodName);
		public T CallStatic<T>(string methodName, params object[] args) => throw NoJava(methodName);
		public T Get<T>(string fieldName) => throw NoJava(fieldName);
		public void Set<T>(string fieldName, T val) => throw NoJava(fieldName);
		public T GetStatic<T>(string fieldName) => throw NoJava(fieldName);
		public void SetStatic<T>(string fieldName, T val) => throw NoJava(fieldName);
		public void Dispose() {}
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw NoJava(className); }
	}

	/// <summary>A C# implementation of a Java interface; without a Java VM nothing calls it.</summary>
	public partial class AndroidJavaProxy
	{
		public readonly string javaInterfaceName;
		public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }
	}
}
