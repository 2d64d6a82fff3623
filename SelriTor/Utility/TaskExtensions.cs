using System;
using System.Threading.Tasks;

namespace SelriTor.Utility
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Runs the task without waiting for it; an exception goes to the global error handler.
        /// </summary>
        public static async void SafeFireAndForget(this Task task, bool continueOnCapturedContext = false)
        {
            try
            {
                await task.ConfigureAwait(continueOnCapturedContext);
            }
            catch (Exception ex)
            {
                Helper.GlobalErrorTrashing(ex);
            }
        }
    }
}
