/// This object represents the properties and methods of a SETWINDOW Object.
///*******************************************************************

using System;
using System.Data;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Lorrolio.CRMS.Entities.SystemSetting
{
    /// <summary>
    /// Wraps a DataSet holding one SETWINDOW table and exposes a row cursor: Index picks a row, and
    /// each typed property reads or writes one column of that row. Getters require 0 &lt;= Index
    /// &lt; Rows.Count, then turn DBNull into a type default via ObjectToString before converting
    /// to the property type. Setters write straight into the row at Index, and each string field
    /// has its own length limit. NewRow leaves Index unchanged, so callers move Index to the new
    /// row before filling it.
    /// </summary>
    [System.Serializable]
    public class SetwindowData : DataSet
    {
        public const string SETWINDOW_TABLE = "SETWINDOW";
        public const string SW_PROG = "SW_PROG";
        public const string SW_ID = "SW_ID";
        public const string SW_SEQ = "SW_SEQ";
        public const string SW_FIELD = "SW_FIELD";
        public const string SW_NAME = "SW_NAME";
        public const string SW_SHOW_FG = "SW_SHOW_FG";
        public const string SW_WIDTH = "SW_WIDTH";
        public const string SW_TABLE = "SW_TABLE";
        public const string SW_DEFAULT = "SW_DEFAULT";
        public const string SW_SHOW_NAME = "SW_SHOW_NAME";

        /// <summary>
        /// Cursor shared by all properties; it defaults to the first row and is range-checked only
        /// by the getters.
        /// </summary>
        private int _index = 0;

		/// <summary>
		/// Creates the SETWINDOW schema with no rows, so any getter throws until NewRow has added
		/// one.
		/// </summary>
		public SetwindowData()
		{
			// Calls local method
			BuildDataTables();
		}

		/// <summary>
		/// Initializes a new class instanc from serialization.
		/// </summary>
		/// <param name="info">Serialization Information</param>
		/// <param name="context">Serialization Context< /param >
		public SetwindowData(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{
			// Calls inherited Dataset Serialization
		}
        
        /// <summary>
        /// Returns the SETWINDOW table by name. An empty Tables collection is reported with the
        /// same "Index" ArgumentOutOfRangeException the row getters use.
        /// </summary>
        public DataTable SetwindowTable
        {
            get
            {
                if (this.Tables.Count > 0)
                {
                    return this.Tables[SETWINDOW_TABLE];
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }

        public System.String SwProg
        {
            get
            {
                // Accepts Index from 0 to Rows.Count - 1; a DBNull program value reads as an empty
                // string, not null.
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_PROG], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // At most 8 characters: "ABCDEFGH" is stored, while a nine-character value throws.
                // A null value bypasses the check and is written to the row as given.
                if (value!=null)
                    if (value.Length >8)
                        throw new ArgumentOutOfRangeException("Invalid value for SwProg", value, value.ToString());
                // None of the setters checks Index, so an out-of-range Index fails in the row
                // indexer rather than with ArgumentOutOfRangeException.
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_PROG] = value;
            }
        }

        public System.Int16 SwId
        {
            get
            {
                // A DBNull id reads as 0 through the "int16" default, so it cannot be told apart
                // from a stored 0.
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToInt16(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_ID], typeof(System.Int16)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_ID] = value;
            }
        }

        public System.Int16 SwSeq
        {
            get
            {
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToInt16(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_SEQ], typeof(System.Int16)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_SEQ] = value;
            }
        }

        public System.String SwField
        {
            get
            {
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_FIELD], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The field limit is 30 characters, the same as SwTable.
                if (value!=null)
                    if (value.Length >30)
                        throw new ArgumentOutOfRangeException("Invalid value for SwField", value, value.ToString());
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_FIELD] = value;
            }
        }

        public System.String SwName
        {
            get
            {
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_NAME], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The name limit is 60 characters, the same as SwShowName.
                if (value!=null)
                    if (value.Length >60)
                        throw new ArgumentOutOfRangeException("Invalid value for SwName", value, value.ToString());
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_NAME] = value;
            }
        }

        public System.Int16 SwShowFg
        {
            get
            {
                // The flag is stored as Int16, not bool; a DBNull flag reads as 0.
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToInt16(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_SHOW_FG], typeof(System.Int16)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_SHOW_FG] = value;
            }
        }

        public System.Decimal SwWidth
        {
            get
            {
                // The decimal width travels through its current-culture string form and back, so
                // 12.5 becomes "12.5" and then 12.5 again; DBNull reads as 0.
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToDecimal(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_WIDTH], typeof(System.Decimal)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_WIDTH] = value;
            }
        }

        public System.String SwTable
        {
            get
            {
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_TABLE], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value!=null)
                    if (value.Length >30)
                        throw new ArgumentOutOfRangeException("Invalid value for SwTable", value, value.ToString());
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_TABLE] = value;
            }
        }

        public System.String SwDefault
        {
            get
            {
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_DEFAULT], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                // The default text has the widest limit here, 255 characters.
                if (value!=null)
                    if (value.Length >255)
                        throw new ArgumentOutOfRangeException("Invalid value for SwDefault", value, value.ToString());
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_DEFAULT] = value;
            }
        }

        public System.String SwShowName
        {
            get
            {
                if ((this._index < SetwindowTable.Rows.Count) && (this._index >= 0))
                    return Convert.ToString(ObjectToString(this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_SHOW_NAME], typeof(System.String)));
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set
            {
                if (value!=null)
                    if (value.Length >60)
                        throw new ArgumentOutOfRangeException("Invalid value for SwShowName", value, value.ToString());
                this.Tables[SETWINDOW_TABLE].Rows[this.Index][SW_SHOW_NAME] = value;
            }
        }

        public int Index
        {
            get
            {
                return this._index;
            }
            // The setter does no bounds check: -1 or a value equal to Rows.Count is stored, and
            // the next getter throws.
            set
            {
                this._index = value;
            }
        }
        
        /// <summary>
        /// Defines ten columns with no primary key, so rows with the same SW_PROG, SW_ID and SW_SEQ
        /// can coexist. The column types match the property types, so the setters store their
        /// values unconverted.
        /// </summary>
        private void BuildDataTables()
        {
            // SETWINDOW
            DataTable mSetwindowTable = new DataTable(SETWINDOW_TABLE);
			mSetwindowTable.Columns.Add(SW_PROG, typeof(System.String));
			mSetwindowTable.Columns.Add(SW_ID, typeof(System.Int16));
			mSetwindowTable.Columns.Add(SW_SEQ, typeof(System.Int16));
			mSetwindowTable.Columns.Add(SW_FIELD, typeof(System.String));
			mSetwindowTable.Columns.Add(SW_NAME, typeof(System.String));
			mSetwindowTable.Columns.Add(SW_SHOW_FG, typeof(System.Int16));
			mSetwindowTable.Columns.Add(SW_WIDTH, typeof(System.Decimal));
			mSetwindowTable.Columns.Add(SW_TABLE, typeof(System.String));
			mSetwindowTable.Columns.Add(SW_DEFAULT, typeof(System.String));
			mSetwindowTable.Columns.Add(SW_SHOW_NAME, typeof(System.String));
			this.Tables.Add(mSetwindowTable);
		}

		/// <summary>
		/// Appends a row whose fields are all DBNull and leaves Index unchanged. With three
		/// existing rows, the new row sits at position 3, and Index must be set to 3 before the
		/// setters fill it, or they overwrite the current row.
		/// </summary>
		public void NewRow()       
		{
			DataRow dr;             
			dr = this.Tables[SETWINDOW_TABLE].NewRow();                 
			this.Tables[SETWINDOW_TABLE].Rows.Add(dr);
		}
        
        // Convert Default Value
        private string ObjectToString(object o, System.Type t)
        {
            // Only DBNull or null are replaced with a default; any other value is returned through
            // ToString and parsed back by the calling getter.
            if (((o is System.DBNull) || (o==null)))
            {
                // The short type name is lower-cased, so typeof(System.Int16).Name "Int16" becomes
                // "int16". Callers here pass only String, Int16 and Decimal, so only those three
                // cases are reached.
                switch (t.Name.ToLower())
                {
                    case "string":
                        return "";
                    case "int":
                    case "int32":
                    case "int16":
                    case "short":
                    case "folat":
                    case "decimal":
                    case "double":
                        return "0";
                    case "byte[]":
                        byte[] by = new byte[1];
                        return by.ToString();
                    case "datetime":
                        return "1900-1-1";
                    case "boolean":
                        return true.ToString();
                }
            }
            return o.ToString();
        }
	}
}
