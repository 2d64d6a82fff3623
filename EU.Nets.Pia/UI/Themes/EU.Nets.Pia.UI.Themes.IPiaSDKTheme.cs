using Android.Runtime;

namespace EU.Nets.Pia.UI.Themes {

	// Metadata.xml XPath interface reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']"
	[global::Android.Runtime.Register ("eu/nets/pia/ui/themes/PiaSDKTheme", "", "EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker")]
	public interface IPiaSDKTheme : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {
	
		/// <summary>
		/// Each colour is a packed 32-bit Android colour int ("()I" / "(I)V" in the JNI
		/// signatures). Alpha is in the top byte, so opaque colours read as negative C# ints. For
		/// example, opaque white 0xFFFFFFFF is -1. Use unchecked casts or
		/// Android.Graphics.Color.ToArgb() rather than expecting positive values.
		/// </summary>
		int BackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getBackgroundColor' and count(parameter)=0]"
			[Register ("getBackgroundColor", "()I", "GetGetBackgroundColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setBackgroundColor", "(I)V", "GetSetBackgroundColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// Getter and setter map separately to the Java getButtonBackgroundColor and
		/// setButtonBackgroundColor. Renaming the C# property is safe, but the Register names and
		/// signatures must match the Java methods exactly, or the JNI lookup fails at run time.
		/// </summary>
		int ButtonBackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getButtonBackgroundColor' and count(parameter)=0]"
			[Register ("getButtonBackgroundColor", "()I", "GetGetButtonBackgroundColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setButtonBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setButtonBackgroundColor", "(I)V", "GetSetButtonBackgroundColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// Java has no unsigned int, so any value passed to a setter crosses JNI unchanged. There
		/// is no range check on either side of this binding, and any int is accepted.
		/// </summary>
		int ButtonTextColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getButtonTextColor' and count(parameter)=0]"
			[Register ("getButtonTextColor", "()I", "GetGetButtonTextColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setButtonTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setButtonTextColor", "(I)V", "GetSetButtonTextColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// The CardIO properties, and the ones that follow, are plain int pairs like the rest. The
		/// binding treats every colour identically and keeps no state of its own; reads and writes
		/// always go to the Java object.
		/// </summary>
		int CardIOBackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getCardIOBackgroundColor' and count(parameter)=0]"
			[Register ("getCardIOBackgroundColor", "()I", "GetGetCardIOBackgroundColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setCardIOBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCardIOBackgroundColor", "(I)V", "GetSetCardIOBackgroundColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int CardIOButtonBackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getCardIOButtonBackgroundColor' and count(parameter)=0]"
			[Register ("getCardIOButtonBackgroundColor", "()I", "GetGetCardIOButtonBackgroundColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setCardIOButtonBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCardIOButtonBackgroundColor", "(I)V", "GetSetCardIOButtonBackgroundColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int CardIOButtonTextColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getCardIOButtonTextColor' and count(parameter)=0]"
			[Register ("getCardIOButtonTextColor", "()I", "GetGetCardIOButtonTextColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setCardIOButtonTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCardIOButtonTextColor", "(I)V", "GetSetCardIOButtonTextColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// A frame colour with zero alpha still goes through as a valid int. Nothing here stops a
		/// fully transparent value being set.
		/// </summary>
		int CardIOPreviewFrameColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getCardIOPreviewFrameColor' and count(parameter)=0]"
			[Register ("getCardIOPreviewFrameColor", "()I", "GetGetCardIOPreviewFrameColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setCardIOPreviewFrameColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCardIOPreviewFrameColor", "(I)V", "GetSetCardIOPreviewFrameColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int CardIOTextColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getCardIOTextColor' and count(parameter)=0]"
			[Register ("getCardIOTextColor", "()I", "GetGetCardIOTextColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setCardIOTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCardIOTextColor", "(I)V", "GetSetCardIOTextColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int LabelTextColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getLabelTextColor' and count(parameter)=0]"
			[Register ("getLabelTextColor", "()I", "GetGetLabelTextColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setLabelTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setLabelTextColor", "(I)V", "GetSetLabelTextColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int SwitchOffTintColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getSwitchOffTintColor' and count(parameter)=0]"
			[Register ("getSwitchOffTintColor", "()I", "GetGetSwitchOffTintColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setSwitchOffTintColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSwitchOffTintColor", "(I)V", "GetSetSwitchOffTintColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int SwitchOnTintColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getSwitchOnTintColor' and count(parameter)=0]"
			[Register ("getSwitchOnTintColor", "()I", "GetGetSwitchOnTintColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setSwitchOnTintColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSwitchOnTintColor", "(I)V", "GetSetSwitchOnTintColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int SwitchThumbColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getSwitchThumbColor' and count(parameter)=0]"
			[Register ("getSwitchThumbColor", "()I", "GetGetSwitchThumbColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setSwitchThumbColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSwitchThumbColor", "(I)V", "GetSetSwitchThumbColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int TextFieldBackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTextFieldBackgroundColor' and count(parameter)=0]"
			[Register ("getTextFieldBackgroundColor", "()I", "GetGetTextFieldBackgroundColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTextFieldBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextFieldBackgroundColor", "(I)V", "GetSetTextFieldBackgroundColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int TextFieldBorderColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTextFieldBorderColor' and count(parameter)=0]"
			[Register ("getTextFieldBorderColor", "()I", "GetGetTextFieldBorderColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTextFieldBorderColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextFieldBorderColor", "(I)V", "GetSetTextFieldBorderColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// The error, success and hint colours are independent values. The binding does not derive
		/// one from another, so each must be set on its own if all three should change.
		/// </summary>
		int TextFieldErrorColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTextFieldErrorColor' and count(parameter)=0]"
			[Register ("getTextFieldErrorColor", "()I", "GetGetTextFieldErrorColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTextFieldErrorColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextFieldErrorColor", "(I)V", "GetSetTextFieldErrorColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int TextFieldHintColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTextFieldHintColor' and count(parameter)=0]"
			[Register ("getTextFieldHintColor", "()I", "GetGetTextFieldHintColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTextFieldHintColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextFieldHintColor", "(I)V", "GetSetTextFieldHintColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int TextFieldSuccessColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTextFieldSuccessColor' and count(parameter)=0]"
			[Register ("getTextFieldSuccessColor", "()I", "GetGetTextFieldSuccessColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTextFieldSuccessColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextFieldSuccessColor", "(I)V", "GetSetTextFieldSuccessColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int TextFieldTextColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTextFieldTextColor' and count(parameter)=0]"
			[Register ("getTextFieldTextColor", "()I", "GetGetTextFieldTextColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTextFieldTextColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTextFieldTextColor", "(I)V", "GetSetTextFieldTextColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int TokenCardCVCLayoutBackgroundColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getTokenCardCVCLayoutBackgroundColor' and count(parameter)=0]"
			[Register ("getTokenCardCVCLayoutBackgroundColor", "()I", "GetGetTokenCardCVCLayoutBackgroundColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setTokenCardCVCLayoutBackgroundColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setTokenCardCVCLayoutBackgroundColor", "(I)V", "GetSetTokenCardCVCLayoutBackgroundColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// The handler names after the colon (for example GetGetToolbarColorHandler) name static
		/// methods on IPiaSDKThemeInvoker in the PiaSDKBinding assembly. Renaming that assembly or
		/// that invoker type breaks every entry here.
		/// </summary>
		int ToolbarColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getToolbarColor' and count(parameter)=0]"
			[Register ("getToolbarColor", "()I", "GetGetToolbarColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setToolbarColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setToolbarColor", "(I)V", "GetSetToolbarColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int ToolbarItemsColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getToolbarItemsColor' and count(parameter)=0]"
			[Register ("getToolbarItemsColor", "()I", "GetGetToolbarItemsColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setToolbarItemsColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setToolbarItemsColor", "(I)V", "GetSetToolbarItemsColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int ToolbarTitleColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getToolbarTitleColor' and count(parameter)=0]"
			[Register ("getToolbarTitleColor", "()I", "GetGetToolbarTitleColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setToolbarTitleColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setToolbarTitleColor", "(I)V", "GetSetToolbarTitleColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int WebViewLoaderColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getWebViewLoaderColor' and count(parameter)=0]"
			[Register ("getWebViewLoaderColor", "()I", "GetGetWebViewLoaderColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setWebViewLoaderColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setWebViewLoaderColor", "(I)V", "GetSetWebViewLoaderColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		int WebViewNavigationBarColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getWebViewNavigationBarColor' and count(parameter)=0]"
			[Register ("getWebViewNavigationBarColor", "()I", "GetGetWebViewNavigationBarColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setWebViewNavigationBarColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setWebViewNavigationBarColor", "(I)V", "GetSetWebViewNavigationBarColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}

		/// <summary>
		/// This is the last property. Adding a property here without adding a matching Java method
		/// and invoker handler produces a type that cannot be created from Java.
		/// </summary>
		int WebViewNavigationBarItemsColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='getWebViewNavigationBarItemsColor' and count(parameter)=0]"
			[Register ("getWebViewNavigationBarItemsColor", "()I", "GetGetWebViewNavigationBarItemsColorHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] get;
			// Metadata.xml XPath method reference: path="/api/package[@name='eu.nets.pia.ui.themes']/interface[@name='PiaSDKTheme']/method[@name='setWebViewNavigationBarItemsColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setWebViewNavigationBarItemsColor", "(I)V", "GetSetWebViewNavigationBarItemsColor_IHandler:EU.Nets.Pia.UI.Themes.IPiaSDKThemeInvoker, PiaSDKBinding")] set;
		}
	
	}
}
