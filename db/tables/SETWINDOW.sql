-- The fields a list shows, per program (SW_PROG, the function code: 10020 the contact list of LinkManGridView),
-- in the order SW_SEQ, with their headers; the columns of the entity SetwindowData.
CREATE TABLE SETWINDOW (
    SW_PROG nvarchar(20) NOT NULL,
    SW_ID smallint NOT NULL,
    SW_SEQ smallint NULL,
    SW_FIELD nvarchar(50) NULL,
    SW_NAME nvarchar(100) NULL,
    SW_SHOW_FG smallint NULL,
    SW_WIDTH decimal(18,2) NULL,
    SW_TABLE nvarchar(50) NULL,
    SW_DEFAULT nvarchar(100) NULL,
    SW_SHOW_NAME nvarchar(100) NULL,
    SW_FIELD_SHOW nvarchar(100) NULL,
    SW_FIELD_FORMAT nvarchar(50) NULL,
    SW_FIELD_HALIGN nvarchar(10) NULL,
    SW_FIELD_SORT nvarchar(100) NULL,
    PRIMARY KEY (SW_PROG, SW_ID)
)
