/*
 * Managed binding for uCrop's Java EXIF record of three ints. The constructor creates the Java
 * instance through the class's shared peer-member table and binds this object to the returned
 * handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Yalantis.UCropLib.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop.model']/class[@name='ExifInfo']"
	[global::Android.Runtime.Register ("com/yalantis/ucrop/model/ExifInfo", DoNotGenerateAcw=true)]
	public class ExifInfo : global::Java.Lang.Object {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/yalantis/ucrop/model/ExifInfo", typeof (ExifInfo));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected ExifInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.model']/class[@name='ExifInfo']/constructor[@name='ExifInfo' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "(III)V", "")]
		public unsafe ExifInfo (int exifOrientation, int exifDegrees, int exifTranslation)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already set Handle means a Java instance exists for this object, so none is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// The signature has three int parameters and a void return, matching the Java
			// constructor.
			const string __id = "(III)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (exifOrientation);
			__args [1] = new JniArgumentValue (exifDegrees);
			__args [2] = new JniArgumentValue (exifTranslation);
			// All arguments are plain ints, so unlike the bindings that take references, nothing
			// here needs GC.KeepAlive or local-reference cleanup.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}
	}
}
