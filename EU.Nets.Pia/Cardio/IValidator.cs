/*
 * Declares a Java validator that is at once an Android input filter and a text watcher, so it can
 * be attached to an editable text field. It reports the current value, whether that value is
 * valid, and whether it has reached full length.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using JavaString = Java.Lang.String;

namespace EU.Nets.Pia.Cardio
{
    [Register("eu/nets/pia/cardio/Validator", "", "EU.Nets.Pia.Cardio.IValidatorInvoker")]
    public interface IValidator : Android.Text.IInputFilter, IJavaObject, IDisposable, IJavaPeerable, Android.Text.ITextWatcher, Android.Text.INoCopySpan
    {
        string Value
        {
            [Register("getValue", "()Ljava/lang/String;", "GetGetValueHandler:EU.Nets.Pia.Cardio.IValidatorInvoker, PiaSDKBinding")]
            get;
        }

        bool IsValid
        {
            [Register("isValid", "()Z", "GetIsValidHandler:EU.Nets.Pia.Cardio.IValidatorInvoker, PiaSDKBinding")]
            get;
        }

        bool HasFullLength
        {
            [Register("hasFullLength", "()Z", "GetHasFullLengthHandler:EU.Nets.Pia.Cardio.IValidatorInvoker, PiaSDKBinding")]
            get;
        }
    }
}
