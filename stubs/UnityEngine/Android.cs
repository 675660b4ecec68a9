// Stand-in for the engine's Java bridge (UnityEngine.AndroidJavaObject, AndroidJNI and
// AndroidJNIHelper) and for the player's UnitySendMessage: a Java class name makes the C#
// stand-in of that full name in stubs/Plugins, and calls reach it by method name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public struct jvalue {
		public IntPtr l;
	}

	public class AndroidJavaObject {
		private readonly object _object;

		public AndroidJavaObject(string className, params object[] args) {
			var type = typeof(AndroidJavaObject).Assembly.GetType(className);
			if (type == null) throw new Exception(string.Format("java.lang.ClassNotFoundException: {0}", className));
			_object = Activator.CreateInstance(type, args);
		}

		public void Call(string methodName, params object[] args) {
			JniHandles.Invoke(_object, methodName, args);
		}

		public IntPtr GetRawObject() {
			return JniHandles.Handle(_object);
		}

		public IntPtr GetRawClass() {
			return JniHandles.Handle(_object.GetType());
		}
	}

	public static class AndroidJNIHelper {
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName) {
			return JniHandles.Handle(methodName);
		}

		public static IntPtr ConvertToJNIArray(Array array) {
			return JniHandles.Handle(array);
		}
	}

	public static class AndroidJNI {
		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) {
			var arguments = new object[args.Length];
			for (var i = 0; i < args.Length; i++) arguments[i] = JniHandles.Get(args[i].l);
			JniHandles.Invoke(JniHandles.Get(obj), (string) JniHandles.Get(methodID), arguments);
		}

		public static void DeleteLocalRef(IntPtr obj) {
			JniHandles.Release(obj);
		}
	}

	/// <summary>
	/// The references the bridge hands out stand for the objects they were made from.
	/// </summary>
	internal static class JniHandles {
		private static List<object> _objects = new List<object>();

		internal static IntPtr Handle(object value) {
			var index = _objects.IndexOf(value);
			if (index < 0) {
				_objects.Add(value);
				index = _objects.Count - 1;
			}
			return new IntPtr(index + 1);
		}

		internal static void Release(IntPtr handle) {
			_objects[handle.ToInt32() - 1] = null;
		}

		internal static object Get(IntPtr handle) {
			return _objects[handle.ToInt32() - 1];
		}

		internal static void Invoke(object target, string methodName, object[] args) {
			var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
			if (method == null) throw new Exception(string.Format("java.lang.NoSuchMethodError: {0}", methodName));
			method.Invoke(target, args);
		}
	}
}

namespace com.unity3d.player {
	public static class UnityPlayer {
		/// <summary>
		/// What the Java side sends to a scene object; it is delivered at the next frame.
		/// </summary>
		public static void UnitySendMessage(string objectName, string methodName, string message) {
			UnityEngine.Engine.QueueMessage(objectName, methodName, message);
		}
	}
}
