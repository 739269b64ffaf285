/*
 * Plain holder for three string properties, extensionAttribute1 through extensionAttribute3.
 */
using Newtonsoft.Json;

namespace Housing
{
    public class OnPremisesExtensionAttributes
    {
        public string extensionAttribute1 { get; set; }
        public string extensionAttribute2 { get; set; }
        public string extensionAttribute3 { get; set; }
    }
}
