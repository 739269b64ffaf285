namespace Housing.Models
{
    /// <summary>
    /// A kind of housing that can be offered to the company, with its tile icon.
    /// </summary>
    public class Offer
    {
        public string Type { get; set; }
        public string Icon { get; set; }
    }
}
