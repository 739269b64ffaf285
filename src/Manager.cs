namespace Housing
{
    /// <summary>
    /// The signed-in employee's manager as Graph returns it.
    /// </summary>
    public class Manager
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public string Mail { get; set; }
    }
}
