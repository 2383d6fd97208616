/*
 * Carries one user's identity and organisation details as fourteen strings behind get/set pairs
 * with no logic of their own.
 */
namespace Lorrolio.CRMS.Entities.CustomerData
{
	/// <summary>
	/// Plain holder for the signed-in user: the user row with its role, employee, department and
	/// job names, as UserBA.GetMyUserByID fills it. No validation; fields stay null until set.
	/// </summary>
	public class UserDO
	{
		/// <summary>
		/// Each property reads and writes exactly one of these fields with no trimming or checking,
		/// so a null or empty string that is set comes back unchanged.
		/// </summary>
		private string _userID;
		private string _userName;
		private string _roleID;
		private string _roleName;
		private string _employeeID;
		private string _employeeName;
		/// <summary>
		/// The phone number and its extension are kept apart, and nothing here joins them into one
		/// string.
		/// </summary>
		private string _phoneNo;
		private string _phoneEXT;
		private string _departmantID;
		private string _departmantName;
		private string _jobID;
		private string _jobName;
		private string _address;
		/// <summary>
		/// GroupID is stored independently of RoleID and DepartmantID, and nothing in this class
		/// keeps their values consistent with one another.
		/// </summary>
		private string _groupID;

		/// <summary>
		/// These hand-written properties behave like auto-properties: getting or setting one has no
		/// side effects and touches no other field.
		/// </summary>
		public string UserID
		{
			get
			{
				return _userID;
			}
			set
			{
				_userID = value;
			}
		}
		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				_userName = value;
			}
		}
		public string RoleID
		{
			get
			{
				return _roleID;
			}
			set
			{
				_roleID = value;
			}
		}
		public string RoleName
		{
			get
			{
				return _roleName;
			}
			set
			{
				_roleName = value;
			}
		}
		public string EmployeeID
		{
			get
			{
				return _employeeID;
			}
			set
			{
				_employeeID = value;
			}
		}
		public string EmployeeName
		{
			get
			{
				return _employeeName;
			}
			set
			{
				_employeeName = value;
			}
		}
		public string PhoneNo
		{
			get
			{
				return _phoneNo;
			}
			set
			{
				_phoneNo = value;
			}
		}
		public string PhoneEXT
		{
			get
			{
				return _phoneEXT;
			}
			set
			{
				_phoneEXT = value;
			}
		}
		public string DepartmantID
		{
			get
			{
				return _departmantID;
			}
			set
			{
				_departmantID = value;
			}
		}
		public string DepartmantName
		{
			get
			{
				return _departmantName;
			}
			set
			{
				_departmantName = value;
			}
		}
		public string JobID
		{
			get
			{
				return _jobID;
			}
			set
			{
				_jobID = value;
			}
		}
		public string JobName
		{
			get
			{
				return _jobName;
			}
			set
			{
				_jobName = value;
			}
		}
		public string Address
		{
			get
			{
				return _address;
			}
			set
			{
				_address = value;
			}
		}
		public string GroupID
		{
			get
			{
				return _groupID;
			}
			set
			{
				_groupID = value;
			}
		}
	}
}
