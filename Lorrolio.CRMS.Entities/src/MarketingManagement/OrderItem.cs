using System;
using System.Data;
using System.Runtime.Serialization;
namespace Lorrolio.CRMS.Entities.MarketingManagement
{
	/// <summary>
	/// The Class named ORDERITEM order entry list
	/// </summary>
	[System.SerializableAttribute()]
	public class OrderItem : System.Data.DataSet
	{		
		/// <summary>
		/// The table name of ORDERITEM
		/// </summary>
		public const string ORDERITEM_TABLE = "ORDERITEM";
		/// <summary>
		/// ORDERITEM.NUMBER 序号
		/// fild type : int(4,0)
		/// </summary>
		public const string NUMBER = "NUMBER";
		/// <summary>
		/// ORDERITEM.PRODUCTNUMBER 产品编号
		/// fild type : varchar(18)
		/// </summary>
		public const string PRODUCTNUMBER = "PRODUCTNUMBER";
		/// <summary>
		/// ORDERITEM.PRODUCTNAME 产品名称
		/// fild type : varchar(50)
		/// </summary>
		public const string PRODUCTNAME = "PRODUCTNAME";
		/// <summary>
		/// ORDERITEM.PRODUCTSPEC 产品规格
		/// fild type : varchar(50)
		/// </summary>
		public const string PRODUCTSPEC = "PRODUCTSPEC";
		/// <summary>
		/// ORDERITEM.PRODUCTPRICE 产品价格
		/// fild type : money(19,4)
		/// </summary>
		public const string PRODUCTPRICE = "PRODUCTPRICE";
		/// <summary>
		/// ORDERITEM.PRODUCTUNIT 产品单位
		/// fild type : varchar(20)
		/// </summary>
		public const string PRODUCTUNIT = "PRODUCTUNIT";
		/// <summary>
		/// ORDERITEM.PRODUCTQTY 数量
		/// fild type : float(8,0)
		/// </summary>
		public const string PRODUCTQTY = "PRODUCTQTY";
		/// <summary>
		/// ORDERITEM.PRODUCTUNITFLAG 单位标志
		/// fild type : bit(1,0)
		/// </summary>
		public const string PRODUCTUNITFLAG = "PRODUCTUNITFLAG";
		/// <summary>
		/// ORDERITEM.PRODUCTDIS 折扣
		/// fild type : float(8,0)
		/// </summary>
		public const string PRODUCTDIS = "PRODUCTDIS";
		/// <summary>
		/// ORDERITEM.PRODUCTFACTPRICE 折后价
		/// fild type : money(19,4)
		/// </summary>
		public const string PRODUCTFACTPRICE = "PRODUCTFACTPRICE";
		/// <summary>
		/// ORDERITEM.PRODUCTTOTAL 合计
		/// fild type : money(19,4)
		/// </summary>
		public const string PRODUCTTOTAL = "PRODUCTTOTAL";

		/// <summary>
		/// Row position for every field property; it starts at 0 and is not range-checked when set.
		/// </summary>
		private int _index = 0;

		/// <summary>
		/// Default constructor
		/// </summary>
		public OrderItem() 
		{
			BuildDataTables();
		}
		
		/// <summary>
		/// Deserialization constructor: the tables come from the stream, not from BuildDataTables.
		/// </summary>
		public OrderItem(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		#region Property Definition

		/// <summary>
		/// the table of OrderItemTable
		/// </summary>
		public System.Data.DataTable OrderItemTable
		{
            get
            {
				// Only the table count is checked before looking the table up by name.
				if (Tables.Count > 0)
				{
				    return Tables[ORDERITEM_TABLE];
				}
				else
				{
					throw new ArgumentOutOfRangeException("Index");
				}
            }
		}

		/// <summary>
		/// ORDERITEM.Number
		/// fild type :int
		/// </summary>
		public int Number
		{
			get {
				// Getters cast the cell straight to the column type, so reading an unset field on
				// a new row throws InvalidCastException on DBNull.
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (int) Tables[ORDERITEM_TABLE].Rows[Index][NUMBER];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				// Setters do not check Index, so writing before NewRow fails inside the DataTable
				// row lookup.
				Tables[ORDERITEM_TABLE].Rows[Index][NUMBER] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductNumber
		/// fild type :varchar(18)
		/// </summary>
		public string ProductNumber
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (string) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTNUMBER];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				// The limit is checked before the write, so a value that is too long leaves the
				// row unchanged; null is not length-checked.
				if( value != null  && value.Length > 18)
					throw new ArgumentOutOfRangeException("Invalid value for ProductNumber", value, value.ToString());
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTNUMBER] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductName
		/// fild type :varchar(50)
		/// </summary>
		public string ProductName
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (string) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTNAME];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 60)
					throw new ArgumentOutOfRangeException("Invalid value for ProductName", value, value.ToString());
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTNAME] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductSpec
		/// fild type :varchar(50)
		/// </summary>
		public string ProductSpec
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (string) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTSPEC];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 50)
					throw new ArgumentOutOfRangeException("Invalid value for ProductSpec", value, value.ToString());
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTSPEC] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductPrice
		/// fild type :money(19,4)
		/// </summary>
		public decimal ProductPrice
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (decimal) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTPRICE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTPRICE] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductUnit
		/// fild type :varchar(20)
		/// </summary>
		public string ProductUnit
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (string) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTUNIT];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				if( value != null  && value.Length > 20)
					throw new ArgumentOutOfRangeException("Invalid value for ProductUnit", value, value.ToString());
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTUNIT] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.PorductQTY
		/// fild type :float(8,0)
		/// </summary>
		public double PorductQTY
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (double) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTQTY];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTQTY] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductUnitFlag
		/// fild type :bit(1,0)
		/// </summary>
		public bool ProductUnitFlag
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (bool) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTUNITFLAG];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTUNITFLAG] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductDIS
		/// fild type :float(8,0)
		/// </summary>
		public double ProductDIS
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (double) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTDIS];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTDIS] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductFactPrice
		/// fild type :money(19,4)
		/// </summary>
		public decimal ProductFactPrice
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (decimal) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTFACTPRICE];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTFACTPRICE] = value;
			}
		}

		/// <summary>
		/// ORDERITEM.ProductTotal
		/// fild type :money(19,4)
		/// </summary>
		public decimal ProductTotal
		{
			get {
				if( _index < OrderItemTable.Rows.Count && _index >= 0 )
            		return (decimal) Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTTOTAL];
            	else
            	{
            		throw new ArgumentOutOfRangeException("Index");
            	}
			}
			set{
				
				Tables[ORDERITEM_TABLE].Rows[Index][PRODUCTTOTAL] = value;
			}
		}

		/// <summary>
		/// if mutil row this.Index is row index
		/// </summary>
		public int Index
		{
			get
			{ 
				return _index;
			}
			set
			{
				_index = value;
			}
		}
		#endregion

		/// <summary>
		/// Each column type here must match the direct cast in its getter, or reads throw
		/// InvalidCastException.
		/// </summary>
		private void BuildDataTables()
		{
			var orderItemTable = new DataTable(ORDERITEM_TABLE);
			orderItemTable.Columns.Add(NUMBER, typeof (int));
			orderItemTable.Columns.Add(PRODUCTNUMBER, typeof (string));
			orderItemTable.Columns.Add(PRODUCTNAME, typeof (string));
			orderItemTable.Columns.Add(PRODUCTSPEC, typeof (string));
			orderItemTable.Columns.Add(PRODUCTPRICE, typeof (decimal));
			orderItemTable.Columns.Add(PRODUCTUNIT, typeof (string));
			orderItemTable.Columns.Add(PRODUCTQTY, typeof (double));
			orderItemTable.Columns.Add(PRODUCTUNITFLAG, typeof (bool));
			orderItemTable.Columns.Add(PRODUCTDIS, typeof (double));
			orderItemTable.Columns.Add(PRODUCTFACTPRICE, typeof (decimal));
			orderItemTable.Columns.Add(PRODUCTTOTAL, typeof (decimal));
			Tables.Add(orderItemTable);
		}

		/// <summary>
		/// Appends an empty row with every field DBNull and leaves Index unchanged.
		/// </summary>
		public void NewRow()
		{
			var newRow = Tables[ORDERITEM_TABLE].NewRow();
			Tables[ORDERITEM_TABLE].Rows.Add(newRow);
		}
	}
}
