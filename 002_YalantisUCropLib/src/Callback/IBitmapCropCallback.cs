using System;
using Android.Runtime;
using Android.Net;
using Java.Lang;

namespace Yalantis.UCropLib.Callback
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='BitmapCropCallback']"
	[Register ("com/yalantis/ucrop/callback/BitmapCropCallback", "", "Yalantis.UCropLib.Callback.IBitmapCropCallbackInvoker")]
	public interface IBitmapCropCallback : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='BitmapCropCallback']/method[@name='onBitmapCropped' and count(parameter)=5 and parameter[1][@type='android.net.Uri'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("onBitmapCropped", "(Landroid/net/Uri;IIII)V", "GetOnBitmapCropped_Landroid_net_Uri_IIIIHandler:Yalantis.UCropLib.Callback.IBitmapCropCallbackInvoker, uCrop")]
		void OnBitmapCropped (Android.Net.Uri resultUri, int offsetX, int offsetY, int imageWidth, int imageHeight);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='BitmapCropCallback']/method[@name='onCropFailure' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register ("onCropFailure", "(Ljava/lang/Throwable;)V", "GetOnCropFailure_Ljava_lang_Throwable_Handler:Yalantis.UCropLib.Callback.IBitmapCropCallbackInvoker, uCrop")]
		void OnCropFailure (Throwable newName);
	}
}
