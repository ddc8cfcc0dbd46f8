using System;
using Android.Runtime;
using Android.Content;
using Android.Graphics;
using Yalantis.UCropLib.Model;
using Java.Lang;

namespace Yalantis.UCropLib.Callback
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='BitmapLoadCallback']"
	[Register ("com/yalantis/ucrop/callback/BitmapLoadCallback", "", "Yalantis.UCropLib.Callback.IBitmapLoadCallbackInvoker")]
	public interface IBitmapLoadCallback : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='BitmapLoadCallback']/method[@name='onBitmapLoaded' and count(parameter)=4 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='com.yalantis.ucrop.model.ExifInfo'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register ("onBitmapLoaded", "(Landroid/graphics/Bitmap;Lcom/yalantis/ucrop/model/ExifInfo;Ljava/lang/String;Ljava/lang/String;)V", "GetOnBitmapLoaded_Landroid_graphics_Bitmap_Lcom_yalantis_ucrop_model_ExifInfo_Ljava_lang_String_Ljava_lang_String_Handler:Yalantis.UCropLib.Callback.IBitmapLoadCallbackInvoker, uCrop")]
		void OnBitmapLoaded (Bitmap bitmap, ExifInfo exifInfo, string imageInputPath, string imageOutputPath);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='BitmapLoadCallback']/method[@name='onFailure' and count(parameter)=1 and parameter[1][@type='java.lang.Exception']]"
		[Register ("onFailure", "(Ljava/lang/Exception;)V", "GetOnFailure_Ljava_lang_Exception_Handler:Yalantis.UCropLib.Callback.IBitmapLoadCallbackInvoker, uCrop")]
		void OnFailure (Java.Lang.Exception bitmapWorkerException);

	}

}
