/*
 * Plain data record for a housing request; the unit and dates are nullable so records can lack
 * them.
 */
using System;

namespace Housing
{
    /// <summary>
    /// A housing (reservation) request record, used both for listing requests and inside DataToPost.
    /// </summary>
    public class HousingRegistration
    {
        public int ID { get; set; }
        public string Site { get; set; }
        /// <summary>
        /// SubmitRequest fills this with the employee's HR code (PostalCode).
        /// </summary>
        public string Employee { get; set; }
        public string EnglishName { get; set; }
        public string WorkEmail { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public string ReportedTo { get; set; }
        public int? UnitID { get; set; }
        /// <summary>
        /// SubmitRequest puts the unit ID here as text; the readable unit label goes in
        /// DataToPost.unitName.
        /// </summary>
        public string UnitName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Reason { get; set; }
        public string Status { get; set; }
        public string WaitingFor { get; set; }
        public string RejectionReason { get; set; }
        public string MadeBy { get; set; }
        public DateTime? DateMade { get; set; }
    }
}
