/*
 * Describes one housing unit as returned by GetMyHousingRestAsync and GetBSRestAsync: an ID, two
 * area name fields, building, apartment, space, guest and display text.
 */
using System.Runtime.CompilerServices;

namespace Housing
{
    public class HousingRest 
    {
        public int ID { get; set; }
        public string Area_EN { get; set; }
        public string Area_AR { get; set; }
        public string BuildingNo { get; set; }
        public string ApartmentNo { get; set; }
        public string Space { get; set; }
        public string Guest { get; set; }
        public string ItemDisplayBinding { get; set; }
    }
}
