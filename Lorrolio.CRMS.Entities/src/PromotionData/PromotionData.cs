using System;
using System.Data;
using System.Data.SqlClient;

namespace Lorrolio.CRMS.Entities.PromotionData
{
	/// <summary>
	/// Strongly Typed Data Set for the PROMOTION table in CRMS Database
	/// You can enhance this object by doing the following: 
	/// Inherit from this base class and add any custom application members
	/// </summary>
	[Serializable()]
	public class PromotionData: System.Data.DataSet
	{
		// TABLE AND COLUMN NAMES
		public const string PROMOTION_TABLE = "PROMOTION";
		/// <summary>
		/// Each constant is both the column name given to Columns.Add and the key the properties
		/// index rows by, so renaming one keeps both in step; the text must stay equal to the
		/// stored column name.
		/// </summary>
		public const string PRO_PROM_ID = "PRO_PROM_ID";
		public const string PRO_PROM_TYP = "PRO_PROM_TYP";
		public const string PRO_PROM_NM = "PRO_PROM_NM";
		public const string PRO_SPON_ORG_UNIT = "PRO_SPON_ORG_UNIT";
		public const string PRO_SPON_EMP_ID = "PRO_SPON_EMP_ID";
		public const string PRO_SELECTION_DT = "PRO_SELECTION_DT";
		public const string PRO_CONT_MAIL_DT = "PRO_CONT_MAIL_DT";
		public const string PRO_START_DT = "PRO_START_DT";
		public const string PRO_END_DT = "PRO_END_DT";
		public const string PRO_QTY_OF_CUST = "PRO_QTY_OF_CUST";
		public const string PRO_REVIEW_CD = "PRO_REVIEW_CD";
		public const string PRO_REVIEW_DEAD_DT = "PRO_REVIEW_DEAD_DT";
		public const string PRO_TEST_CELL_IND = "PRO_TEST_CELL_IND";
		public const string PRO_TRG_TO_PRD_IND = "PRO_TRG_TO_PRD_IND";
		public const string PRO_ADMN_ORG_UNIT = "PRO_ADMN_ORG_UNIT";
		public const string PRO_ADMN_EMP_ID = "PRO_ADMN_EMP_ID";
		public const string PRO_RESP_MONIT_IND = "PRO_RESP_MONIT_IND";
		public const string PRO_RESP_FRQ_TYP = "PRO_RESP_FRQ_TYP";
		public const string PRO_STAT_CD = "PRO_STAT_CD";
		public const string PRO_PROMOTION_DESC = "PRO_PROMOTION_DESC";
		public const string PRO_INCENTIVE_DESC = "PRO_INCENTIVE_DESC";
        /// <summary>
        /// The four audit columns below are declared the same way as the business columns, and no
        /// code in this class fills them in automatically.
        /// </summary>
        public const string PRO_LST_MAINT_DT = "PRO_LST_MAINT_DT";
        public const string PRO_LST_MAINT_BY = "PRO_LST_MAINT_BY";
        public const string PRO_CREATE_BY = "PRO_CREATE_BY";
        public const string PRO_CREATE_DT = "PRO_CREATE_DT";

		/// <summary>Holds the current Header table index for Row based property access</summary>
		private int _index = 0;

		/// <summary>
		/// Default constructor, creates a new DataSet and builds the tables
		/// </summary>
		public PromotionData()
		{
			// The default constructor builds the PROMOTION table, while the serialization
			// constructor leaves table creation to the base DataSet.
			BuildDataTables();
		}

		/// <summary>
		/// DataSet Constructor - creates the DataSet from the serialized SerializationInfo
		/// </summary>
		public PromotionData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
        /// <summary>
        /// Get the HeaderTable
        /// </summary>
        /// <value> The DataTable representing the header table.</value>
        public DataTable PromotionTable
        {
            // Every row property goes through this getter for its range check, so the table must
            // be present under PROMOTION_TABLE.
            get
            {
                // With no tables at all this throws; if tables exist but none is named PROMOTION,
                // the indexer gives null and the caller's Rows access then fails.
                if (Tables.Count > 0)
                {
                    return this.Tables[PROMOTION_TABLE];
                } 
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
        }
        
        /// <summary>
        /// Get or Set the promotion identifier for a promotion activity.
        /// </summary>
        public System.Int32 ProPromId
        {
            // Getters check that the index is within the rows before reading; an out-of-range
            // index gives ArgumentOutOfRangeException naming "Index".
            get 
            {
                // The unboxing cast needs the stored value to be exactly Int32, so a DBNull cell
                // on a new empty row makes this getter throw.
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int32)Tables[PROMOTION_TABLE].Rows [Index][PRO_PROM_ID]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            // Setters do no range check of their own, so a bad Index reaches the DataRowCollection
            // indexer and fails there.
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_PROM_ID] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set a code identifying the type of promotion activity.
        /// </summary>
        public System.Int16 ProPromTyp
        {
            get 
            {
                // A column declared Int16 unboxes only as Int16; changing this property to int
                // without changing the column makes every read fail.
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_PROM_TYP]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_PROM_TYP] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set a description of the promotion activity.
        /// </summary>
        public System.String ProPromNm
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_PROM_NM]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // A 40-character limit is checked here and not on the column, so writing to the
                // row directly skips it; null passes and is stored.
                if (value != null && value.Length > 40)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProPromNm", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_PROM_NM] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the org unit identifier of the support unit responsible for the promotion.
        /// </summary>
        public System.String ProSponOrgUnit
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_SPON_ORG_UNIT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // Org unit identifiers are at most 5 characters; a 6-character value throws before
                // the row changes.
                if (value != null && value.Length > 5)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProSponOrgUnit", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_SPON_ORG_UNIT] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the employee identifier of the support unit responsible.
        /// </summary>
        public System.String ProSponEmpId
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_SPON_EMP_ID]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // Employee identifiers are at most 8 characters, the same limit as ProAdmnEmpId.
                if (value != null && value.Length > 8)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProSponEmpId", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_SPON_EMP_ID] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the date when the attributes of the selected customers were identified.
        /// </summary>
        public System.DateTime ProSelectionDt
        {
            get 
            {
                // DateTime getters also fail on DBNull, so every date a caller reads has to be set
                // first.
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_SELECTION_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_SELECTION_DT] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the date when the operational parameters of the promotion were determined indicating that it was ready to be market tested.
        /// </summary>
        public System.DateTime ProContMailDt
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_CONT_MAIL_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_CONT_MAIL_DT] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set start date of the promotion.
        /// </summary>
        public System.DateTime ProStartDt
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_START_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_START_DT] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the date by when the results of the promotion tactic would be known.
        /// </summary>
        public System.DateTime ProEndDt
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_END_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_END_DT] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the total number of customers involved in the promotion.
        /// </summary>
        public System.Decimal ProQtyOfCust
        {
            get 
            {
                // Stored as Decimal to match the column type, so a direct cast to Int32 would fail
                // even though the value is a count.
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Decimal)Tables[PROMOTION_TABLE].Rows [Index][PRO_QTY_OF_CUST]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_QTY_OF_CUST] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set whether the promotion tactic was approved or rejected.
        /// </summary>
        public System.Int16 ProReviewCd
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_REVIEW_CD]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_REVIEW_CD] = value;
            }
        }
        
        
        /// <summary>
        /// Get or Set the deadline agreed upon to review the promotion tactic.
        /// </summary>
        public System.DateTime ProReviewDeadDt
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_REVIEW_DEAD_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_REVIEW_DEAD_DT] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the indicator identifying whether a test cell was required.
        /// </summary>
        public System.Int16 ProTestCellInd
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_TEST_CELL_IND]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_TEST_CELL_IND] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the indicator identifying whether the customer had to be targeted.
        /// </summary>
        public System.Int16 ProTrgToPrdInd
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_TRG_TO_PRD_IND]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_TRG_TO_PRD_IND] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets The organization unit identifier of the Marketing Unit charged with the Promotion Administration.
        /// </summary>
        public System.String ProAdmnOrgUnit
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_ADMN_ORG_UNIT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // Uses the same 5-character limit as ProSponOrgUnit.
                if (value != null && value.Length > 5)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProAdmnOrgUnit", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_ADMN_ORG_UNIT] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the employee identifier of the Marketing Unit charged with the Promotion Administration.
        /// </summary>
        public System.String ProAdmnEmpId
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_ADMN_EMP_ID]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // Uses the same 8-character limit as ProSponEmpId.
                if (value != null && value.Length > 8)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProAdmnEmpId", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_ADMN_EMP_ID] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the indicator identifying whether the results of the promotion tactic must be closely monitored.
        /// </summary>
        public System.Int16 ProRespMonitInd
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_RESP_MONIT_IND]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_RESP_MONIT_IND] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the frequency of the promotion.
        /// </summary>
        public System.Int16 ProRespFrqTyp
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_RESP_FRQ_TYP]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_RESP_FRQ_TYP] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the current status of the promotion.
        /// </summary>
        public System.Int16 ProStatCd
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.Int16)Tables[PROMOTION_TABLE].Rows [Index][PRO_STAT_CD]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_STAT_CD] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the detailed description of the objectives of the promotion activity.
        /// </summary>
        public System.String ProPromotionDesc
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_PROMOTION_DESC]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // Both description fields allow up to 255 characters; 255 passes and 256 throws.
                if (value != null && value.Length > 255)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProPromotionDesc", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_PROMOTION_DESC] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the description of the incentive if one was planned to be issued as part of the promotion.
        /// </summary>
        public System.String ProIncentiveDesc
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_INCENTIVE_DESC]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                if (value != null && value.Length > 255)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProIncentiveDesc", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_INCENTIVE_DESC] = value;
            }
        }
        
        /// <summary>
        /// Gets or Sets the date of the last maintenance of the record.
        /// </summary>
        public System.DateTime ProLstMaintDt
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_LST_MAINT_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_LST_MAINT_DT] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the person who last maintained the record.
        /// </summary>
        public System.String ProLstMaintBy
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_LST_MAINT_BY]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                // Audit user names are limited to 18 characters here, while CustomerGroupData
                // allows 20 for its matching fields.
                if (value != null && value.Length > 18)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProLstMaintBy", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_LST_MAINT_BY] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the person who created the record.
        /// </summary>
        public System.String ProCreateBy
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.String)Tables[PROMOTION_TABLE].Rows [Index][PRO_CREATE_BY]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                if (value != null && value.Length > 18)
                    throw new System.ArgumentOutOfRangeException("Invalid value for ProCreateBy", value, value.ToString());
                Tables[PROMOTION_TABLE].Rows [Index][PRO_CREATE_BY] = value;
            }
        }
        
        
        /// <summary>
        /// Gets or Sets the date when the record was created.
        /// </summary>
        public System.DateTime ProCreateDt
        {
            get 
            {
                if (_index < PromotionTable.Rows.Count && _index >= 0)
                    return ((System.DateTime)Tables[PROMOTION_TABLE].Rows [Index][PRO_CREATE_DT]);
                else
                {
                    throw new ArgumentOutOfRangeException("Index");
                }
            }
            set 
            {
                Tables[PROMOTION_TABLE].Rows [Index][PRO_CREATE_DT] = value;
            }
        }
       

      

        /// <summary>
        /// The current row index representing an item in the header table
        /// </summary>
        public int Index
        {
            // No bounds check is made on set; a bad value shows up only when a property is next
            // read or written.
            set
            {
                _index = value;
            }

            get 
            {
                return _index;
            }
        }


		/// <summary>
		/// Builds the Header table
		/// </summary>
		private void BuildDataTables()
		{
			// Create Header table
			DataTable table = new DataTable(PROMOTION_TABLE);

            // The column order and types here must match the casts in the properties, because each
            // getter unboxes to the type declared here.
            table.Columns.Add(PRO_PROM_ID, typeof(System.Int32));
            table.Columns.Add(PRO_PROM_TYP, typeof(System.Int16));
            table.Columns.Add(PRO_PROM_NM, typeof(System.String));
            table.Columns.Add(PRO_SPON_ORG_UNIT, typeof(System.String));
            table.Columns.Add(PRO_SPON_EMP_ID, typeof(System.String));
            table.Columns.Add(PRO_SELECTION_DT, typeof(System.DateTime));
            table.Columns.Add(PRO_CONT_MAIL_DT, typeof(System.DateTime));
            table.Columns.Add(PRO_START_DT, typeof(System.DateTime));
            table.Columns.Add(PRO_END_DT, typeof(System.DateTime));
            table.Columns.Add(PRO_QTY_OF_CUST, typeof(System.Decimal));
            table.Columns.Add(PRO_REVIEW_CD, typeof(System.Int16));
            table.Columns.Add(PRO_REVIEW_DEAD_DT, typeof(System.DateTime));
            table.Columns.Add(PRO_TEST_CELL_IND, typeof(System.Int16));
            table.Columns.Add(PRO_TRG_TO_PRD_IND, typeof(System.Int16));
            table.Columns.Add(PRO_ADMN_ORG_UNIT, typeof(System.String));
            table.Columns.Add(PRO_ADMN_EMP_ID, typeof(System.String));
            table.Columns.Add(PRO_RESP_MONIT_IND, typeof(System.Int16));
            table.Columns.Add(PRO_RESP_FRQ_TYP, typeof(System.Int16));
            table.Columns.Add(PRO_STAT_CD, typeof(System.Int16));
            table.Columns.Add(PRO_PROMOTION_DESC, typeof(System.String));
            table.Columns.Add(PRO_INCENTIVE_DESC, typeof(System.String));
            table.Columns.Add(PRO_LST_MAINT_DT, typeof(System.DateTime));
            table.Columns.Add(PRO_LST_MAINT_BY, typeof(System.String));
            table.Columns.Add(PRO_CREATE_BY, typeof(System.String));
            table.Columns.Add(PRO_CREATE_DT, typeof(System.DateTime));
			// No primary key is set, so rows with the same PRO_PROM_ID are all accepted.
			Tables.Add(table);

		}	
        /// <summary>
        /// Create a new Row in the Header Table
        /// </summary>
        public void NewRow()
        {
            // The row is added to the table with every column DBNull, and Index is not moved to
            // point at it.
            DataRow newRow;

            // NewRow gives a row that is not yet in Rows; only the Add below makes it count for
            // the range check.
            newRow = Tables[PROMOTION_TABLE].NewRow();
            Tables[PROMOTION_TABLE].Rows.Add(newRow); 
         }
	}
}
