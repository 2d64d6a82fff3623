/*
 * Bridges an AndroidX activity result into a managed handler: the result object is cast to
 * ProcessResult and passed to the delegate given at construction.
 */
using System;
using AndroidX.Activity.Result;
using Android.App;
using Android.OS;
using EU.Nets.Pia;

namespace SelriTor.Droid
{
    public class PiaActivityResultCallback : Java.Lang.Object, IActivityResultCallback
    {
        private Action<ProcessResult> onProcessResult;

        public PiaActivityResultCallback(Action<ProcessResult> onProcessResul)
        {
            onProcessResult = onProcessResul;
        }

        public void OnActivityResult(Java.Lang.Object p0)
        {
            onProcessResult((ProcessResult)p0);
        }
    }
}
