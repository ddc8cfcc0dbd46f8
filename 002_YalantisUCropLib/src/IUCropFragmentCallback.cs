using System;
using Android.Runtime;

namespace Yalantis.UCropLib
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.yalantis.ucrop']/interface[@name='UCropFragmentCallback']"
	[Register ("com/yalantis/ucrop/UCropFragmentCallback", "", "Yalantis.UCropLib.IUCropFragmentCallbackInvoker")]
	public interface IUCropFragmentCallback : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop']/interface[@name='UCropFragmentCallback']/method[@name='loadingProgress' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("loadingProgress", "(Z)V", "GetLoadingProgress_ZHandler:Yalantis.UCropLib.IUCropFragmentCallbackInvoker, uCrop")]
		void LoadingProgress (bool showLoader);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.yalantis.ucrop']/interface[@name='UCropFragmentCallback']/method[@name='onCropFinish' and count(parameter)=1 and parameter[1][@type='com.yalantis.ucrop.UCropFragment.UCropResult']]"
		[Register ("onCropFinish", "(Lcom/yalantis/ucrop/UCropFragment$UCropResult;)V", "GetOnCropFinish_Lcom_yalantis_ucrop_UCropFragment_UCropResult_Handler:Yalantis.UCropLib.IUCropFragmentCallbackInvoker, uCrop")]
		void OnCropFinish (UCropFragment.UCropResult result);

	}

}
