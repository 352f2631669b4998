// Stand-in for Unity's Android bridge (AndroidJNI, AndroidJavaClass, AndroidJavaObject) and iPhoneUtils.
// A Java class name is the full name of a stand-in C# class (stubs/Android), whose members answer the calls.
using System;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		/// <summary>
		/// Always returns 0, the JNI success code, and attaches nothing.
		/// </summary>
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object target;
		internal Type type;

		internal AndroidJavaObject(object target) { this.target = target; type = target.GetType(); }
		protected AndroidJavaObject(string className, bool isClass)
		{
			type = ResolveClass(className);
		}
		public AndroidJavaObject(string className, params object[] args)
		{
			type = ResolveClass(className);
			target = Activator.CreateInstance(type, args);
		}

		static Type ResolveClass(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className);
				if (t != null) return t;
			}
			throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public void Call(string methodName, params object[] args) { Invoke(target, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(target, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(null, methodName, args)); }
		public T Get<T>(string fieldName) { return Convert<T>(Field(target, fieldName)); }
		public T GetStatic<T>(string fieldName) { return Convert<T>(Field(null, fieldName)); }
		public void Dispose() { }

		object Invoke(object self, string methodName, object[] args)
		{
			BindingFlags flags = BindingFlags.Public | (self == null ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in type.GetMethods(flags))
			{
				// The first public method with this name and argument count is taken and its
				// arguments converted, where Unity matches a Java signature built from the
				// argument types.
				if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] converted = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					converted[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]) ? args[i] : System.Convert.ChangeType(args[i], ps[i].ParameterType);
				return m.Invoke(self, converted);
			}
			throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
		}
		object Field(object self, string name)
		{
			BindingFlags flags = BindingFlags.Public | (self == null ? BindingFlags.Static : BindingFlags.Instance);
			FieldInfo f = type.GetField(name, flags);
			if (f != null) return f.GetValue(self);
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null) return p.GetValue(self);
			throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + name);
		}
		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return value == null ? default(T) : (T)(object)new AndroidJavaObject(value);
			if (value == null || value is T) return (T)value;
			return (T)System.Convert.ChangeType(value, typeof(T));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	public enum iPhoneMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class iPhoneUtils
	{
		// A movie "plays" as on the phone: the app goes to the background, and comes back when it is over.
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
		{
			Debug.Log("[movie] play " + path);
			Host.Later(() => Host.ApplicationPause(true));
			// The movie counts as over after one second of unscaled time, whatever its length.
			Host.Later(() => Host.ApplicationPause(false), 1f);
		}
	}
}
