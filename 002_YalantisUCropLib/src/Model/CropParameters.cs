/*
 * Managed binding for uCrop's Java crop-settings object. The constructor packs its seven arguments
 * into a JNI argument array in the Java signature's order. It then creates the Java instance
 * through the class's shared peer-member table and binds this object to the new handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Yalantis.UCropLib.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop.model']/class[@name='CropParameters']"
	[global::Android.Runtime.Register ("com/yalantis/ucrop/model/CropParameters", DoNotGenerateAcw=true)]
	public class CropParameters : global::Java.Lang.Object {

		/// <summary>
		/// One table per class, keyed by the slash-form Java class name; it resolves that class and
		/// invokes its constructors.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/yalantis/ucrop/model/CropParameters", typeof (CropParameters));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists, instead of
		/// creating a new one.
		/// </summary>
		protected CropParameters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.model']/class[@name='CropParameters']/constructor[@name='CropParameters' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='android.graphics.Bitmap.CompressFormat'] and parameter[4][@type='int'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='com.yalantis.ucrop.model.ExifInfo']]"
		[Register (".ctor", "(IILandroid/graphics/Bitmap$CompressFormat;ILjava/lang/String;Ljava/lang/String;Lcom/yalantis/ucrop/model/ExifInfo;)V", "")]
		public unsafe CropParameters (int maxResultImageSizeX, int maxResultImageSizeY, global::Android.Graphics.Bitmap.CompressFormat compressFormat, int compressQuality, string imageInputPath, string imageOutputPath, global::Yalantis.UCropLib.Model.ExifInfo exifInfo)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when this object is being built for an existing Java instance,
			// and a second Java instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			// The signature lists two ints, a CompressFormat, an int, two Strings and an ExifInfo,
			// and a void return; it must match the Java constructor exactly.
			const string __id = "(IILandroid/graphics/Bitmap$CompressFormat;ILjava/lang/String;Ljava/lang/String;Lcom/yalantis/ucrop/model/ExifInfo;)V";
			IntPtr native_imageInputPath = JNIEnv.NewString (imageInputPath);
			IntPtr native_imageOutputPath = JNIEnv.NewString (imageOutputPath);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (maxResultImageSizeX);
				__args [1] = new JniArgumentValue (maxResultImageSizeY);
				// A null format or EXIF object is passed as a zero handle, which Java sees as
				// null.
				__args [2] = new JniArgumentValue ((compressFormat == null) ? IntPtr.Zero : ((global::Java.Lang.Object) compressFormat).Handle);
				__args [3] = new JniArgumentValue (compressQuality);
				__args [4] = new JniArgumentValue (native_imageInputPath);
				__args [5] = new JniArgumentValue (native_imageOutputPath);
				__args [6] = new JniArgumentValue ((exifInfo == null) ? IntPtr.Zero : ((global::Java.Lang.Object) exifInfo).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
				// The handle is bound before FinishCreateInstance, which runs the Java constructor
				// on this object's handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The Java constructor has copied both strings, so their local references can go.
				JNIEnv.DeleteLocalRef (native_imageInputPath);
				JNIEnv.DeleteLocalRef (native_imageOutputPath);
				// Keeps the managed wrappers alive until the call is over, so their handles stay
				// valid while Java reads them.
				GC.KeepAlive (compressFormat);
				GC.KeepAlive (exifInfo);
			}
		}
	}
}
