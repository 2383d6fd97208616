using System;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 客户市场数据层面
    /// </summary>
    public class DictionaryDA
    {
        public static SqlHelper database = SqlHelper.GetInstance();
        #region 编辑用SQL
        /// <summary>
        /// 国家表
        /// </summary>
        public static readonly string COUNTRY_SQL = "SELECT COUNTRY_ID,COUNTRY,PY_CODE,COUNTRY_CODE FROM DICT_COUNTRIES";
        public static readonly string COUNTRY_ALL_SQL = "SELECT * FROM DICT_COUNTRIES";
        public static readonly string PROVINDER_ALL_SQL = "SELECT * FROM DICT_PROVINCES";
        public static readonly string CITY_ALL_SQL = "SELECT * FROM DICT_CITIES";
        /// <summary>
        /// 省份表
        /// </summary>
        public static readonly string PROVINCE_SQL = "SELECT PROVINCE_ID,PROVINCE,COUNTRY_ID,PY_CODE FROM DICT_PROVINCES";
        /// <summary>
        /// 根据国家id查询省份信息
        /// </summary>
        public static readonly string PROVINCE_COUNTRY_SQL = "SELECT PROVINCE_ID,PROVINCE,COUNTRY_ID,PY_CODE FROM DICT_PROVINCES WHERE COUNTRY_ID={0}";
        /// <summary>
        /// 查询所有城市信息
        /// </summary>
        public static readonly string CITY_SQL = "SELECT CITY_ID,CITY,PY_CODE,COUNTRY_ID,PROVINCE_ID,AREA_Code,ZIP FROM DICT_CITIES";
        /// <summary>
        /// 通过城市Id查询城市信息
        /// </summary>
        public static readonly string SPECIAL_CITY_SQL = "SELECT CITY_ID,CITY,PY_CODE,COUNTRY_ID,PROVINCE_ID,AREA_Code,ZIP FROM DICT_CITIES WHERE CITY_ID = {0}";
        /// <summary>
        /// 通过省份id查询城市信息
        /// </summary>
        public static readonly string CITY_PROVINCE_SQL = "SELECT CITY_ID,CITY,PY_CODE,COUNTRY_ID,PROVINCE_ID,AREA_Code,ZIP FROM DICT_CITIES WHERE PROVINCE_ID={0}";
        #endregion

        /// <summary>
        /// 查询所有国家信息
        /// </summary>
        /// <returns></returns>
        public DictCountryData GetAllCountries()
        {
            DictCountryData countries = new DictCountryData();

            database.LoadData(COUNTRY_ALL_SQL, countries, "DICT_COUNTRIES");

            return countries;
        }
        /// <summary>
        /// 查询所有省份信息
        /// </summary>
        /// <returns></returns>
        public DictProvinceData GetAllProvinders()
        {
            DictProvinceData provines = new DictProvinceData();

            database.LoadData(PROVINDER_ALL_SQL, provines, "DICT_PROVINCES");

            return provines;
        }
        /// <summary>
        /// 查询所有城市信息
        /// </summary>
        /// <returns></returns>
        public DictCityData GetAllCities()
        {
            DictCityData cities = new DictCityData();

            database.LoadData(CITY_ALL_SQL, cities, "DICT_CITIES");

            return cities;
        }
        /// <summary>
        /// 查询国家信息
        /// </summary>
        /// <returns></returns>
        public DictCountryData GetCountryList()
        {
            DictCountryData countries = new DictCountryData();

            database.LoadData(COUNTRY_SQL, countries, "DICT_COUNTRIES");

            return countries;
        }
        /// <summary>
        /// 查询所有省份信息
        /// </summary>
        /// <returns></returns>
        public DictProvinceData GetProvinceList()
        {
            DictProvinceData provines = new DictProvinceData();

            database.LoadData(PROVINCE_SQL, provines, "DICT_PROVINCES");

            return provines;
        }
        /// <summary>
        /// 根据国家id查询省份列表
        /// </summary>
        /// <param name="countryID"></param>
        /// <returns></returns>
        public DictProvinceData GetProvinceListByCountryID(string countryID)
        {
            DictProvinceData provines = new DictProvinceData();
            object obj;
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT COUNTRY_ID FROM DICT_COUNTRIES WHERE COUNTRY_CODE=@COUNTRY_CODE", conn);
                cmd.Parameters.AddWithValue("@COUNTRY_CODE", countryID);
                obj = cmd.ExecuteScalar();
            }
            finally
            {
                conn.Close();
            }
            if (obj != null)
            {
                countryID = Convert.ToString(obj);
                database.LoadData(string.Format(PROVINCE_COUNTRY_SQL, countryID), provines, "DICT_PROVINCES");
                return provines;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 查询城市列表
        /// </summary>
        /// <returns></returns>
        public DictCityData GetCityList()
        {
            DictCityData cities = new DictCityData();

            database.LoadData(CITY_SQL, cities, "DICT_CITIES");

            return cities;
        }
        /// <summary>
        /// 根据省份id查询城市列表
        /// </summary>
        /// <param name="provinceID"></param>
        /// <returns></returns>
        public DictCityData GetCityListByProvinceID(int provinceID)
        {
            DictCityData cities = new DictCityData();
            database.LoadData(string.Format(CITY_PROVINCE_SQL, provinceID), cities, "DICT_CITIES");
            return cities;
        }
        /// <summary>
        /// 查询出指定的城市
        /// </summary>
        /// <param name="cityID"></param>
        /// <returns></returns>
        public DictCityData GetCityByCityID(int cityID)
        {
            DictCityData cities = new DictCityData();
            database.LoadData(string.Format(SPECIAL_CITY_SQL, cityID), cities, "DICT_CITIES");
            return cities;
        }
    }
}
