/*
 * Adapts the Java overlay listener to a .NET event. A Java-callable implementor object receives
 * each crop-rectangle update, wraps the rectangle in an event-args object and passes it to the
 * delegate stored in its Handler field, with the sender captured at construction as the event
 * source. A static helper reports whether any handler is attached.
 */
using System; using Android.Runtime; using System.Collections.Generic; using System.Runtime.CompilerServices;
using Android.Graphics;
using Java.Lang;

namespace Yalantis.UCropLib.Callback
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='OverlayViewChangeListener']"
	[Register ("com/yalantis/ucrop/callback/OverlayViewChangeListener", "", "Yalantis.UCropLib.Callback.IOverlayViewChangeListenerInvoker")]
	public interface IOverlayViewChangeListener : IJavaObject, System.IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='OverlayViewChangeListener']/method[@name='onCropRectUpdated' and count(parameter)=1 and parameter[1][@type='android.graphics.RectF']]"
		[Register ("onCropRectUpdated", "(Landroid/graphics/RectF;)V", "GetOnCropRectUpdated_Landroid_graphics_RectF_Handler:Yalantis.UCropLib.Callback.IOverlayViewChangeListenerInvoker, uCrop")]
		void OnCropRectUpdated (RectF cropRect);

	}

	public class OverlayViewChangeEventArgs : System.EventArgs
	{
		private RectF cropRect;
		public OverlayViewChangeEventArgs (RectF cropRect)
		{
			this.cropRect = cropRect;
		}
		
		public RectF CropRect {
			get { return cropRect; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/yalantis/ucrop/callback/OverlayViewChangeListenerImplementor")]
	internal sealed class IOverlayViewChangeListenerImplementor : Java.Lang.Object, IOverlayViewChangeListener {
		/// <summary>
		/// Passed as the sender of every raised event; set once in the constructor and never
		/// changed.
		/// </summary>
		object sender;

		public EventHandler<OverlayViewChangeEventArgs> Handler;

		public IOverlayViewChangeListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/yalantis/ucrop/callback/OverlayViewChangeListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Completes the Java-side construction begun in the base call; both calls must use the
			// same "()V" signature.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnCropRectUpdated (RectF cropRect)
		{
			// Reading Handler into a local first means a handler removed between the null test and
			// the call cannot cause a null invocation.
			var __h = Handler;
			if (__h != null)
				__h (sender, new OverlayViewChangeEventArgs (cropRect));
		}

		/// <summary>
		/// True when no delegate is attached; value is dereferenced directly, so it must not be
		/// null.
		/// </summary>
		internal static bool __IsEmpty (IOverlayViewChangeListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
