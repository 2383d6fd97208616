/*
 * Reads and maintains the country, province and city dictionary tables and the names they keep in
 * MUTI_LANGUAGE, all through the static SqlHelper shared by every instance. Readers fill typed
 * datasets or DataTables. Lookups, existence checks and duplicate checks go through FirstValue,
 * which returns the first cell as text or an empty string, and the boolean methods compare that
 * text with "0". Delete methods remove a row's language strings before the row itself, because the
 * subquery that finds the Lan_Key reads the dictionary row. UpdateRegionSort reads the current
 * row, finds its neighbour in PY_CODE order under the same parent, and swaps the two codes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Lorrolio.CRMS.Common;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.CustomerData;
using static Lorrolio.CRMS.Common.SqlHelperExtensions;

namespace Lorrolio.CRMS.DAL.CustomerResource
{
    /// <summary>
    /// 客户市场数据层面
    /// </summary>
    public class DictionaryDA
    {
        /// <summary>
        /// One static helper serves every DictionaryDA instance and the static FirstValue, so any
        /// state it holds is shared by all callers.
        /// </summary>
        public static SqlHelper database = SqlHelper.GetInstance();
        #region 编辑用SQL
        /// <summary>
        /// 国家表
        /// </summary>
        public static readonly string COUNTRY_SQL = "SELECT COUNTRY_ID,COUNTRY,PY_CODE,COUNTRY_CODE FROM DICT_COUNTRIES";
        /// <summary>
        /// These three select every column, unlike COUNTRY_SQL, PROVINCE_SQL and CITY_SQL, which
        /// name a fixed column list.
        /// </summary>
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

            // The third argument names the table inside the dataset that receives the rows; with
            // no countries the dataset is returned with that table empty.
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

            // Same pattern as GetAllCountries, with every DICT_PROVINCES column and no filter or
            // order.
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

            // Loads every city row with all columns; there is no paging, so the whole table is
            // read on each call.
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

            // Same table as GetAllCountries, but only the four columns in COUNTRY_SQL reach the
            // dataset.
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

            // Only PROVINCE_ID, PROVINCE, COUNTRY_ID and PY_CODE are loaded, for all countries.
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
            // The helper's connection is opened here for the scalar check and closed in the
            // finally block, so it is released even when ExecuteScalar throws.
            SqlConnection conn = database.Conn as SqlConnection;
            conn.Open();
            try
            {
                // This checks the caller's text against the table through a parameter;
                // ExecuteScalar yields null when no country has that id.
                SqlCommand cmd = new SqlCommand("SELECT COUNTRY_ID FROM DICT_COUNTRIES WHERE COUNTRY_ID=@COUNTRY_CODE", conn);
                cmd.Parameters.AddWithValue("@COUNTRY_CODE", countryID);
                obj = cmd.ExecuteScalar();
            }
            finally
            {
                conn.Close();
            }
            if (obj != null)
            {
                // countryID is replaced by the value read back from the table, so the text
                // formatted into PROVINCE_COUNTRY_SQL is the stored COUNTRY_ID. For example, "5"
                // matching country 5 becomes "WHERE COUNTRY_ID=5".
                countryID = Convert.ToString(obj);
                database.LoadData(string.Format(PROVINCE_COUNTRY_SQL, countryID), provines, "DICT_PROVINCES");
                return provines;
            }
            else
            {
                // An unknown country gives null rather than an empty dataset, so callers must test
                // for null before using the result.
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

            // Loads every city with the seven columns in CITY_SQL, across all provinces.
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
            // provinceID is an int, so string.Format can only write digits into the placeholder,
            // e.g. 12 gives "WHERE PROVINCE_ID=12". No match leaves the table empty.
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
            // Same formatting as GetCityListByProvinceID, keyed on CITY_ID. An unknown id returns
            // a dataset with an empty DICT_CITIES table, not null.
            database.LoadData(string.Format(SPECIAL_CITY_SQL, cityID), cities, "DICT_CITIES");
            return cities;
        }

        /// <summary>
        /// 按名称(语言字串)查询国家 (COUNTRY_ID, Lan_Value)；where 为 MUTI_LANGUAGE 的条件 (Lan_ID, Lan_Value)
        /// </summary>
        public DataTable GetCountryListByName(string where, string top, string order)
        {
            DataTable dt;
            // top, where and order are pasted into the statement as SQL text. top may be empty or
            // like "TOP 10", but where and order must be non-empty because "WHERE" and "ORDER BY"
            // are always written. The join yields one row per language string of each country
            // unless where narrows Lan_ID.
            database.LoadData("SELECT " + top + " C.COUNTRY_ID, C.COUNTRY_CODE, L.Lan_Value FROM DICT_COUNTRIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.COUNTRY WHERE " + where + " ORDER BY " + order, out dt);
            return dt;
        }

        /// <summary>
        /// 按名称(语言字串)查询省、直辖市 (PROVINCE_ID, COUNTRY_ID, Lan_Value)
        /// </summary>
        public DataTable GetProvinceListByName(string where, string top, string order)
        {
            DataTable dt;
            // Same text-building rules as GetCountryListByName; the names come from MUTI_LANGUAGE
            // rows keyed by P.PROVINCE.
            database.LoadData("SELECT " + top + " P.PROVINCE_ID, P.COUNTRY_ID, L.Lan_Value FROM DICT_PROVINCES P INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = P.PROVINCE WHERE " + where + " ORDER BY " + order, out dt);
            return dt;
        }

        /// <summary>
        /// 按名称(语言字串)查询城市 (CITY_ID, PROVINCE_ID, COUNTRY_ID, Lan_Value)
        /// </summary>
        public DataTable GetCityListByName(string where, string top, string order)
        {
            DataTable dt;
            // Same text-building rules; the city name is matched through C.CITY as the language
            // key.
            database.LoadData("SELECT " + top + " C.CITY_ID, C.PROVINCE_ID, C.COUNTRY_ID, L.Lan_Value FROM DICT_CITIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.CITY WHERE " + where + " ORDER BY " + order, out dt);
            return dt;
        }

        /// <summary>
        /// 某语言中名称为 name 的国家编号，没有时返回 string.Empty
        /// </summary>
        public string GetCountryIDByName(int lanID, string name)
        {
            // TOP 1 without ORDER BY, so when two countries share a name in one language,
            // whichever row the server returns first is used. The id comes back as text, or as an
            // empty string when nothing matches.
            return FirstValue("SELECT TOP 1 C.COUNTRY_ID FROM DICT_COUNTRIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.COUNTRY WHERE L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME",
                Param("@LAN_ID", lanID), Param("@NAME", name));
        }

        /// <summary>
        /// 某语言中名称为 name 的省编号，没有时返回 string.Empty
        /// </summary>
        public string GetProvinceIDByName(int lanID, string name)
        {
            // Same lookup as GetCountryIDByName against DICT_PROVINCES; province names are not
            // narrowed by country here.
            return FirstValue("SELECT TOP 1 P.PROVINCE_ID FROM DICT_PROVINCES P INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = P.PROVINCE WHERE L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME",
                Param("@LAN_ID", lanID), Param("@NAME", name));
        }

        /// <summary>
        /// 某语言中名称为 name 且合乎 condition (如 " AND PROVINCE_ID=1") 的城市编号，没有时返回 string.Empty
        /// </summary>
        public string GetCityIDByName(int lanID, string name, string condition)
        {
            // condition is appended after the parameters as SQL text, so it must be empty or start
            // with " AND", e.g. " AND PROVINCE_ID=1".
            return FirstValue("SELECT TOP 1 C.CITY_ID FROM DICT_CITIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.CITY WHERE L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME " + condition,
                Param("@LAN_ID", lanID), Param("@NAME", name));
        }

        /// <summary>
        /// 省下是否有合乎 condition 的城市
        /// </summary>
        public bool ExistsCityInProvince(int provinceID, string condition)
        {
            // COUNT(1) always returns one row, so FirstValue gives digits and any value other than
            // "0" means at least one match. condition follows the same " AND ..." form.
            return FirstValue("SELECT COUNT(1) FROM DICT_CITIES WHERE PROVINCE_ID = @PROVINCE_ID " + condition, Param("@PROVINCE_ID", provinceID)) != "0";
        }

        /// <summary>
        /// 按国家ID查询国家
        /// </summary>
        public DictCountryData GetCountryByCountryID(int countryID)
        {
            DictCountryData countries = new DictCountryData();
            // COUNTRY_SQL has no WHERE clause, so appending one here gives a valid statement; the
            // id is sent as a parameter.
            database.LoadData(CommandType.Text, COUNTRY_SQL + " WHERE COUNTRY_ID = @COUNTRY_ID", countries, "DICT_COUNTRIES", Param("@COUNTRY_ID", countryID));
            return countries;
        }

        /// <summary>
        /// 区域排序：列表按 PY_CODE 排列，把记录与同一上级中的前一笔 (up) 或后一笔交换 PY_CODE
        /// regionType：1 国家，2 省，3 城市；返回修改的笔数
        /// </summary>
        public int UpdateRegionSort(int regionType, int id, bool up)
        {
            string table, idCol, parentCol;
            // Maps regionType to table, key column and parent column. Countries have no parent, so
            // their neighbour search spans the whole table; any other type returns 0 without
            // touching the database.
            switch (regionType)
            {
                case 1: table = "DICT_COUNTRIES"; idCol = "COUNTRY_ID"; parentCol = null; break;
                case 2: table = "DICT_PROVINCES"; idCol = "PROVINCE_ID"; parentCol = "COUNTRY_ID"; break;
                case 3: table = "DICT_CITIES"; idCol = "CITY_ID"; parentCol = "PROVINCE_ID"; break;
                default: return 0;
            }
            DataTable cur;
            // Reads the row's PY_CODE, with NULL treated as an empty string, and its parent id;
            // countries get the constant 0. A missing id returns 0.
            database.LoadData(CommandType.Text, "SELECT ISNULL(PY_CODE, N'') AS PY_CODE" + (parentCol == null ? ", 0" : ", " + parentCol) + " AS PARENT_ID FROM " + table + " WHERE " + idCol + " = @ID",
                out cur, Param("@ID", id));
            if (cur == null || cur.Rows.Count == 0)
            {
                return 0;
            }
            string py = cur.Rows[0]["PY_CODE"].ToString();
            // Order is by (PY_CODE, id). "up" takes the largest key below the current one and
            // "down" the smallest above it. Example: ids 4 "a", 7 "b", 9 "c"; moving 7 down finds
            // 9, and after the swap 7 has "c" and 9 has "b", so the order reads 4, 9, 7.
            string sql = "SELECT TOP 1 " + idCol + " AS ID, ISNULL(PY_CODE, N'') AS PY_CODE FROM " + table + " WHERE "
                + (parentCol == null ? "" : parentCol + " = @PARENT_ID AND ")
                + (up ? "(ISNULL(PY_CODE, N'') < @PY OR (ISNULL(PY_CODE, N'') = @PY AND " + idCol + " < @ID)) ORDER BY ISNULL(PY_CODE, N'') DESC, " + idCol + " DESC"
                      : "(ISNULL(PY_CODE, N'') > @PY OR (ISNULL(PY_CODE, N'') = @PY AND " + idCol + " > @ID)) ORDER BY ISNULL(PY_CODE, N''), " + idCol);
            DataTable next;
            // @PARENT_ID is always supplied, even for countries, whose SQL never refers to it.
            database.LoadData(CommandType.Text, sql, out next, Param("@PARENT_ID", cur.Rows[0]["PARENT_ID"]), Param("@PY", py), Param("@ID", id));
            if (next == null || next.Rows.Count == 0)
            {
                // The row is already first or last within its parent, so nothing is changed and 0
                // is returned.
                return 0;
            }
            // The two updates run as separate commands; the return is their sum, 2 when both rows
            // were changed.
            string update = "UPDATE " + table + " SET PY_CODE = @PY WHERE " + idCol + " = @ID";
            return database.ExecuteNonqueryWithParam(CommandType.Text, update, Param("@PY", next.Rows[0]["PY_CODE"]), Param("@ID", id))
                + database.ExecuteNonqueryWithParam(CommandType.Text, update, Param("@PY", py), Param("@ID", next.Rows[0]["ID"]));
        }

        /// <summary>
        /// 所有国家，附加各语言的空白列 (lanSql 如 ",'' as '2052'")，按 PY_CODE 排列
        /// </summary>
        public DictCountryData GetAllCountries(string lanSql)
        {
            DictCountryData countries = new DictCountryData();
            // lanSql goes straight after "SELECT *", so it must be empty or begin with a comma;
            // each ",'' as 'x'" adds one empty column. The order matches the (PY_CODE, id) order
            // UpdateRegionSort moves rows in.
            database.LoadData("SELECT *" + lanSql + " FROM DICT_COUNTRIES ORDER BY PY_CODE, COUNTRY_ID", countries, "DICT_COUNTRIES");
            return countries;
        }

        /// <summary>
        /// 省、直辖市，附加各语言的空白列与条件 (如 " AND COUNTRY_ID=1")，按 PY_CODE 排列
        /// </summary>
        public DictProvinceData GetAllProvinders(string lanSql, string condition)
        {
            DictProvinceData provinces = new DictProvinceData();
            // "WHERE 1=1" lets condition be empty or start with " AND" without any special case.
            database.LoadData("SELECT *" + lanSql + " FROM DICT_PROVINCES WHERE 1=1" + condition + " ORDER BY PY_CODE, PROVINCE_ID", provinces, "DICT_PROVINCES");
            return provinces;
        }

        public bool ExistCountry(int countryID)
        {
            // True when a country row with this id exists; FirstValue's text for COUNT(1) is
            // compared with "0".
            return FirstValue("SELECT COUNT(1) FROM DICT_COUNTRIES WHERE COUNTRY_ID = @ID", Param("@ID", countryID)) != "0";
        }

        public bool ExistProvince(int provinceID)
        {
            // Same existence test against DICT_PROVINCES.
            return FirstValue("SELECT COUNT(1) FROM DICT_PROVINCES WHERE PROVINCE_ID = @ID", Param("@ID", provinceID)) != "0";
        }

        /// <summary>
        /// 国家没有省、城市与客户地址引用时可删除
        /// </summary>
        public bool AllowDeleteCountry(int countryID)
        {
            // The three counts are added in one query; the result is "0", and deletion allowed,
            // only when no province, city or customer address refers to the country.
            return FirstValue(@"SELECT (SELECT COUNT(1) FROM DICT_PROVINCES WHERE COUNTRY_ID = @ID) + (SELECT COUNT(1) FROM DICT_CITIES WHERE COUNTRY_ID = @ID)
 + (SELECT COUNT(1) FROM CUST WHERE CUS_ADDR_COUNTRY_ID = @ID)", Param("@ID", countryID)) == "0";
        }

        /// <summary>
        /// 省没有城市引用时可删除
        /// </summary>
        public bool AllowDeleteProvince(int provinceID)
        {
            // Only cities are counted here; customer addresses are not checked for provinces.
            return FirstValue("SELECT COUNT(1) FROM DICT_CITIES WHERE PROVINCE_ID = @ID", Param("@ID", provinceID)) == "0";
        }

        /// <summary>
        /// 删除国家与其名称的语言字串
        /// </summary>
        public bool DeleteCountries(int[] ids)
        {
            foreach (int id in ids)
            {
                // The language strings are deleted first because the subquery finds their Lan_Key
                // through the country row; in the other order that row would already be gone. An
                // empty array does nothing, and true is always returned.
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MUTI_LANGUAGE WHERE Lan_Key IN (SELECT COUNTRY FROM DICT_COUNTRIES WHERE COUNTRY_ID = @ID)", Param("@ID", id));
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM DICT_COUNTRIES WHERE COUNTRY_ID = @ID", Param("@ID", id));
            }
            // The result does not report how many rows were deleted.
            return true;
        }

        /// <summary>
        /// 删除省与其名称的语言字串
        /// </summary>
        public bool DeleteProvinces(int[] ids)
        {
            foreach (int id in ids)
            {
                // Same order as DeleteCountries: language strings first, then the province row.
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MUTI_LANGUAGE WHERE Lan_Key IN (SELECT PROVINCE FROM DICT_PROVINCES WHERE PROVINCE_ID = @ID)", Param("@ID", id));
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM DICT_PROVINCES WHERE PROVINCE_ID = @ID", Param("@ID", id));
            }
            return true;
        }

        /// <summary>
        /// 另一个国家 (语言KEY不是 lanKey) 在该语言下是否已有同样的名称
        /// </summary>
        public bool IsExistSameCountryName(string lanKey, int lanID, string name)
        {
            // The country's own key is excluded, so saving it again under its current name is not
            // counted as a duplicate. Every other country is checked, in one language.
            return FirstValue("SELECT COUNT(1) FROM DICT_COUNTRIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.COUNTRY WHERE C.COUNTRY <> @KEY AND L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME",
                Param("@KEY", lanKey), Param("@LAN_ID", lanID), Param("@NAME", name)) != "0";
        }

        /// <summary>
        /// 新增国家，countryID 返回新编号；返回新增的笔数
        /// </summary>
        public int InsertCountry(string country, string pyCode, string countryCode, ref int countryID)
        {
            // The INSERT and SCOPE_IDENTITY() run in one batch, so the id read back is the
            // identity created by this insert. The incoming value of the ref argument is ignored
            // and overwritten.
            string id = FirstValue("INSERT INTO DICT_COUNTRIES (COUNTRY, PY_CODE, COUNTRY_CODE) VALUES (@COUNTRY, @PY_CODE, @COUNTRY_CODE); SELECT SCOPE_IDENTITY()",
                Param("@COUNTRY", country), Param("@PY_CODE", pyCode), Param("@COUNTRY_CODE", countryCode));
            countryID = Method.FixToInt(id);
            // The text is converted with Method.FixToInt; any id above zero is reported as one
            // inserted row.
            return countryID > 0 ? 1 : 0;
        }

        /// <summary>
        /// 修改国家的拼音码与代码；返回修改的笔数
        /// </summary>
        public int UpdateCountry(int countryID, string pyCode, string countryCode)
        {
            // The COUNTRY column, which keys the names in MUTI_LANGUAGE, is left unchanged, so the
            // language strings stay linked.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE DICT_COUNTRIES SET PY_CODE = @PY_CODE, COUNTRY_CODE = @COUNTRY_CODE WHERE COUNTRY_ID = @ID",
                Param("@PY_CODE", pyCode), Param("@COUNTRY_CODE", countryCode), Param("@ID", countryID));
        }

        /// <summary>
        /// 查询结果第一行第一列的文字，没有时返回 string.Empty
        /// </summary>
        private static string FirstValue(string sql, params SqlParameter[] pms)
        {
            // A static method using the shared helper with CommandType.Text and the given
            // parameters. The first cell's ToString gives "" for DBNull, so a NULL result reads
            // the same as no row.
            DataTable dt;
            database.LoadData(CommandType.Text, sql, out dt, pms);
            if (dt == null || dt.Rows.Count == 0)
            {
                return string.Empty;
            }
            return dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 城市，附加各语言的空白列与条件 (如 " AND COUNTRY_ID=1")，按 PY_CODE 排列
        /// </summary>
        public DictCityData GetAllCities(string langSql, string condition)
        {
            DictCityData cities = new DictCityData();
            // Same column and condition rules as the province overload, ordered by PY_CODE then
            // CITY_ID.
            database.LoadData("SELECT *" + langSql + " FROM DICT_CITIES WHERE 1=1" + condition + " ORDER BY PY_CODE, CITY_ID", cities, "DICT_CITIES");
            return cities;
        }

        public bool ExistCity(int cityID)
        {
            // True when a city row with this id exists.
            return FirstValue("SELECT COUNT(1) FROM DICT_CITIES WHERE CITY_ID = @ID", Param("@ID", cityID)) != "0";
        }

        /// <summary>
        /// 城市没有客户地址引用时可删除
        /// </summary>
        public bool AllowDeleteCity(int cityID)
        {
            // Only customer addresses are counted; nothing else referring to a city is checked.
            return FirstValue("SELECT COUNT(1) FROM CUST WHERE CUS_ADDR_CITY_ID = @ID", Param("@ID", cityID)) == "0";
        }

        /// <summary>
        /// 删除城市与其名称的语言字串
        /// </summary>
        public bool DeleteCities(int[] ids)
        {
            foreach (int id in ids)
            {
                // Language strings first, then the city row, for the same reason as
                // DeleteCountries.
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM MUTI_LANGUAGE WHERE Lan_Key IN (SELECT CITY FROM DICT_CITIES WHERE CITY_ID = @ID)", Param("@ID", id));
                database.ExecuteNonqueryWithParam(CommandType.Text, "DELETE FROM DICT_CITIES WHERE CITY_ID = @ID", Param("@ID", id));
            }
            return true;
        }

        /// <summary>
        /// 同一国家、省的另一个城市 (语言KEY不是 lanKey) 在该语言下是否已有同样的名称
        /// </summary>
        public bool IsExistSameCityName(string lanKey, int lanID, string name, int countryID, int provinceID)
        {
            // Unlike the country check, duplicates are only looked for among cities with the same
            // country and province.
            return FirstValue("SELECT COUNT(1) FROM DICT_CITIES C INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = C.CITY WHERE C.CITY <> @KEY AND C.COUNTRY_ID = @COUNTRY_ID AND C.PROVINCE_ID = @PROVINCE_ID AND L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME",
                Param("@KEY", lanKey), Param("@COUNTRY_ID", countryID), Param("@PROVINCE_ID", provinceID), Param("@LAN_ID", lanID), Param("@NAME", name)) != "0";
        }

        /// <summary>
        /// 新增城市，cityID 返回新编号；返回新增的笔数
        /// </summary>
        public int InsertCity(string city, string pyCode, int countryID, int provinceID, string areaCode, string zip, out int cityID)
        {
            string id = FirstValue("INSERT INTO DICT_CITIES (CITY, PY_CODE, COUNTRY_ID, PROVINCE_ID, AREA_Code, ZIP) VALUES (@CITY, @PY_CODE, @COUNTRY_ID, @PROVINCE_ID, @AREA_CODE, @ZIP); SELECT SCOPE_IDENTITY()",
                Param("@CITY", city), Param("@PY_CODE", pyCode), Param("@COUNTRY_ID", countryID), Param("@PROVINCE_ID", provinceID), Param("@AREA_CODE", areaCode), Param("@ZIP", zip));
            // cityID is an out value set from the identity text; a result above zero counts as one
            // inserted row.
            cityID = Method.FixToInt(id);
            return cityID > 0 ? 1 : 0;
        }

        /// <summary>
        /// 修改城市的拼音码、国家、省、区号与邮编；返回修改的笔数
        /// </summary>
        public int UpdateCity(int cityID, string pyCode, int countryID, int provinceID, string areaCode, string zip)
        {
            // The country and province are written as given, so a city can be moved; its language
            // key CITY is left unchanged.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE DICT_CITIES SET PY_CODE = @PY_CODE, COUNTRY_ID = @COUNTRY_ID, PROVINCE_ID = @PROVINCE_ID, AREA_Code = @AREA_CODE, ZIP = @ZIP WHERE CITY_ID = @ID",
                Param("@PY_CODE", pyCode), Param("@COUNTRY_ID", countryID), Param("@PROVINCE_ID", provinceID), Param("@AREA_CODE", areaCode), Param("@ZIP", zip), Param("@ID", cityID));
        }

        /// <summary>
        /// 按编号取省、直辖市 (DICT_PROVINCES)
        /// </summary>
        public DictProvinceData GetProvinceByProvinceID(int provinceID)
        {
            DictProvinceData provinces = new DictProvinceData();
            // LoadDataWithParam is used here instead of the CommandType overload; rows still land
            // in the DICT_PROVINCES table of the dataset.
            database.LoadDataWithParam("SELECT PROVINCE_ID, PROVINCE, COUNTRY_ID, PY_CODE FROM DICT_PROVINCES WHERE PROVINCE_ID = @ID", provinces, "DICT_PROVINCES", Param("@ID", provinceID));
            return provinces;
        }

        /// <summary>
        /// 同一国家的另一个省在该语言下是否已有同样的名称
        /// </summary>
        public bool IsExistSameProvinceName(string lanKey, int lanID, string name, int countryID)
        {
            // Duplicates are looked for only within the same country, excluding the province's own
            // language key.
            return FirstValue("SELECT COUNT(1) FROM DICT_PROVINCES P INNER JOIN MUTI_LANGUAGE L ON L.Lan_Key = P.PROVINCE WHERE P.PROVINCE <> @KEY AND P.COUNTRY_ID = @COUNTRY_ID AND L.Lan_ID = @LAN_ID AND L.Lan_Value = @NAME",
                Param("@KEY", lanKey), Param("@COUNTRY_ID", countryID), Param("@LAN_ID", lanID), Param("@NAME", name)) != "0";
        }

        /// <summary>
        /// 新增省，provinceID 返回新编号；返回新增的笔数
        /// </summary>
        public int InsertProvince(int countryID, string province, string pyCode, out int provinceID)
        {
            string id = FirstValue("INSERT INTO DICT_PROVINCES (PROVINCE, COUNTRY_ID, PY_CODE) VALUES (@PROVINCE, @COUNTRY_ID, @PY_CODE); SELECT SCOPE_IDENTITY()",
                Param("@PROVINCE", province), Param("@COUNTRY_ID", countryID), Param("@PY_CODE", pyCode));
            // Same identity handling as InsertCountry; provinceID is 0 or less when no id came
            // back.
            provinceID = Method.FixToInt(id);
            return provinceID > 0 ? 1 : 0;
        }

        /// <summary>
        /// 修改省的拼音码与国家；返回修改的笔数
        /// </summary>
        public int UpdateProvince(int provinceID, string pyCode, int countryID)
        {
            // The province name key is left unchanged; only PY_CODE and the owning country are
            // written.
            return database.ExecuteNonqueryWithParam(CommandType.Text, "UPDATE DICT_PROVINCES SET PY_CODE = @PY_CODE, COUNTRY_ID = @COUNTRY_ID WHERE PROVINCE_ID = @ID",
                Param("@PY_CODE", pyCode), Param("@COUNTRY_ID", countryID), Param("@ID", provinceID));
        }
    }
}
