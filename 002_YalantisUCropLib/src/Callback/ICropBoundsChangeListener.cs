using System;
using Android.Runtime;

namespace Yalantis.UCropLib.Callback
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='CropBoundsChangeListener']"
	[Register ("com/yalantis/ucrop/callback/CropBoundsChangeListener", "", "Yalantis.UCropLib.Callback.ICropBoundsChangeListenerInvoker")]
	public interface ICropBoundsChangeListener : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop.callback']/interface[@name='CropBoundsChangeListener']/method[@name='onCropAspectRatioChanged' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("onCropAspectRatioChanged", "(F)V", "GetOnCropAspectRatioChanged_FHandler:Yalantis.UCropLib.Callback.ICropBoundsChangeListenerInvoker, uCrop")]
		void OnCropAspectRatioChanged (float cropRatio);

	}

}
