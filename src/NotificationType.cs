/*
 * Lists five notification kinds as a plain integer-backed enum.
 */
namespace Housing
{
    public enum NotificationType
    {
        /// <summary>
        /// Value zero, so Confirmation is the default.
        /// </summary>
        Confirmation,
        Notification,
        Success,
        Error,
        Warning
    }
    
}
