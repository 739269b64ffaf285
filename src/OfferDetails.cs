namespace Housing
{
    /// <summary>
    /// Request body for a housing offer.
    /// </summary>
    public class OfferDetails
    {
        public string OfferType { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Address { get; set; }
        public string Description { get; set; }
    }
}
