/*
 * Managed binding for uCrop's Java image-state record: crop rectangle, current image rectangle,
 * scale and angle. The constructor passes the two rectangles by handle and the two floats by
 * value. It then creates the Java instance and binds this object to it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Yalantis.UCropLib.Model
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop.model']/class[@name='ImageState']"
	[global::Android.Runtime.Register ("com/yalantis/ucrop/model/ImageState", DoNotGenerateAcw=true)]
	public class ImageState : global::Java.Lang.Object {

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/yalantis/ucrop/model/ImageState", typeof (ImageState));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected ImageState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.model']/class[@name='ImageState']/constructor[@name='ImageState' and count(parameter)=4 and parameter[1][@type='android.graphics.RectF'] and parameter[2][@type='android.graphics.RectF'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[Register (".ctor", "(Landroid/graphics/RectF;Landroid/graphics/RectF;FF)V", "")]
		public unsafe ImageState (global::Android.Graphics.RectF cropRect, global::Android.Graphics.RectF currentImageRect, float currentScale, float currentAngle)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A set Handle means this object wraps an existing Java instance, so none is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Landroid/graphics/RectF;Landroid/graphics/RectF;FF)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			// A null rectangle goes over as a zero handle, which Java sees as null.
			__args [0] = new JniArgumentValue ((cropRect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cropRect).Handle);
			__args [1] = new JniArgumentValue ((currentImageRect == null) ? IntPtr.Zero : ((global::Java.Lang.Object) currentImageRect).Handle);
			__args [2] = new JniArgumentValue (currentScale);
			__args [3] = new JniArgumentValue (currentAngle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
			// The handle must be bound before FinishCreateInstance runs the Java constructor on
			// it.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps the rectangles' wrappers alive past the constructor call, so their handles
			// stay valid while Java uses them.
			GC.KeepAlive (cropRect);
			GC.KeepAlive (currentImageRect);
		}
	}
}
