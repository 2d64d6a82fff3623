using System;
using Android.Net;
using Android.Runtime;
using Java.Lang;

namespace EU.Nets.Pia.Wallets {

	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='WalletURLCallback']"
	[global::Android.Runtime.Register ("eu/nets/pia/wallets/WalletURLCallback", "", "EU.Nets.Pia.Wallets.IWalletURLCallbackInvoker")]
	public interface IWalletURLCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='WalletURLCallback']/method[@name='failureWithError' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("failureWithError", "(Ljava/lang/Object;)V", "GetFailureWithError_Ljava_lang_Object_Handler:EU.Nets.Pia.Wallets.IWalletURLCallbackInvoker, PiaSDKBinding")]
		void FailureWithError (Java.Lang.Object error);
	
		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='WalletURLCallback']/method[@name='successWithWalletURL' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("successWithWalletURL", "(Landroid/net/Uri;)V", "GetSuccessWithWalletURL_Landroid_net_Uri_Handler:EU.Nets.Pia.Wallets.IWalletURLCallbackInvoker, PiaSDKBinding")]
		void SuccessWithWalletURL (global::Android.Net.Uri url);
	}
}
