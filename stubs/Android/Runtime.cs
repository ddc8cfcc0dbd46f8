// Stand-in for Mono.Android's JNI layer (Android.Runtime, Java.Interop): a table of Java objects by handle. A class's Java
// side is the replacement whose full name is its Java name, else an object that keeps its constructor arguments.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class RegisterAttribute : Attribute
	{
		/// <summary>
		/// Both constructors drop their arguments in this stub; Mono.Android's attribute keeps the
		/// Java name, signature and connector as properties.
		/// </summary>
		public RegisterAttribute(string name)
		{
		}

		public RegisterAttribute(string name, string signature, string connector)
		{
		}

		public bool DoNotGenerateAcw { get; set; }
	}

	public class JavaObject
	{
		public JavaObject(string className)
		{
			ClassName = className;
		}

		public string ClassName { get; }
		public object[] Args { get; internal set; }
	}

	public static unsafe class JNIEnv
	{
		static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
		static readonly Dictionary<IntPtr, Java.Lang.Object> peers = new Dictionary<IntPtr, Java.Lang.Object>();
		static long last;

		public static IntPtr NewObject(object java)
		{
			lock (objects)
			{
				var handle = (IntPtr)(++last);
				objects[handle] = java;
				return handle;
			}
		}

		internal static object Get(IntPtr handle)
		{
			lock (objects)
				return objects.TryGetValue(handle, out var java) ? java : null;
		}

		internal static void SetPeer(IntPtr handle, Java.Lang.Object peer)
		{
			if (handle != IntPtr.Zero)
				lock (objects)
					peers[handle] = peer;
		}

		internal static T GetPeer<T>(IntPtr handle) where T : class
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (objects)
			{
				if (peers.TryGetValue(handle, out var peer))
					return (T)(object)peer;
				if (objects[handle] is T own)
					return own;
			}
			return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
		}

		public static IntPtr StartCreateInstance(string jniClassName, string constructorSignature) => NewObject(new JavaObject(jniClassName));

		public static void FinishCreateInstance(IntPtr instance, string constructorSignature) => Construct(instance, constructorSignature, null);

		internal static void Construct(IntPtr instance, string signature, JniArgumentValue* args)
		{
			var java = (JavaObject)Get(instance);
			var values = Decode(signature, args);
			var name = java.ClassName.Replace('/', '.').Replace('$', '+');
			var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false, true)).FirstOrDefault(t => t != null);
			if (type == null)
				java.Args = values;
			else
				lock (objects)
					objects[instance] = Activator.CreateInstance(type, values);
		}

		internal static IntPtr CallMethod(IntPtr instance, string encodedMember, JniArgumentValue* args)
		{
			var java = Get(instance);
			var dot = encodedMember.IndexOf('.');
			var result = java.GetType().GetMethod(encodedMember.Substring(0, dot)).Invoke(java, Decode(encodedMember.Substring(dot + 1), args));
			return result is Java.Lang.Object peer ? peer.Handle : result == null ? IntPtr.Zero : NewObject(result);
		}

		static object[] Decode(string signature, JniArgumentValue* args)
		{
			var values = new List<object>();
			for (int i = 1; signature[i] != ')'; i++)
			{
				var kind = signature[i];
				while (signature[i] == '[')
					i++;
				if (signature[i] == 'L')
					i = signature.IndexOf(';', i);
				values.Add(args[values.Count].Decode(kind));
			}
			return values.ToArray();
		}

		public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			var java = (Array)Get(array_ptr);
			var array = Array.CreateInstance(element_type, java.Length);
			Array.Copy(java, array, java.Length);
			return array;
		}

		public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : NewObject(array.Clone());

		public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : NewObject(text);

		public static void CopyArray(IntPtr src, Array dest) => Array.Copy((Array)Get(src), dest, dest.Length);

		public static void CopyArray(Array src, IntPtr dest) => Array.Copy(src, (Array)Get(dest), src.Length);

		public static IntPtr ToLocalJniHandle(Java.Lang.Object value) => value == null ? IntPtr.Zero : value.Handle;

		/// <summary>
		/// Removes the object itself from this stub's table. Deleting a JNI local reference frees
		/// only that reference, and the Java object lives on while others point to it.
		/// </summary>
		public static void DeleteLocalRef(IntPtr handle)
		{
			lock (objects)
			{
				objects.Remove(handle);
				peers.Remove(handle);
			}
		}
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Returns the delegate unchanged here; Mono.Android wraps it so that managed exceptions do
		/// not cross into Java.
		/// </summary>
		public static Delegate CreateDelegate(Delegate dlg) => dlg;
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
		{
		}
	}
}

namespace Java.Interop
{
	public struct JniObjectReference
	{
		public JniObjectReference(IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}

	public struct JniArgumentValue
	{
		readonly long value;

		public JniArgumentValue(IntPtr value)
		{
			this.value = (long)value;
		}

		public JniArgumentValue(int value)
		{
			this.value = value;
		}

		public JniArgumentValue(float value)
		{
			this.value = BitConverter.SingleToInt32Bits(value);
		}

		internal object Decode(char kind) => kind switch
		{
			'I' => (int)value,
			'F' => BitConverter.Int32BitsToSingle((int)value),
			_ => JNIEnv.Get((IntPtr)value),
		};
	}

	public sealed class JniType
	{
		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers
	{
		public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
		{
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods(jniPeerTypeName);
		}

		public JniType JniPeerType { get; } = new JniType();
		public Type ManagedPeerType { get; }
		public JniInstanceMethods InstanceMethods { get; }
	}

	public sealed unsafe class JniInstanceMethods
	{
		readonly string jniPeerTypeName;

		internal JniInstanceMethods(string jniPeerTypeName)
		{
			this.jniPeerTypeName = jniPeerTypeName;
		}

		public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.StartCreateInstance(jniPeerTypeName, constructorSignature));

		public void FinishCreateInstance(string constructorSignature, IJavaObject self, JniArgumentValue* parameters) => JNIEnv.Construct(self.Handle, constructorSignature, parameters);

		public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) => new JniObjectReference(JNIEnv.CallMethod(self.Handle, encodedMember, parameters));

		public void InvokeVirtualVoidMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters) => JNIEnv.CallMethod(self.Handle, encodedMember, parameters);
	}
}
