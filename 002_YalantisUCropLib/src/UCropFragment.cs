/*
 * Minimal binding for uCrop's fragment and its nested result type. Each declares only the
 * protected constructor the runtime uses to wrap a Java instance that already exists. Managed code
 * therefore gets instances from Java rather than building them.
 */
using System;
using Android.Runtime;

namespace Yalantis.UCropLib
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop']/class[@name='UCropFragment']"
	[global::Android.Runtime.Register ("com/yalantis/ucrop/UCropFragment", DoNotGenerateAcw=true)]
	public class UCropFragment : global::Android.Support.V4.App.Fragment {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.yalantis.ucrop']/class[@name='UCropFragment.UCropResult']"
		[global::Android.Runtime.Register ("com/yalantis/ucrop/UCropFragment$UCropResult", DoNotGenerateAcw=true)]
		public class UCropResult : global::Java.Lang.Object {

			protected UCropResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		protected UCropFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
