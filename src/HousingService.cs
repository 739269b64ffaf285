/*
 * Models one housing service request, as listed by GetHousingServiceRequestsAsync and carried
 * inside ServiceToPost for submission, with requester details, the target unit, an attached file's
 * name and path, and status fields.
 */
using System;

namespace Housing
{
    public class HousingService
    {
        public int ID { get; set; }
        public string Site { get; set; }
        public string Employee { get; set; }
        public string EnglishName { get; set; }
        public string WorkEmail { get; set; }
        public string Department { get; set; }
        public string Position { get; set; }
        public string ReportedTo { get; set; }
        /// <summary>
        /// Nullable, so a request need not reference a unit.
        /// </summary>
        public int? UnitID { get; set; }
        public string UnitName { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ServiceType { get; set; }
        public string Note { get; set; }
        public string Status { get; set; }
        public string WaitingFor { get; set; }
        public string RejectionReason { get; set; }
        public string MadeBy { get; set; }
        /// <summary>
        /// Nullable, so a missing date stays null rather than a default date.
        /// </summary>
        public DateTime? DateMade { get; set; }
    }
}
