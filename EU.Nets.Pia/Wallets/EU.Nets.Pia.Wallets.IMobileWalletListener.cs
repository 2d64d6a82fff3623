using Android.Runtime;

namespace EU.Nets.Pia.Wallets {

	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='MobileWalletListener']"
	[global::Android.Runtime.Register ("eu/nets/pia/wallets/MobileWalletListener", "", "EU.Nets.Pia.Wallets.IMobileWalletListenerInvoker")]
	public interface IMobileWalletListener : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='MobileWalletListener']/method[@name='onMobileWalletAppSwitchFailure' and count(parameter)=2 and parameter[1][@type='eu.nets.pia.wallets.MobileWallet'] and parameter[2][@type='eu.nets.pia.wallets.MobileWalletError']]"
		[Register ("onMobileWalletAppSwitchFailure", "(Leu/nets/pia/wallets/MobileWallet;Leu/nets/pia/wallets/MobileWalletError;)V", "GetOnMobileWalletAppSwitchFailure_Leu_nets_pia_wallets_MobileWallet_Leu_nets_pia_wallets_MobileWalletError_Handler:EU.Nets.Pia.Wallets.IMobileWalletListenerInvoker, PiaSDKBinding")]
		void OnMobileWalletAppSwitchFailure (EU.Nets.Pia.Wallets.MobileWallet wallet, EU.Nets.Pia.Wallets.MobileWalletError error);
	
		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='MobileWalletListener']/method[@name='onMobileWalletRedirect' and count(parameter)=1 and parameter[1][@type='eu.nets.pia.wallets.MobileWallet']]"
		[Register ("onMobileWalletRedirect", "(Leu/nets/pia/wallets/MobileWallet;)V", "GetOnMobileWalletRedirect_Leu_nets_pia_wallets_MobileWallet_Handler:EU.Nets.Pia.Wallets.IMobileWalletListenerInvoker, PiaSDKBinding")]
		void OnMobileWalletRedirect (EU.Nets.Pia.Wallets.MobileWallet wallet);
	
		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='MobileWalletListener']/method[@name='onMobileWalletRedirectInterrupted' and count(parameter)=1 and parameter[1][@type='eu.nets.pia.wallets.MobileWallet']]"
		[Register ("onMobileWalletRedirectInterrupted", "(Leu/nets/pia/wallets/MobileWallet;)V", "GetOnMobileWalletRedirectInterrupted_Leu_nets_pia_wallets_MobileWallet_Handler:EU.Nets.Pia.Wallets.IMobileWalletListenerInvoker, PiaSDKBinding")]
		void OnMobileWalletRedirectInterrupted (EU.Nets.Pia.Wallets.MobileWallet wallet);
	
	}
}
