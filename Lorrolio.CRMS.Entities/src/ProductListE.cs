/*
 * Serializable holder for one product row. It covers number, name, class, specification, prices,
 * unit code and name, and sale dates. It also holds the description, remark, stop flag, picture,
 * type, service-period fields, audit fields and a query filter string. Every property is a plain
 * get/set over a private field with no checks or conversion, so whatever is assigned is read back
 * unchanged.
 */
using System;

namespace Lorrolio.CRMS.Entities
{
    /// <summary>
    /// 实体类 PRODUCT (产品)
    /// </summary>
    [Serializable]
    public class ProductListE
    {
        /// <summary>
        /// Explicit empty constructor; value-type fields start at 0, false or DateTime.MinValue,
        /// and strings start at null.
        /// </summary>
        public ProductListE()
        { }

        private string _prod_prod_no;
        /// <summary>
        /// 产品编号
        /// </summary>
        public string PROD_PROD_NO
        {
            set { _prod_prod_no = value; }
            get { return _prod_prod_no; }
        }
        private string _prod_name;
        /// <summary>
        /// 产品名称
        /// </summary>
        public string PROD_NAME
        {
            set { _prod_name = value; }
            get { return _prod_name; }
        }
        /// <summary>
        /// Class id as an int, so an unset product reads class 0.
        /// </summary>
        private int _prod_class_id;
        /// <summary>
        /// 产品类别
        /// </summary>
        public int PROD_CLASS_ID
        {
            set { _prod_class_id = value; }
            get { return _prod_class_id; }
        }
        private string _prod_spec;
        /// <summary>
        /// 规格
        /// </summary>
        public string PROD_SPEC
        {
            set { _prod_spec = value; }
            get { return _prod_spec; }
        }
        /// <summary>
        /// Decimal avoids binary rounding, so a price such as 19.99 is read back exactly.
        /// </summary>
        private decimal _prod_unit_price;
        /// <summary>
        /// 单价
        /// </summary>
        public decimal PROD_UNIT_PRICE
        {
            set { _prod_unit_price = value; }
            get { return _prod_unit_price; }
        }
        private int _prod_unit_measure;
        /// <summary>
        /// 单位 (CODE_DESCR MEASURE)
        /// </summary>
        public int PROD_UNIT_MEASURE
        {
            set { _prod_unit_measure = value; }
            get { return _prod_unit_measure; }
        }
        /// <summary>
        /// The unit name is stored beside the PROD_UNIT_MEASURE code; nothing in this class keeps
        /// the two in step.
        /// </summary>
        private string _prod_unit_name;
        /// <summary>
        /// 单位名称
        /// </summary>
        public string PROD_UNIT_NAME
        {
            set { _prod_unit_name = value; }
            get { return _prod_unit_name; }
        }
        /// <summary>
        /// Separate from PROD_UNIT_PRICE; the class stores both prices without comparing them.
        /// </summary>
        private decimal _prod_mini_price;
        /// <summary>
        /// 最低价
        /// </summary>
        public decimal PROD_MINI_PRICE
        {
            set { _prod_mini_price = value; }
            get { return _prod_mini_price; }
        }
        /// <summary>
        /// Non-nullable, so a product with no such date reads DateTime.MinValue.
        /// </summary>
        private DateTime _prod_maint_dt;
        /// <summary>
        /// 最后销售日期
        /// </summary>
        public DateTime PROD_MAINT_DT
        {
            set { _prod_maint_dt = value; }
            get { return _prod_maint_dt; }
        }
        private string _prod_desc;
        /// <summary>
        /// 描述
        /// </summary>
        public string PROD_DESC
        {
            set { _prod_desc = value; }
            get { return _prod_desc; }
        }
        private string _prod_remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string PROD_REMARK
        {
            set { _prod_remark = value; }
            get { return _prod_remark; }
        }
        /// <summary>
        /// Spelled PORD, unlike the other PROD_ members; refer to it exactly as written.
        /// </summary>
        private bool _pord_stop_fg;
        /// <summary>
        /// 停售
        /// </summary>
        public bool PORD_STOP_FG
        {
            set { _pord_stop_fg = value; }
            get { return _pord_stop_fg; }
        }
        /// <summary>
        /// Only a file name is held here, not the image data.
        /// </summary>
        private string _prod_picture;
        /// <summary>
        /// 图片文件名
        /// </summary>
        public string PROD_PICTURE
        {
            set { _prod_picture = value; }
            get { return _prod_picture; }
        }
        /// <summary>
        /// Plain int type code; the service-period fields below are stored whatever this value is.
        /// </summary>
        private int _prod_typ_cd;
        /// <summary>
        /// 产品类型 (2 服务类，有服务期限)
        /// </summary>
        public int PROD_TYP_CD
        {
            set { _prod_typ_cd = value; }
            get { return _prod_typ_cd; }
        }
        /// <summary>
        /// A bare count that is read together with PROD_EXPIRY_UNIT. For example, 12 with one unit
        /// code means a different span than 12 with another.
        /// </summary>
        private int _prod_expiry;
        /// <summary>
        /// 服务期限
        /// </summary>
        public int PROD_EXPIRY
        {
            set { _prod_expiry = value; }
            get { return _prod_expiry; }
        }
        private int _prod_expiry_unit;
        /// <summary>
        /// 服务期限单位
        /// </summary>
        public int PROD_EXPIRY_UNIT
        {
            set { _prod_expiry_unit = value; }
            get { return _prod_expiry_unit; }
        }
        private string _prod_create_by;
        /// <summary>
        /// 创建人
        /// </summary>
        public string PROD_CREATE_BY
        {
            set { _prod_create_by = value; }
            get { return _prod_create_by; }
        }
        /// <summary>
        /// The creation and last-maintain times are non-nullable, reading DateTime.MinValue until
        /// set.
        /// </summary>
        private DateTime _prod_create_dt;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime PROD_CREATE_DT
        {
            set { _prod_create_dt = value; }
            get { return _prod_create_dt; }
        }
        private string _prod_lst_maint_by;
        /// <summary>
        /// 最后修改人
        /// </summary>
        public string PROD_LST_MAINT_BY
        {
            set { _prod_lst_maint_by = value; }
            get { return _prod_lst_maint_by; }
        }
        private DateTime _prod_lst_maint_dt;
        /// <summary>
        /// 最后修改时间
        /// </summary>
        public DateTime PROD_LST_MAINT_DT
        {
            set { _prod_lst_maint_dt = value; }
            get { return _prod_lst_maint_dt; }
        }
        /// <summary>
        /// Lower-case property holding a filter string. It is not a product column but rides on the
        /// entity, so one object can carry both the data and the condition.
        /// </summary>
        private string _where;
        /// <summary>
        /// 查询条件 (导出时所用)
        /// </summary>
        public string where
        {
            set { _where = value; }
            get { return _where; }
        }
    }
}
