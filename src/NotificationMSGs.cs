using System;

namespace Housing
{
    /// <summary>
    /// A notification message shown in the notifications tab.
    /// </summary>
    public class NotificationMSGs
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public DateTime SentAt { get; set; }
    }
}
