/*
 * Static helpers for the country, province and city reference data. They cover lookups, name
 * checks, sort order and maintenance, and all go through one DictionaryDA shared by every caller.
 * A few steps are done here: names are trimmed before ID lookups, a bool is turned into "1" or
 * "0", direction and ID text are converted before re-sorting, and GetDefault chains country,
 * province and city lookups to pick defaults.
 */
using System.Data;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 基础数据辅助类
    /// </summary>
    public class DictionaryHelper
    {
        /// <summary>
        /// Static, so one data-access object serves every call from every thread in the application
        /// domain.
        /// </summary>
        static DictionaryDA dal = new DictionaryDA();

        #region 获取国家信息
        /// <summary>
        /// 获取国家信息
        /// </summary>
        /// <returns>返回国家信息表</returns>
        public static DictCountryData GetAllCountry()
        {
            return dal.GetAllCountries();
        }

        #endregion

        #region 获取省份信息

        /// <summary>
        /// 获取省份信息
        /// </summary>
        /// <returns>返回省份信息表</returns>
        public static DictProvinceData GetAllProvinder()
        {
            return dal.GetAllProvinders();
        }

        #endregion

        #region 获取城市信息

        /// <summary>
        /// 获取所有城市信息
        /// </summary>
        /// <returns>返回城市信息表</returns>
        public static DictCityData GetAllCity()
        {
            return dal.GetAllCities();
        }

        #endregion

        #region 取得国家列表
        /// <summary>
        /// 取得国家列表
        /// </summary>
        /// <returns>DictCountry结构</returns>
        public static DictCountryData GetCountryList()
        {
            return dal.GetCountryList();
        }
        #endregion

        #region 取得省列表
        /// <summary>
        /// 取得省列表
        /// </summary>
        /// <returns>DictProvince结构</returns>
        public static DictProvinceData GetProvinceList()
        {
            return dal.GetProvinceList();
        }
        #endregion

        #region 根据国家取得省列表
        /// <summary>
        /// 取得省列表
        /// </summary>
        /// <param name="countryID">国家ID</param>
        /// <returns>DictProvince结构</returns>
        public static DictProvinceData GetProvinceListByCountryID(string countryID)
        {
            return dal.GetProvinceListByCountryID(countryID);
        }
        #endregion 

        #region 取得市列表
        /// <summary>
        /// 取得市列表
        /// </summary>
        /// <returns>DictProvince结构</returns>
        public static DictCityData GetCityList()
        {
            return dal.GetCityList();
        }
        #endregion

        #region 根据城市ID取得市列表
        /// <summary>
        /// 根据城市ID取得市列表
        /// </summary>
        /// <param name="cityID">城市ID</param>
        public static DictCityData GetCityListByID(int cityID)
        {
            return dal.GetCityByCityID(cityID);
        }
        #endregion 

        #region 根据POVINCE ID取得市列表
        public static DictCityData GetCityListByProvinceID(int provinceID)
        {
            return dal.GetCityListByProvinceID(provinceID);
        }
        #endregion

        #region 按名称(语言字串)查询国家、省、城市
        /// <summary>
        /// 按名称查询国家 (COUNTRY_ID, Lan_Value)
        /// </summary>
        /// <param name="where">MUTI_LANGUAGE 的条件 (Lan_ID, Lan_Value)</param>
        /// <param name="top">如 " TOP 10 "</param>
        /// <param name="order">排序栏位</param>
        public static DataTable GetCountryListByName(string where, string top, string order)
        {
            return dal.GetCountryListByName(where, top, order);
        }

        /// <summary>
        /// 按名称查询省、直辖市 (PROVINCE_ID, Lan_Value)
        /// </summary>
        public static DataTable GetProviceListByName(string where, string top, string order)
        {
            return dal.GetProvinceListByName(where, top, order);
        }

        /// <summary>
        /// 按名称查询城市 (CITY_ID, Lan_Value)
        /// </summary>
        public static DataTable GetCitiesListByName(string where, string top, string order)
        {
            return dal.GetCityListByName(where, top, order);
        }
        #endregion

        #region 检查国家、省、城市名称
        /// <summary>
        /// 国家名称是否存在：存在时返回国家ID，否则返回空字串
        /// </summary>
        /// <param name="lanID">语言 (LCID)</param>
        public static string ExistCountryName(int lanID, string name)
        {
            // name must not be null, because it is trimmed before the lookup.
            return dal.GetCountryIDByName(lanID, name.Trim());
        }

        /// <summary>
        /// 省、直辖市名称是否存在：存在时返回省ID，否则返回空字串
        /// </summary>
        public static string ExistProvinceName(int lanID, string name)
        {
            return dal.GetProvinceIDByName(lanID, name.Trim());
        }

        /// <summary>
        /// 城市名称是否存在：存在时返回城市ID，否则返回空字串
        /// </summary>
        /// <param name="condition">附加条件，如 " AND PROVINCE_ID=1"</param>
        public static string ExistCityName(int lanID, string name, string condition)
        {
            // condition is passed to the data layer as extra text after the name test.
            return dal.GetCityIDByName(lanID, name.Trim(), condition);
        }

        /// <summary>
        /// 省下是否有城市："1" 有，"0" 没有
        /// </summary>
        public static string ExistsCityInCondition(int provinceID, string condition)
        {
            // Turns the data layer's bool into "1" or "0" for callers that expect text.
            return dal.ExistsCityInProvince(provinceID, condition) ? "1" : "0";
        }
        #endregion

        #region 根据国家ID取得国家
        public static DictCountryData GetCountryByCountryID(int countryID)
        {
            return dal.GetCountryByCountryID(countryID);
        }
        #endregion

        #region 国家、省的维护
        /// <summary>
        /// 所有国家，附加各语言的空白列 (lanSql 如 ",'' as '2052'")
        /// </summary>
        public static DictCountryData GetAllCountry(string lanSql)
        {
            // lanSql is passed through unchanged as extra columns.
            return dal.GetAllCountries(lanSql);
        }

        /// <summary>
        /// 省、直辖市，附加各语言的空白列与条件 (如 " AND COUNTRY_ID=1")
        /// </summary>
        public static DictProvinceData GetAllProvinder(string lanSql, string condition)
        {
            return dal.GetAllProvinders(lanSql, condition);
        }

        public static bool ExistCountry(int countryID)
        {
            return dal.ExistCountry(countryID);
        }

        public static bool ExistProvince(int provinceID)
        {
            return dal.ExistProvince(provinceID);
        }

        public static bool AllowDeleteCountry(int countryID)
        {
            return dal.AllowDeleteCountry(countryID);
        }

        public static bool AllowDeleteProvince(int provinceID)
        {
            return dal.AllowDeleteProvince(provinceID);
        }

        public static bool DeleteCountrys(int[] countryIDs)
        {
            return dal.DeleteCountries(countryIDs);
        }

        public static bool DeleteProvinders(int[] provinceIDs)
        {
            return dal.DeleteProvinces(provinceIDs);
        }

        public static bool IsExistSameCountryName(string lanKey, int lanID, string name)
        {
            return dal.IsExistSameCountryName(lanKey, lanID, name);
        }

        /// <summary>
        /// 新增国家：返回 1 成功；countryID 返回新编号
        /// </summary>
        public static int InsertCountry(string country, string pyCode, string countryCode, ref int countryID)
        {
            // countryID is passed by ref so the data layer can return the new ID in it.
            return dal.InsertCountry(country, pyCode, countryCode, ref countryID);
        }

        /// <summary>
        /// 修改国家：返回 1 成功
        /// </summary>
        public static int UpdateCountry(int countryID, string pyCode, string countryCode)
        {
            return dal.UpdateCountry(countryID, pyCode, countryCode);
        }
        #endregion

        #region 区域排序
        /// <summary>
        /// 区域上移、下移
        /// </summary>
        /// <param name="regionType">1 国家，2 省，3 城市</param>
        /// <param name="id">区域ID</param>
        /// <param name="direction">1 上移，0 下移</param>
        /// <returns>修改的笔数</returns>
        public static int UpdateRegionSort(string regionType, string id, string direction)
        {
            // regionType and id are converted with Method.FixToInt. direction counts as up only
            // when it is "1" after trimming; any other text means down.
            return dal.UpdateRegionSort(Method.FixToInt(regionType), Method.FixToInt(id), direction.Trim() == "1");
        }
        #endregion

        #region 城市的维护
        /// <summary>
        /// 城市，附加各语言的空白列 (langSql 如 ",'' as '2052'") 与条件 (如 " AND COUNTRY_ID=1")
        /// </summary>
        public static DictCityData GetAllCities(string langSql, string condition)
        {
            return dal.GetAllCities(langSql, condition);
        }

        public static bool ExistCity(int cityID)
        {
            return dal.ExistCity(cityID);
        }

        public static bool AllowDeleteCity(int cityID)
        {
            return dal.AllowDeleteCity(cityID);
        }

        public static bool DeleteCities(int[] cityIDs)
        {
            return dal.DeleteCities(cityIDs);
        }

        /// <summary>
        /// 同一国家、省的另一个城市在该语言下是否已有同样的名称
        /// </summary>
        public static bool IsExistSameCityName(string lanKey, int lanID, string name, int countryID, int provinceID)
        {
            return dal.IsExistSameCityName(lanKey, lanID, name, countryID, provinceID);
        }

        /// <summary>
        /// 新增城市：返回 1 成功；cityID 返回新编号
        /// </summary>
        public static int InsertCity(string city, string pyCode, int countryID, int provinceID, string areaCode, string zip, out int cityID)
        {
            // cityID is an out parameter that the data layer fills with the new city's ID.
            return dal.InsertCity(city, pyCode, countryID, provinceID, areaCode, zip, out cityID);
        }

        /// <summary>
        /// 修改城市：返回 1 成功
        /// </summary>
        public static int UpdateCity(int cityID, string pyCode, int countryID, int provinceID, string areaCode, string zip)
        {
            return dal.UpdateCity(cityID, pyCode, countryID, provinceID, areaCode, zip);
        }

        /// <summary>
        /// 新地址的默认国家、省、城市：国家列表的第一个国家，其第一个省，该省的第一个城市
        /// </summary>
        public static void GetDefault(System.Web.UI.HtmlControls.HtmlInputHidden country, System.Web.UI.HtmlControls.HtmlInputHidden province, System.Web.UI.HtmlControls.HtmlInputHidden city)
        {
            // Each step reads the first row of the previous step's result, so the order country,
            // then province, then city is required.
            DictCountryData countries = GetAllCountry();
            if (countries != null && countries.Tables.Count > 0 && countries.Tables[0].Rows.Count > 0)
            {
                // With no countries, country.Value keeps whatever it held before and is still used
                // for the province lookup.
                country.Value = countries.Tables[0].Rows[0]["COUNTRY_ID"].ToString();
            }
            // The province lookup uses the country hidden field's current value, whether or not it
            // was just set.
            DictProvinceData provinces = GetProvinceListByCountryID(country.Value);
            if (provinces != null && provinces.Tables.Count > 0 && provinces.Tables[0].Rows.Count > 0)
            {
                province.Value = provinces.Tables[0].Rows[0]["PROVINCE_ID"].ToString();
            }
            // The province value is converted with Method.FixToInt before the city lookup; if no
            // province was found, the field's earlier value is used.
            DictCityData cities = GetCityListByProvinceID(Method.FixToInt(province.Value));
            if (cities != null && cities.Tables.Count > 0 && cities.Tables[0].Rows.Count > 0)
            {
                city.Value = cities.Tables[0].Rows[0]["CITY_ID"].ToString();
            }
        }
        #endregion

        #region 省的维护
        public static DictProvinceData GetProvinceByProvinceID(int provinceID)
        {
            return dal.GetProvinceByProvinceID(provinceID);
        }

        /// <summary>
        /// 同一国家的另一个省在该语言下是否已有同样的名称
        /// </summary>
        public static bool IsExistSameProvinceName(string lanKey, int lanID, string name, int countryID)
        {
            return dal.IsExistSameProvinceName(lanKey, lanID, name, countryID);
        }

        /// <summary>
        /// 新增省：返回 1 成功；provinceID 返回新编号
        /// </summary>
        public static int InsertProvinder(int countryID, string province, string pyCode, out int provinceID)
        {
            // provinceID is an out parameter filled with the new province's ID.
            return dal.InsertProvince(countryID, province, pyCode, out provinceID);
        }

        /// <summary>
        /// 修改省：返回 1 成功
        /// </summary>
        public static int UpdateProvinder(int provinceID, string pyCode, int countryID)
        {
            return dal.UpdateProvince(provinceID, pyCode, countryID);
        }
        #endregion
    }
}
