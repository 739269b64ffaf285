/*
 * Pairs a housing registration with a unit name for CreateHousingRequestAsync.
 */
namespace Housing
{
    public class DataToPost
    {
        public HousingRegistration housingReg { get; set; }
        public string unitName { get; set; }
    }
}
