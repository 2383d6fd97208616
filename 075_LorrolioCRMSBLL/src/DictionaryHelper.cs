using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities.CustomerData;

namespace Lorrolio.CRMS.BLL
{
    /// <summary>
    /// 基础数据辅助类
    /// </summary>
    public class DictionaryHelper
    {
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
    }
}
