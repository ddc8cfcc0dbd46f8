// Stand-in for Mono.Android's Java.Lang and Java.IO: managed peers of the Java objects that JNIEnv keeps.
using System;
using Android.Runtime;

namespace Java.Lang
{
	public class Object : IJavaObject, IDisposable
	{
		readonly bool own;
		IntPtr handle;

		public Object()
		{
			own = true;
		}

		public Object(IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle(handle, transfer);
		}

		// An object made in managed code is its own Java side; it enters the table when first handed to Java.
		public IntPtr Handle => own && handle == IntPtr.Zero ? handle = JNIEnv.NewObject(this) : handle;

		public Class Class => new Class(GetType());
		public virtual Java.Interop.JniPeerMembers JniPeerMembers => null;
		protected virtual IntPtr ThresholdClass => IntPtr.Zero;
		protected virtual Type ThresholdType => GetType();

		protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
			JNIEnv.SetPeer(value, this);
		}

		public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => GetObject<T>(handle, transfer);

		/// <summary>
		/// The transfer argument is ignored in this stub; Mono.Android uses it to take over or
		/// release the passed reference.
		/// </summary>
		public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => JNIEnv.GetPeer<T>(handle);

		public virtual void Dispose() => JNIEnv.DeleteLocalRef(handle);
	}

	public sealed class Class : Object
	{
		public Class(Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}

	public sealed class String : Object
	{
		readonly string value;

		public String(string value)
		{
			this.value = value;
		}

		public override string ToString() => value;
	}

	public sealed class Void : Object
	{
	}

	/// <summary>
	/// Derives from Java.Lang.Object here, so it cannot be thrown; Mono.Android's Throwable derives
	/// from System.Exception.
	/// </summary>
	public class Throwable : Object
	{
		public Throwable(string message)
		{
			Message = message;
		}

		public string Message { get; }
	}

	public class Exception : Throwable
	{
		public Exception(string message) : base(message)
		{
		}
	}
}

namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		public File(string path)
		{
			Path = path;
		}

		public string Path { get; }
		public string Name => System.IO.Path.GetFileName(Path);
	}
}
