/*
 * Serves product data from the PRODUCT table and the CODE_DESCR lookup table. List queries join
 * CODE_DESCR to show the class description in place of PROD_CLASS_ID and shorten long specs;
 * GetAllProd and SearchProduct then pass their statement to a Service through SetReportSQL.
 * Inserts, updates and single-product reads bind SqlParameter arrays whose names must match the @
 * placeholders. ExistsProduct and GetProdFromProdCD embed the quoted code instead, and
 * SearchProduct and GetSelectProds splice caller-built text into the statement. Pictures are left
 * out of the detail read and fetched by GetProdPicture, and deletion goes through the
 * DeleteProduct stored procedure.
 */
namespace Lorrolio.CRMS.DAL.MarketAnalysis.Product
{
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.Entities.MarketAnalysis;
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;

    public class ProductDA
    {
        private static SqlHelper database = SqlHelper.GetInstance();

        /// <summary>
        /// Doubles single quotes for use inside a '...' literal, e.g. A'1 becomes A''1. A null code
        /// stays null and adds nothing when concatenated.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable GetAllProd(bool showStop)
        {
            // The CASE keeps a spec shorter than 15 characters whole and cuts a longer one to its
            // first 10 characters plus '...', so a 20-character spec shows as 13 characters.
            string sQLStatement = "select prod_prod_cd,PROD_SHORT_DESC,CDE_CODE_DESCR as PROD_CLASS,PROD_UNIT_PRICE,PROD_UNIT_MEASURE,"
                + "case  WHEN LEN(PROD_SPEC)<15 THEN PROD_SPEC ELSE SUBSTRING(PROD_SPEC,1,10) + '...' END AS PROD_SPEC "
                + "from product ";
            // When showStop is true every product is listed; otherwise only rows with
            // PORD_SALES_STATUS = 0 are kept. Both branches use an inner join, so a product whose
            // PROD_CLASS_ID has no PROD_CLASS_ID row in CODE_DESCR is left out.
            if (showStop)
            {
                sQLStatement = sQLStatement + "inner join code_descr on code_descr.CDE_INT_TYP_CD='PROD_CLASS_ID' and code_descr.CDE_CODE=PROD_CLASS_ID";
            }
            else
            {
                sQLStatement = sQLStatement + "inner join code_descr on code_descr.CDE_INT_TYP_CD='PROD_CLASS_ID' and code_descr.CDE_CODE=PROD_CLASS_ID WHERE PORD_SALES_STATUS=0";
            }
            // The most recently maintained products come first.
            sQLStatement = sQLStatement + " ORDER BY PROD_LST_MAINT_DT DESC";
            DataTable dataTable = new DataTable();
            database.LoadData(sQLStatement, out dataTable);
            // The Service receives the exact text that was run, and SetReportSQL is called only
            // after the load has returned.
            Service service = new Service("", Function.ProdMgmt);
            service.SetReportSQL(SQLType.Select, sQLStatement, null);
            return dataTable;
        }

        public DataTable GetAllProdClass()
        {
            // Returns product-class lookup rows in CDE_CODE_NUM order; as the join above shows,
            // their CDE_CODE values are what PROD_CLASS_ID holds.
            string sQLStatement = "select CDE_CODE,CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD='PROD_CLASS_ID' order by CDE_CODE_NUM";
            DataTable dataTable = new DataTable();
            database.LoadData(sQLStatement, out dataTable);
            return dataTable;
        }

        public DataTable GetAllProdUM()
        {
            // Same lookup shape as GetAllProdClass, but for units of measure (type MEASURE).
            string sQLStatement = "select CDE_CODE,CDE_CODE_DESCR from code_descr where CDE_INT_TYP_CD='MEASURE' order by CDE_CODE_NUM";
            DataTable dataTable = new DataTable();
            database.LoadData(sQLStatement, out dataTable);
            return dataTable;
        }

        public DataTable SearchProduct(string filter, SqlParameter[] parameters)
        {
            string commandText = "select a.prod_prod_cd,a.PROD_SHORT_DESC,b.CDE_CODE_DESCR as PROD_CLASS,a.PROD_UNIT_PRICE,a.PROD_UNIT_MEASURE,"
                + "case  WHEN LEN(a.PROD_SPEC)<15 THEN a.PROD_SPEC ELSE SUBSTRING(a.PROD_SPEC,1,10) + '...' END AS PROD_SPEC "
                + "from product a ";
            commandText = commandText + "inner join code_descr b on b.CDE_INT_TYP_CD='PROD_CLASS_ID' and b.CDE_CODE=a.PROD_CLASS_ID ";
            // filter goes right after the join and before ORDER BY, so it must be empty or a whole
            // clause starting with WHERE. Any @names it uses must be supplied in parameters.
            commandText = commandText + filter;
            commandText = commandText + " ORDER BY a.prod_prod_cd";
            DataTable dataTable = new DataTable();

            database.LoadData(CommandType.Text, commandText, out dataTable, parameters);
            Service service = new Service("", Function.ProdMgmt);
            // Recorded as a Search statement together with its parameters, whereas GetAllProd
            // passes none.
            service.SetReportSQL(SQLType.Search, commandText, parameters);
            return dataTable;
        }

        public int CreateProduct(SqlParameter[] sqlparas)
        {
            // Every one of the 18 @ placeholders needs a matching entry in sqlparas. The method
            // returns whatever ExecuteNonqueryWithParam returns.
            string sQLStatement = "insert into product \r\n                                (PROD_PROD_CD,PROD_SHORT_DESC,PROD_LONG_DESC,PROD_CLASS_ID,PROD_UNIT_PRICE,PROD_UNIT_MEASURE,\r\n                                PROD_REMARK,PROD_MAINT_DT,PROD_SPEC,PORD_SALES_STATUS,PROD_SPECIAL_TYPE,PROD_AUX_UNIT,\r\n                                PROD_AUX_QUTY,PROD_NADIR_PRICE,PROD_CREATE_BY,PROD_CREATE_DT,PROD_PICTURE,PROD_DEFAULT) \r\n                                values \r\n                                (@PROD_PROD_CD,@PROD_SHORT_DESC,@PROD_LONG_DESC,@PROD_CLASS_ID,@PROD_UNIT_PRICE,@PROD_UNIT_MEASURE,\r\n                                @PROD_REMARK,@PROD_MAINT_DT,@PROD_SPEC,@PORD_SALES_STATUS,@PROD_SPECIAL_TYPE,@PROD_AUX_UNIT,\r\n                                @PROD_AUX_QUTY,@PROD_NADIR_PRICE,@PROD_CREATE_BY,@PROD_CREATE_DT,@PROD_PICTURE,@PROD_DEFAULT) ";
            return database.ExecuteNonqueryWithParam(CommandType.Text, sQLStatement, sqlparas);
        }

        public int UpdateProduct(SqlParameter[] sqlparas)
        {
            bool flag = false;
            // Looks for the @PROD_PICTURE parameter and stops at the first match. flag ends up
            // true only if that parameter is present and holds something other than DBNull.
            for (int i = 0; i < sqlparas.Length; i++)
            {
                if (sqlparas[i].ParameterName == "@PROD_PICTURE")
                {
                    if (!Equals(sqlparas[i].Value, DBNull.Value))
                    {
                        flag = true;
                    }
                    break;
                }
            }
            // The {0} slot sits between PROD_NADIR_PRICE and PROD_LST_MAINT_BY, and its filled
            // text ends in a comma, so the SET list stays valid whether or not it is filled.
            // PROD_PROD_CD, PROD_CREATE_BY and PROD_CREATE_DT are not changed here.
            string sQLStatement = "Update product set \r\n                        PROD_SHORT_DESC=@PROD_SHORT_DESC,\r\n                        PROD_LONG_DESC=@PROD_LONG_DESC,\r\n                        PROD_CLASS_ID=@PROD_CLASS_ID,\r\n                        PROD_UNIT_PRICE=@PROD_UNIT_PRICE,\r\n                        PROD_UNIT_MEASURE=@PROD_UNIT_MEASURE,\r\n                        PROD_REMARK=@PROD_REMARK,\r\n                        PROD_MAINT_DT=@PROD_MAINT_DT,\r\n                        PROD_SPEC=@PROD_SPEC,\r\n                        PORD_SALES_STATUS=@PORD_SALES_STATUS,\r\n                        PROD_SPECIAL_TYPE=@PROD_SPECIAL_TYPE,\r\n                        PROD_AUX_UNIT=@PROD_AUX_UNIT,\r\n                        PROD_AUX_QUTY=@PROD_AUX_QUTY,\r\n                        PROD_NADIR_PRICE=@PROD_NADIR_PRICE,\r\n                        {0}\r\n                        PROD_LST_MAINT_BY=@PROD_LST_MAINT_BY,\r\n                        PROD_LST_MAINT_DT=@PROD_LST_MAINT_DT,\r\n                        PROD_DEFAULT=@PROD_DEFAULT \r\n                        where PROD_PROD_CD=@PROD_PROD_CD";
            // With a picture value the column is overwritten. With DBNull or no picture parameter
            // the slot is left empty and the stored picture stays as it was, so an update cannot
            // clear a picture.
            if (flag)
            {
                sQLStatement = string.Format(sQLStatement, "PROD_PICTURE=@PROD_PICTURE,");
            }
            else
            {
                sQLStatement = string.Format(sQLStatement, "");
            }
            return database.ExecuteNonqueryWithParam(CommandType.Text, sQLStatement, sqlparas);
        }

        public bool ExistsProduct(string ProdCD)
        {
            string commandText = "Select PROD_PROD_CD from Product where PROD_PROD_CD='" + EscapeSql(ProdCD) + "'";
            // ExecuteScalar gives null when no row matches and DBNull when the first column is
            // NULL; both count as not existing.
            object item = database.ExecuteScalar(commandText);
            if ((Equals(item, null)) || (Equals(item, DBNull.Value)))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public ProductDO GetProdFromProdCD(string prodCD)
        {
            // Returned unfilled when the code is not found.
            ProductDO prodDO = new ProductDO();
            string commandText = "Select PROD_PROD_CD,PROD_SHORT_DESC,PROD_UNIT_PRICE,PROD_UNIT_MEASURE from Product where PROD_PROD_CD='" + EscapeSql(prodCD) + "'";
            DataTable dataTable = new DataTable();
            database.LoadData(commandText, out dataTable);
            if (dataTable.Rows.Count > 0)
            {
                prodDO.ProdCD = dataTable.Rows[0]["PROD_PROD_CD"].ToString();
                prodDO.ProdName = dataTable.Rows[0]["PROD_SHORT_DESC"].ToString();
                // A NULL price becomes 0. Otherwise the value is unboxed straight to decimal,
                // which needs the column to come back as a .NET decimal.
                if (dataTable.Rows[0]["PROD_UNIT_PRICE"] == null || dataTable.Rows[0]["PROD_UNIT_PRICE"] == DBNull.Value)
                {
                    prodDO.ProdPrice = 0;
                }
                else
                {
                    prodDO.ProdPrice = (decimal)dataTable.Rows[0]["PROD_UNIT_PRICE"];
                }
                prodDO.ProdUM = dataTable.Rows[0]["PROD_UNIT_MEASURE"].ToString();
            }
            return prodDO;
        }

        public DataTable GetProductInfoFromProdCD(string prodCD)
        {
            DataTable dataTable = new DataTable();
            // PROD_PICTURE is not selected here; GetProdPicture reads it on its own.
            string commandText = "Select PROD_PROD_CD,PROD_SHORT_DESC,PROD_LONG_DESC,PROD_CLASS_ID,PROD_UNIT_PRICE,PROD_UNIT_MEASURE,\r\n                                PROD_REMARK,PROD_MAINT_DT,PROD_SPEC,PORD_SALES_STATUS,PROD_SPECIAL_TYPE,PROD_AUX_UNIT,\r\n                                PROD_AUX_QUTY,PROD_NADIR_PRICE,PROD_CREATE_BY,PROD_CREATE_DT,PROD_DEFAULT\r\n                                FROM PRODUCT WHERE PROD_PROD_CD=@PROD_PROD_CD";
            // The code is bound as an NVarChar parameter of size 20 rather than concatenated. The
            // returned table is empty when nothing matches.
            SqlParameter[] @params = {
				new SqlParameter("@PROD_PROD_CD", SqlDbType.NVarChar,20)
			};
            @params[0].Value = prodCD;
            database.LoadData(System.Data.CommandType.Text, commandText, out dataTable, @params);
            return dataTable;
        }

        public ArrayList DeleteProd(ArrayList ProdCD)
        {
            ArrayList arrayList = new ArrayList();
            if (ProdCD.Count > 0)
            {
                for (int i = 0; i <= ProdCD.Count - 1; i++)
                {
                    // New parameters are built for each code because @ErrValue is an output that
                    // each call writes into.
                    SqlParameter[] @params = {
											 new SqlParameter("@ProdCD",SqlDbType.NVarChar,20),
											 new SqlParameter("@ErrValue", SqlDbType.Int)
										 };
                    @params[0].Value = ProdCD[i].ToString();
                    @params[1].Value = 0;
                    @params[1].Direction = ParameterDirection.Output;
                    database.ExecuteNonqueryWithParam(CommandType.StoredProcedure, "DeleteProduct", @params);
                    // Any @ErrValue other than 0 marks the code as not deleted, and the returned
                    // list holds those codes; an empty input gives an empty list. Each code gets
                    // its own procedure call, so one failure does not stop the rest.
                    if (@params[1].Value.ToString() != "0")
                        arrayList.Add(ProdCD[i]);
                }
            }
            return arrayList;
        }

        public byte[] GetProdPicture(string ProdCD)
        {
            DataTable dataTable = new DataTable();
            string commandText = "SELECT PROD_PICTURE FROM PRODUCT WHERE PROD_PROD_CD=@PROD_PROD_CD";
            SqlParameter[] @params = {
				new SqlParameter("@PROD_PROD_CD", SqlDbType.NVarChar,20)
			};
            @params[0].Value = ProdCD;
            database.LoadData(System.Data.CommandType.Text, commandText, out dataTable, @params);
            if (dataTable.Rows.Count > 0)
            {
                // Returns null both when no product matches and when the picture column is NULL.
                // Otherwise the value is cast to byte[], the type SqlClient returns for binary
                // columns.
                if ((Equals(dataTable.Rows[0]["PROD_PICTURE"], null)) || (Equals(dataTable.Rows[0]["PROD_PICTURE"], DBNull.Value)))
                {
                    return null;
                }
                else
                {
                    return (byte[])dataTable.Rows[0]["PROD_PICTURE"];
                }
            }
            else
            {
                return null;
            }
        }

        public ProductSelect GetSelectProds(string prodCDS)
        {
            ProductSelect productSelect = new ProductSelect();
            string sQLStatement = "select PROD_PROD_CD,PROD_SHORT_DESC,PROD_CLASS_ID,PROD_UNIT_PRICE,PROD_UNIT_MEASURE,\r\n                        PROD_SPEC,PORD_SALES_STATUS,PROD_SPECIAL_TYPE,PROD_AUX_UNIT,PROD_AUX_QUTY,PROD_NADIR_PRICE \r\n                        from PRODUCT WHERE PROD_PROD_CD IN ";
            // prodCDS goes directly after IN, so it must be a bracketed list of quoted codes, such
            // as ('A01','B02').
            sQLStatement = sQLStatement + prodCDS;
            // Rows are loaded into the ProductSelect entity under the table name PRODUCT rather
            // than into a DataTable.
            database.LoadData(sQLStatement, productSelect, "PRODUCT");
            return productSelect;
        }
    }
}
