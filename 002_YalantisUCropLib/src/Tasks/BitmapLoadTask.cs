/*
 * Binds the Java bitmap-load task and its nested result type to .NET. BitmapWorkerResult carries
 * either a bitmap with its EXIF info or an exception, depending on which of its two constructors
 * built it. The task's constructor creates the Java object from a context, input and output URIs,
 * a required width and height, and a load callback. DoInBackground returns a BitmapWorkerResult,
 * declared as a plain Java object, and OnPostExecute takes one; both are reachable from managed
 * code and, through static native callbacks, from Java, where subclass overrides take effect.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Yalantis.UCropLib.Tasks
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask']"
	[global::Android.Runtime.Register ("com/yalantis/ucrop/task/BitmapLoadTask", DoNotGenerateAcw=true)]
	public class BitmapLoadTask : global::Android.OS.AsyncTask {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask.BitmapWorkerResult']"
		[global::Android.Runtime.Register ("com/yalantis/ucrop/task/BitmapLoadTask$BitmapWorkerResult", DoNotGenerateAcw=true)]
		public class BitmapWorkerResult : global::Java.Lang.Object {

			/// <summary>
			/// Member cache for the nested Java class; it is separate from the task's own cache,
			/// since the Java class name differs.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/yalantis/ucrop/task/BitmapLoadTask$BitmapWorkerResult", typeof (BitmapWorkerResult));
	
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
	
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
	
			/// <summary>
			/// Identify the nested Java class and its managed type to the base runtime.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
	
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
	
			/// <summary>
			/// Wraps a Java result object that already exists, such as one Java passes into
			/// onPostExecute.
			/// </summary>
			protected BitmapWorkerResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask.BitmapWorkerResult']/constructor[@name='BitmapLoadTask.BitmapWorkerResult' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='com.yalantis.ucrop.model.ExifInfo']]"
			[Register (".ctor", "(Landroid/graphics/Bitmap;Lcom/yalantis/ucrop/model/ExifInfo;)V", "")]
			public unsafe BitmapWorkerResult (global::Android.Graphics.Bitmap bitmapResult, global::Yalantis.UCropLib.Model.ExifInfo exifInfo)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a Java object is already attached to this peer.
				if (Handle != IntPtr.Zero)
					return;
			
				// Success form: bitmap plus EXIF info; either may be null and is then passed as a
				// null reference.
				const string __id = "(Landroid/graphics/Bitmap;Lcom/yalantis/ucrop/model/ExifInfo;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((bitmapResult == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bitmapResult).Handle);
				__args [1] = new JniArgumentValue ((exifInfo == null) ? IntPtr.Zero : exifInfo.Handle);
				// Creates the Java object, takes ownership of its local reference, then finishes
				// construction; this order is required because finishing works on the handle just
				// set.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				// Holds the bitmap and EXIF wrappers alive until the JNI calls using their handles
				// are done.
				GC.KeepAlive (bitmapResult);
				GC.KeepAlive (exifInfo);
			}
	
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask.BitmapWorkerResult']/constructor[@name='BitmapLoadTask.BitmapWorkerResult' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
			[Register (".ctor", "(Ljava/lang/Exception;)V", "")]
			public unsafe BitmapWorkerResult (global::Java.Lang.Exception bitmapWorkerException)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same already-attached check as the other constructor.
				if (Handle != IntPtr.Zero)
					return;
			
				// Failure form: only the exception is stored; it is cast to Throwable to reach its
				// handle.
				const string __id = "(Ljava/lang/Exception;)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((bitmapWorkerException == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) bitmapWorkerException).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (bitmapWorkerException);
			}
	
		}

		protected override global::Java.Lang.Object DoInBackground (params global::Java.Lang.Object[] @params)
		{
			// Converts the untyped arguments to Void for the typed overload; for example an empty
			// array becomes an empty Void array, while an element of another type throws
			// InvalidCastException.
			return DoInBackground (Array.ConvertAll<global::Java.Lang.Object, global::Java.Lang.Void> (@params, p => (global::Java.Lang.Void) p));
		}

		/// <summary>
		/// All JNI lookups for the task go through this cache, keyed by the task's Java class name.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/yalantis/ucrop/task/BitmapLoadTask", typeof (BitmapLoadTask));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Report the task's Java class and managed type to the base runtime.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when Java creates or passes an existing task and .NET only needs a wrapper.
		/// </summary>
		protected BitmapLoadTask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask']/constructor[@name='BitmapLoadTask' and count(parameter)=6 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='android.net.Uri'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='com.yalantis.ucrop.callback.BitmapLoadCallback']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/net/Uri;Landroid/net/Uri;IILcom/yalantis/ucrop/callback/BitmapLoadCallback;)V", "")]
		public unsafe BitmapLoadTask (global::Android.Content.Context context, global::Android.Net.Uri inputUri, global::Android.Net.Uri outputUri, int requiredWidth, int requiredHeight, global::Yalantis.UCropLib.Callback.IBitmapLoadCallback loadCallback)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Avoids creating a second Java task when a Java object is already attached.
			if (Handle != IntPtr.Zero)
				return;
		
			const string __id = "(Landroid/content/Context;Landroid/net/Uri;Landroid/net/Uri;IILcom/yalantis/ucrop/callback/BitmapLoadCallback;)V";
			// Six slots, in the Java constructor's parameter order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((inputUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) inputUri).Handle);
			__args [2] = new JniArgumentValue ((outputUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputUri).Handle);
			// Width and height are plain ints passed by value, so unlike the object arguments they
			// need no handle and are not kept alive afterwards.
			__args [3] = new JniArgumentValue (requiredWidth);
			__args [4] = new JniArgumentValue (requiredHeight);
			// A null callback is passed to Java as a null reference.
			__args [5] = new JniArgumentValue ((loadCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) loadCallback).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
			// Takes ownership of the new Java object's local reference before the construction is
			// finished.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			// Keeps the four object arguments reachable until the JNI calls that read their
			// handles have returned.
			GC.KeepAlive (context);
			GC.KeepAlive (inputUri);
			GC.KeepAlive (outputUri);
			GC.KeepAlive (loadCallback);
		}
	
		static Delegate cb_doInBackground_arrayLjava_lang_Void_;
		/// <summary>
		/// Creates the delegate for Java's doInBackground on first request and reuses it
		/// afterwards.
		/// </summary>
		static Delegate GetDoInBackground_arrayLjava_lang_Void_Handler ()
		{
			if (cb_doInBackground_arrayLjava_lang_Void_ == null)
				cb_doInBackground_arrayLjava_lang_Void_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DoInBackground_arrayLjava_lang_Void_);
			return cb_doInBackground_arrayLjava_lang_Void_;
		}
	
		/// <summary>
		/// Entry point from Java's doInBackground: the task and array are wrapped without
		/// ownership, the overridable method runs, and a fresh local handle to its result is
		/// returned.
		/// </summary>
		static IntPtr n_DoInBackground_arrayLjava_lang_Void_ (IntPtr jnienv, IntPtr native__this, IntPtr native__params)
		{
			global::Yalantis.UCropLib.Tasks.BitmapLoadTask __this = global::Java.Lang.Object.GetObject<global::Yalantis.UCropLib.Tasks.BitmapLoadTask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Void[] @params = (global::Java.Lang.Void[]) JNIEnv.GetArray (native__params, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Void));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DoInBackground (@params));
			// Writes element changes from the managed array back to the Java array Java passed in.
			if (@params != null)
				JNIEnv.CopyArray (@params, native__params);
			return __ret;
		}
	
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask']/method[@name='doInBackground' and count(parameter)=1 and parameter[1][@type='java.lang.Void[]'] and parameter[1][@managedType='Java.Lang.Void[]']]"
		[Register ("doInBackground", "([Ljava/lang/Void;)Lcom/yalantis/ucrop/task/BitmapLoadTask$BitmapWorkerResult;", "GetDoInBackground_arrayLjava_lang_Void_Handler")]
		protected virtual unsafe global::Java.Lang.Object DoInBackground (params global::Java.Lang.Void[] @params)
		{
			// Temporary Java array holding the managed arguments for the call below.
			var __params = JNIEnv.NewArray (@params);
			const string __id = "doInBackground.([Ljava/lang/Void;)Lcom/yalantis/ucrop/task/BitmapLoadTask$BitmapWorkerResult;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (__params);
				// Invokes Java's doInBackground; the returned object is wrapped and its local
				// reference is owned by the wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
					// In all cases, even after an exception, copies results back and frees the
					// temporary array reference; the null test skips this when no arguments were
					// given.
					if (@params != null) {
						JNIEnv.CopyArray (__params, @params);
						JNIEnv.DeleteLocalRef (__params);
					}
					GC.KeepAlive (@params);
			}
		}
	
		static Delegate cb_onPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_;
		/// <summary>
		/// Lazily builds and caches the delegate that Java's onPostExecute is bound to.
		/// </summary>
		static Delegate GetOnPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_Handler ()
		{
			if (cb_onPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_ == null)
				cb_onPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_);
			return cb_onPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_;
		}
	
		/// <summary>
		/// Java's onPostExecute enters here with the result produced by doInBackground.
		/// </summary>
		static void n_OnPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_result)
		{
			global::Yalantis.UCropLib.Tasks.BitmapLoadTask __this = global::Java.Lang.Object.GetObject<global::Yalantis.UCropLib.Tasks.BitmapLoadTask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero handle yields a null result, which reaches the overridable method as null.
			global::Yalantis.UCropLib.Tasks.BitmapLoadTask.BitmapWorkerResult result = global::Java.Lang.Object.GetObject<global::Yalantis.UCropLib.Tasks.BitmapLoadTask.BitmapWorkerResult> (native_result, JniHandleOwnership.DoNotTransfer);
			__this.OnPostExecute (result);
		}
	
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.task']/class[@name='BitmapLoadTask']/method[@name='onPostExecute' and count(parameter)=1 and parameter[1][@type='com.yalantis.ucrop.task.BitmapLoadTask.BitmapWorkerResult']]"
		[Register ("onPostExecute", "(Lcom/yalantis/ucrop/task/BitmapLoadTask$BitmapWorkerResult;)V", "GetOnPostExecute_Lcom_yalantis_ucrop_task_BitmapLoadTask_BitmapWorkerResult_Handler")]
		protected virtual unsafe void OnPostExecute (global::Yalantis.UCropLib.Tasks.BitmapLoadTask.BitmapWorkerResult result)
		{
			const string __id = "onPostExecute.(Lcom/yalantis/ucrop/task/BitmapLoadTask$BitmapWorkerResult;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null result is passed back to Java as a null reference.
			__args [0] = new JniArgumentValue ((result == null) ? IntPtr.Zero : result.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			GC.KeepAlive (result);
		}
	}
}
