/*
 * Business layer for competitor records. It unpacks DataTable rows by position into string arrays
 * for the CustomerRivalDA insert calls, and forwards lookups of rival info, links, policies and
 * products. It also runs in-memory checks over tables that are already loaded. The duplicate
 * checks scan rows while skipping the row being edited, and IsExists derives the next sequence
 * number from column 1. Columns are read only by index, never by name, so the column order of
 * incoming tables must match the array positions the data layer expects.
 */
namespace Lorrolio.CRMS.BLL.CustomerRival
{
    using Lorrolio.CRMS.Common;
    using Lorrolio.CRMS.DAL.CustomerRival;
    using System;
    using System.Data;

    public class CustomerRivalBLL
    {
        SqlHelper database = SqlHelper.GetInstance();
        private readonly CustomerRivalDA crd = new CustomerRivalDA();

        /// <summary>
        /// Only the first row is read, so the table needs at least one row with at least seven
        /// columns; any further rows are ignored.
        /// </summary>
        public void addRivalinfoBLL(DataTable dt)
        {
            string[] array = new string[] { dt.Rows[0][0].ToString(), dt.Rows[0][1].ToString(), dt.Rows[0][2].ToString(), dt.Rows[0][3].ToString(), dt.Rows[0][4].ToString(), dt.Rows[0][5].ToString(), dt.Rows[0][6].ToString() };
            this.crd.AddRivalInfo(array);
        }

        public void addRivallinkdBLL(DataTable dt)
        {
            // One array is reused for every row: before each AddRIVALLINK call, its five slots are
            // overwritten with the current row's values. An empty table makes no calls.
            string[] array = new string[5];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                array[0] = dt.Rows[i][0].ToString();
                array[1] = dt.Rows[i][1].ToString();
                array[2] = dt.Rows[i][2].ToString();
                array[3] = dt.Rows[i][3].ToString();
                array[4] = dt.Rows[i][4].ToString();
                this.crd.AddRIVALLINK(array);
            }
        }

        public void addRivalploydBLL(DataTable dt)
        {
            // Same per-row pattern as the link insert, with ten columns per row.
            string[] array = new string[10];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                array[0] = dt.Rows[i][0].ToString();
                array[1] = dt.Rows[i][1].ToString();
                array[2] = dt.Rows[i][2].ToString();
                array[3] = dt.Rows[i][3].ToString();
                array[4] = dt.Rows[i][4].ToString();
                array[5] = dt.Rows[i][5].ToString();
                array[6] = dt.Rows[i][6].ToString();
                array[7] = dt.Rows[i][7].ToString();
                array[8] = dt.Rows[i][8].ToString();
                array[9] = dt.Rows[i][9].ToString();
                this.crd.AddRIVALPLOY(array);
            }
        }

        public void addRivalproddBLL(DataTable dt)
        {
            // Fifteen columns per row are required; a row with fewer columns makes the column
            // indexer throw.
            string[] array = new string[15];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                array[0] = dt.Rows[i][0].ToString();
                array[1] = dt.Rows[i][1].ToString();
                array[2] = dt.Rows[i][2].ToString();
                array[3] = dt.Rows[i][3].ToString();
                array[4] = dt.Rows[i][4].ToString();
                array[5] = dt.Rows[i][5].ToString();
                array[6] = dt.Rows[i][6].ToString();
                array[7] = dt.Rows[i][7].ToString();
                array[8] = dt.Rows[i][8].ToString();
                array[9] = dt.Rows[i][9].ToString();
                array[10] = dt.Rows[i][10].ToString();
                array[11] = dt.Rows[i][11].ToString();
                array[12] = dt.Rows[i][12].ToString();
                array[13] = dt.Rows[i][13].ToString();
                array[14] = dt.Rows[i][14].ToString();
                this.crd.AddRIVALPROD(array);
            }
        }

        /// <summary>
        /// Returns true when some other row (one whose column 0 differs from rivaNo) already holds
        /// value in column 1, so the edited rival itself is never counted as a duplicate. obj is
        /// expected to be a DataTable.
        /// </summary>
        public bool distinctRi(object obj, string value, string rivaNo)
        {
            DataTable table = obj as DataTable;
            foreach (DataRow row in table.Rows)
            {
                if (!row[0].ToString().Equals(rivaNo) && row[1].ToString().Equals(value))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same duplicate test shifted one column: column 1 identifies the row and column 2 holds
        /// the compared value. Both comparisons are ordinal and case-sensitive.
        /// </summary>
        public bool distinctValue(DataTable dt, string value, string rivyId)
        {
            foreach (DataRow row in dt.Rows)
            {
                if (!row[1].ToString().Equals(rivyId) && row[2].ToString().Equals(value))
                {
                    return true;
                }
            }
            return false;
        }

        public DataTable getRIVALIFODataTabl(string id)
        {
            return this.crd.getRIVALIFODataTable(id);
        }

        public DataTable getRIVALLINKDataTabl(string id)
        {
            return this.crd.getRIVALLINKDataTable(id);
        }

        public DataTable getRIVALPLOYDataTabl(string id)
        {
            return this.crd.getRIVALPLOYDataTable(id);
        }

        public DataTable getRIVALPRODDataTabl(string id)
        {
            return this.crd.getRIVALPRODDataTable(id);
        }

        /// <summary>
        /// All nine arguments go to the data layer unchanged; nothing is validated here.
        /// </summary>
        public DataTable GetEditInfo(string createby, string createDt, string editBy, string editDt, string tableName, string conA, string conB, string conAValue, string conBvalue)
        {
            return this.crd.GetEditInfo(createby, createDt, editBy, editDt, tableName, conA, conB, conAValue, conBvalue);
        }

        /// <summary>
        /// Returns one more than the largest integer in column 1, or 1 for an empty table. For
        /// example, column values 3, 7 and 5 give 8. Every value must parse as an Int32, or Convert
        /// throws.
        /// </summary>
        public int IsExists(DataTable dt)
        {
            if (dt.Rows.Count > 0)
            {
                int max = Convert.ToInt32(dt.Rows[0][1].ToString());
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (max < Convert.ToInt32(dt.Rows[i][1].ToString()))
                    {
                        max = Convert.ToInt32(dt.Rows[i][1].ToString());
                    }
                }
                return (max + 1);
            }
            return 1;
        }

        /// <summary>
        /// Product and policy name existence checks are done by the data layer against stored
        /// records, unlike the in-memory distinct checks above.
        /// </summary>
        public bool IsExistsRivalprodBLL(string rival_NO, string rival_id, string prodName)
        {
            return this.crd.IsExistsRivalprod(rival_NO, rival_id, prodName);
        }

        public bool IsExistsRivalployBLL(string rival_No, string rival_Id, string ployName)
        {
            return this.crd.IsExistsRivalploy(rival_No, rival_Id, ployName);
        }
    }
}
