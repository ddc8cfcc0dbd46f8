/*
 * Binds the Java crop task to .NET. The constructor creates the Java object through JNI from five
 * argument handles. The two overridable steps, DoInBackground and OnPostExecute, are wired in both
 * directions: managed calls go to the Java implementation through the cached member table, and
 * calls arriving from Java enter static native callbacks that find the managed peer and call the
 * virtual method, so a subclass override runs. Per AsyncTask, the Throwable-typed result of
 * doInBackground is what onPostExecute receives.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Yalantis.UCropLib.Tasks
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapCropTask']"
	[global::Android.Runtime.Register ("com/yalantis/ucrop/task/BitmapCropTask", DoNotGenerateAcw=true)]
	public class BitmapCropTask : global::Android.OS.AsyncTask {

		/// <summary>
		/// The untyped AsyncTask override casts each element to Java.Lang.Void and delegates to the
		/// typed overload; a non-Void element throws InvalidCastException, and a null array makes
		/// Array.ConvertAll throw.
		/// </summary>
		protected override global::Java.Lang.Object DoInBackground (params global::Java.Lang.Object[] @params)
		{
			return DoInBackground (Array.ConvertAll<global::Java.Lang.Object, global::Java.Lang.Void> (@params, p => (global::Java.Lang.Void) p));
		}

		/// <summary>
		/// Per-type JNI member cache keyed by the Java class name; every constructor and method
		/// call in this class is resolved through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/yalantis/ucrop/task/BitmapCropTask", typeof (BitmapCropTask));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base runtime which Java class and managed type
		/// this binding describes.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java instance instead of creating one; transfer states who owns the
		/// passed reference.
		/// </summary>
		protected BitmapCropTask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapCropTask']/constructor[@name='BitmapCropTask' and count(parameter)=5 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.graphics.Bitmap'] and parameter[3][@type='com.yalantis.ucrop.model.ImageState'] and parameter[4][@type='com.yalantis.ucrop.model.CropParameters'] and parameter[5][@type='com.yalantis.ucrop.callback.BitmapCropCallback']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/graphics/Bitmap;Lcom/yalantis/ucrop/model/ImageState;Lcom/yalantis/ucrop/model/CropParameters;Lcom/yalantis/ucrop/callback/BitmapCropCallback;)V", "")]
		public unsafe BitmapCropTask (global::Android.Content.Context context, global::Android.Graphics.Bitmap viewBitmap, global::Yalantis.UCropLib.Model.ImageState imageState, global::Yalantis.UCropLib.Model.CropParameters cropParameters, global::Yalantis.UCropLib.Callback.IBitmapCropCallback cropCallback)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this peer, so creating
			// a second one is skipped.
			if (Handle != IntPtr.Zero)
				return;
		
			const string __id = "(Landroid/content/Context;Landroid/graphics/Bitmap;Lcom/yalantis/ucrop/model/ImageState;Lcom/yalantis/ucrop/model/CropParameters;Lcom/yalantis/ucrop/callback/BitmapCropCallback;)V";
			// Arguments go in Java constructor order; any null managed argument becomes a null JNI
			// reference.
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((viewBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewBitmap).Handle);
			__args [2] = new JniArgumentValue ((imageState == null) ? IntPtr.Zero : imageState.Handle);
			__args [3] = new JniArgumentValue ((cropParameters == null) ? IntPtr.Zero : cropParameters.Handle);
			__args [4] = new JniArgumentValue ((cropCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cropCallback).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
			// The handle must be set before FinishCreateInstance, which works on this object's
			// handle.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps the arguments reachable until here, so they are not collected while their raw
			// handles are still used by the JNI calls above.
			GC.KeepAlive (context);
			GC.KeepAlive (viewBitmap);
			GC.KeepAlive (imageState);
			GC.KeepAlive (cropParameters);
			GC.KeepAlive (cropCallback);
		}
	
		static Delegate cb_doInBackground_arrayLjava_lang_Void_;
		/// <summary>
		/// Creates the native-callable delegate once and caches it; the Register attribute on
		/// DoInBackground names this getter so Java's doInBackground is bound to n_DoInBackground.
		/// </summary>
		static Delegate GetDoInBackground_arrayLjava_lang_Void_Handler ()
		{
			if (cb_doInBackground_arrayLjava_lang_Void_ == null)
				cb_doInBackground_arrayLjava_lang_Void_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DoInBackground_arrayLjava_lang_Void_);
			return cb_doInBackground_arrayLjava_lang_Void_;
		}
	
		/// <summary>
		/// Java's doInBackground lands here: the peer and array are wrapped without taking
		/// ownership, the virtual method runs, and its result is turned into a new local handle for
		/// Java.
		/// </summary>
		static IntPtr n_DoInBackground_arrayLjava_lang_Void_ (IntPtr jnienv, IntPtr native__this, IntPtr native__params)
		{
			global::Yalantis.UCropLib.Tasks.BitmapCropTask __this = global::Java.Lang.Object.GetObject<global::Yalantis.UCropLib.Tasks.BitmapCropTask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Void[] @params = (global::Java.Lang.Void[]) JNIEnv.GetArray (native__params, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Void));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DoInBackground (@params));
			// Copies elements back so changes made by the managed method are visible in the Java
			// array.
			if (@params != null)
				JNIEnv.CopyArray (@params, native__params);
			return __ret;
		}
	
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapCropTask']/method[@name='doInBackground' and count(parameter)=1 and parameter[1][@type='java.lang.Void[]'] and parameter[1][@managedType='Java.Lang.Void[]']]"
		[Register ("doInBackground", "([Ljava/lang/Void;)Ljava/lang/Throwable;", "GetDoInBackground_arrayLjava_lang_Void_Handler")]
		protected virtual unsafe global::Java.Lang.Object DoInBackground (params global::Java.Lang.Void[] @params)
		{
			// A temporary Java array mirrors the managed arguments for the duration of the call.
			var __params = JNIEnv.NewArray (@params);
			const string __id = "doInBackground.([Ljava/lang/Void;)Ljava/lang/Throwable;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__params);
				// Calls Java's doInBackground; the returned local reference is taken over by the
				// wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					// Runs even if the Java call throws: copies the Java array back into the
					// managed one and frees the temporary local reference.
					if (@params != null) {
						JNIEnv.CopyArray (__params, @params);
						JNIEnv.DeleteLocalRef (__params);
					}
					GC.KeepAlive (@params);
			}
		}
	
		static Delegate cb_onPostExecute_Ljava_lang_Throwable_;
		static Delegate GetOnPostExecute_Ljava_lang_Throwable_Handler ()
		{
			if (cb_onPostExecute_Ljava_lang_Throwable_ == null)
				cb_onPostExecute_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnPostExecute_Ljava_lang_Throwable_);
			return cb_onPostExecute_Ljava_lang_Throwable_;
		}
	
		/// <summary>
		/// Java's onPostExecute lands here; the throwable is wrapped without taking ownership and
		/// handed to the overridable method.
		/// </summary>
		static void n_OnPostExecute_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_t)
		{
			global::Yalantis.UCropLib.Tasks.BitmapCropTask __this = global::Java.Lang.Object.GetObject<global::Yalantis.UCropLib.Tasks.BitmapCropTask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Throwable t = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_t, JniHandleOwnership.DoNotTransfer);
			__this.OnPostExecute (t);
		}
	
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapCropTask']/method[@name='onPostExecute' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register ("onPostExecute", "(Ljava/lang/Throwable;)V", "GetOnPostExecute_Ljava_lang_Throwable_Handler")]
		protected virtual unsafe void OnPostExecute (global::Java.Lang.Throwable t)
		{
			const string __id = "onPostExecute.(Ljava/lang/Throwable;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null throwable is sent to Java as a null reference.
			__args [0] = new JniArgumentValue ((t == null) ? IntPtr.Zero : t.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (t);
		}
	}
}
