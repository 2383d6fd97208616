/*
 * Plain object carrying one customer's key, name, type, contact details and location names. Every
 * property reads or writes its backing field directly, with no validation or conversion. Unlike
 * the DataSet entities, it holds a single record and carries no Serializable attribute.
 */
namespace Lorrolio.CRMS.Entities.CustomerData
{
	public class CustomerDO
	{
		private string _custKey;
		private string _custName;
		/// <summary>
		/// This is the only non-string field, so it reads as 0 rather than null until it is set.
		/// </summary>
		private int _custTypeID;
		private string _custTypeName;
		private string _custAddress;
		private string _custPostCode;
		private string _custPhone;
		private string _custEmail;
		private string _countryName;
		private string _provinceName;
		private string _cityName;

		public string CountryName
		{
			get
			{
				return _countryName;
			}
			set
			{
				_countryName = value;
			}
		}
		public string ProvinceName
		{
			get
			{
				return _provinceName;
			}
			set
			{
				_provinceName = value;
			}
		}
		public string CityName
		{
			get
			{
				return _cityName;
			}
			set
			{
				_cityName = value;
			}
		}

		/// <summary>
		/// The property is spelled Custkey, and callers must use that spelling. The key is held as
		/// a string here, whereas the comment table stores its customer key as Int32.
		/// </summary>
		public string Custkey
		{
			get 
			{
				return _custKey;
			}
			set
			{
				_custKey = value;
			}
		}
		public string CustName
		{
			get 
			{
				return _custName;
			}
			set
			{
				_custName = value;
			}
		}
		public int CustTypeID
		{
			get 
			{
				return _custTypeID;
			}
			set
			{
				_custTypeID = value;
			}
		}
		public string CustTypeName
		{
			get 
			{
				return _custTypeName;
			}
			set
			{
				_custTypeName = value;
			}
		}
		public string CustAddress
		{
			get 
			{
				return _custAddress;
			}
			set
			{
				_custAddress = value;
			}
		}
		/// <summary>
		/// PostCode is backed by _custPostCode even though the property name has no Cust prefix.
		/// </summary>
		public string PostCode
		{
			get 
			{
				return _custPostCode;
			}
			set
			{
				_custPostCode = value;
			}
		}
		public string CustPhone
		{
			get 
			{
				return _custPhone;
			}
			set
			{
				_custPhone = value;
			}
		}
		public string CustEmail
		{
			get 
			{
				return _custEmail;
			}
			set
			{
				_custEmail = value;
			}
		}
		/// <summary>
		/// No field is required, so a new instance has null strings and a type ID of 0.
		/// </summary>
		public CustomerDO()
		{
		}
	}
}
