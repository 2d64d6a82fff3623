using Android.Runtime;

namespace EU.Nets.Pia.Wallets {

	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='WalletPaymentRegistration']"
	[global::Android.Runtime.Register ("eu/nets/pia/wallets/WalletPaymentRegistration", "", "EU.Nets.Pia.Wallets.IWalletPaymentRegistrationInvoker")]
	public interface IWalletPaymentRegistration : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
		// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.wallets']/interface[@name='WalletPaymentRegistration']/method[@name='registerPayment' and count(parameter)=1 and parameter[1][@type='eu.nets.pia.wallets.WalletURLCallback']]"
		[Register ("registerPayment", "(Leu/nets/pia/wallets/WalletURLCallback;)V", "GetRegisterPayment_Leu_nets_pia_wallets_WalletURLCallback_Handler:EU.Nets.Pia.Wallets.IWalletPaymentRegistrationInvoker, PiaSDKBinding")]
		void RegisterPayment (EU.Nets.Pia.Wallets.IWalletURLCallback callbackWithWalletURL);
	
	}
}
