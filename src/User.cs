namespace Housing
{
    /// <summary>
    /// The signed-in employee's Graph profile, plus the Arabic names that the housing service adds.
    /// </summary>
    public class User
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public string GivenName { get; set; }
        public string Surname { get; set; }
        public string Mail { get; set; }
        public string UserPrincipalName { get; set; }
        public string JobTitle { get; set; }
        public string Department { get; set; }
        public string CompanyName { get; set; }
        public string MobilePhone { get; set; }
        public string OfficeLocation { get; set; }
        /// <summary>
        /// The employee's HR code.
        /// </summary>
        public string PostalCode { get; set; }
        public OnPremisesExtensionAttributes OnPremisesExtensionAttributes { get; set; }
        public string ArName { get; set; }
        public string ArDepartment { get; set; }
        public string ArPosition { get; set; }
    }
}
