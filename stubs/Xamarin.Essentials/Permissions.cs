// Stand-in for Xamarin.Essentials' Permissions: storage reading is asked of the user once and remembered.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted
    }

    public static class Permissions
    {
        /// <summary>
        /// Set by the phone: asks the user the question and returns whether it was allowed.
        /// </summary>
        public static Func<string, Task<bool>> Ask;

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class StorageRead : BasePermission
        {
            /// <summary>
            /// The user's answer, null until asked; cleared to ask again.
            /// </summary>
            public static bool? Answer;

            public override Task<PermissionStatus> CheckStatusAsync()
            {
                return Task.FromResult(Answer == null ? PermissionStatus.Unknown
                    : Answer.Value ? PermissionStatus.Granted : PermissionStatus.Denied);
            }

            public override async Task<PermissionStatus> RequestAsync()
            {
                if (Answer == null && Ask != null)
                {
                    string app = Application.Current?.GetType().GetTypeInfo().Assembly.GetName().Name ?? "the app";
                    Answer = await Ask($"Allow {app} to read your storage?");
                }
                return await CheckStatusAsync();
            }
        }
    }
}
