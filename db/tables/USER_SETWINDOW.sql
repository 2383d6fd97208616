-- A user's own choice of the fields a list shows (SetWindowBL, CustomWindowInfo): the fields of SETWINDOW
-- (USW_PROG, USW_ID) in the user's order USW_SEQ. A user without rows for a program sees its SW_SHOW_FG = 1 fields.
CREATE TABLE USER_SETWINDOW (
    USW_USER_ID nvarchar(20) NOT NULL,
    USW_PROG nvarchar(20) NOT NULL,
    USW_ID smallint NOT NULL,
    USW_SEQ smallint NOT NULL,
    PRIMARY KEY (USW_USER_ID, USW_PROG, USW_ID)
)
