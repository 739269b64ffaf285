/*
 * Holds three text fields that GetArEmployeeDataAsync returns from the service.
 */
namespace Housing
{
    public class EmployeeData
    {
        public string ArName { get; set; }
        public string ArDepartment { get; set; }
        public string ArPosition { get; set; }
    }
}
