/*
 * Bundles a service request, unit name, and file bytes and name for CreateServiceRequestAsync.
 */
namespace Housing
{
    public class ServiceToPost
    {
        public HousingService housingSer { get; set; }
        public string unitName { get; set; }
        public byte[] file { get; set; }
        public string fileName { get; set; }
    }
}
