/*
 * Plain data holder with nine read-write properties, each backed by its own private field. Nothing
 * here validates, trims or defaults the values.
 */
namespace Lorrolio.CRMS.Common
{
    /// <summary>
    /// An employee with the names of its department and job, as Employee.GetEmployeeExtendById
    /// reads it; the employee pickers hand it over in Session["EmployeeExtend"].
    /// </summary>
    public class EmployeeExtend
    {
        /// <summary>
        /// String fields start as null and Job starts at 0 until they are set.
        /// </summary>
        private string _employeeId;

        public string EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// DepartId and DepartText form a pair: the department's id and its display name.
        /// </summary>
        private string _departId;

        public string DepartId
        {
            get { return _departId; }
            set { _departId = value; }
        }

        private string _departText;

        public string DepartText
        {
            get { return _departText; }
            set { _departText = value; }
        }

        /// <summary>
        /// Job is numeric while DepartId is a string; JobText carries its display text.
        /// </summary>
        private int _job;

        public int Job
        {
            get { return _job; }
            set { _job = value; }
        }

        private string _jobText;

        public string JobText
        {
            get { return _jobText; }
            set { _jobText = value; }
        }

        private string _phone;

        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        private string _address;

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private string _email;

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }
    }
}
