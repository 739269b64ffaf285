namespace Housing
{
    /// <summary>
    /// One entry of the phone directory.
    /// </summary>
    public class PhoneDirectory
    {
        public string DisplayName { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string Company { get; set; }
        public string InternalPhone { get; set; }
        public string Mobile { get; set; }
    }
}
