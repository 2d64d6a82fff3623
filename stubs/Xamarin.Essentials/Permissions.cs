// Stand-in for Xamarin.Essentials' Permissions: the phone's run-time permissions. A permission starts
// out not asked (Unknown); when the app asks, the user gives the answer set in UserAnswer.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// This stub has only three statuses, while the Xamarin.Essentials enum also has Disabled and
    /// Restricted, so code here never receives those two.
    /// </summary>
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>()
            where TPermission : BasePermission, new()
            => new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>()
            where TPermission : BasePermission, new()
            => new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class LocationWhenInUse : BasePermission
        {
            public static PermissionStatus Status { get; set; } = PermissionStatus.Unknown;

            public static PermissionStatus UserAnswer { get; set; } = PermissionStatus.Granted;

            public override Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(Status);

            public override Task<PermissionStatus> RequestAsync()
            {
                if (Status != PermissionStatus.Granted)
                    Status = UserAnswer;
                return Task.FromResult(Status);
            }
        }
    }
}
