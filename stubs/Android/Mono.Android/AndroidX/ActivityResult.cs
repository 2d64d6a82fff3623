// Compile-only stand-in for the AndroidX activity types (Xamarin.AndroidX.Activity and AppCompat bindings)
// that the Android head (SelriTor.Android) and the Nets PiA SDK binding use: the activity-result API and the activity
// classes FormsAppCompatActivity derives from. Nothing here runs Java: registering or launching throws.
using Android.Runtime;
using Java.Interop;

namespace AndroidX.Activity.Result
{
    public interface IActivityResultCallback : IJavaObject
    {
        void OnActivityResult(Java.Lang.Object result);
    }

    public abstract class ActivityResultLauncher : Java.Lang.Object
    {
        public virtual void Launch(Java.Lang.Object input) => throw JniPeerMembers.NoJava();
    }
}

namespace AndroidX.Activity.Result.Contract
{
    public abstract class ActivityResultContract : Java.Lang.Object
    {
    }
}

namespace AndroidX.Activity
{
    public class ComponentActivity : Android.App.Activity
    {
        public Result.ActivityResultLauncher RegisterForActivityResult(Result.Contract.ActivityResultContract contract, Result.IActivityResultCallback callback) => throw JniPeerMembers.NoJava();
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Activity.ComponentActivity
    {
    }
}
