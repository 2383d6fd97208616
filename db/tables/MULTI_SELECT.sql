-- Several selected people/items of one record (MS_RALATION_CLASS names the kind, e.g. 'Activity', 'MAIL_STATION').
CREATE TABLE MULTI_SELECT (
    MS_RALATION_CLASS nvarchar(50) NOT NULL,
    MS_RALATION_KEY nvarchar(50) NOT NULL,
    MS_SELECT_KEY nvarchar(50) NOT NULL,
    MS_SELECT_NM nvarchar(100) NULL,
    MS_SELECT_TYPE int NULL,
    MS_SELECT_STATE int NULL,
    MS_SELECT_EMAIL nvarchar(200) NULL,
    MS_SELECT_DEPT nvarchar(50) NULL
)
