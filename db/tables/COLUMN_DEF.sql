-- A field a condition can test (LogicExpression): its table, column, business name, length, type
-- (the ADO type number the screen's operators and SQLBuilder go by) and the SQL function
-- ('1' a field of the main table, an aggregate goes to HAVING); COL_ID and the value control (ColumnDefineBL, CreateCustGroup:
-- DROPDOWNLIST, DATEPICKER, RADIOBUTTONLIST, else a text box).
CREATE TABLE COLUMN_DEF (
    COL_ID int IDENTITY(1,1) NOT NULL,
    COL_TBL_NM nvarchar(50) NOT NULL,
    COL_NM nvarchar(50) NOT NULL,
    COL_BUS_NM nvarchar(100) NULL,
    COL_LEN int NULL,
    COL_INT_TYP_CD nvarchar(10) NULL,
    COL_SQLFUNC nvarchar(200) NULL,
    COL_VALUE_CTRL_TYPE nvarchar(20) NULL
)
