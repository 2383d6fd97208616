-- When to remind of a record: RMD_RELATE_TYP_CD 1 activity, 2 memo; RMD_RELATE_KEY its key.
CREATE TABLE REMIND (
    RMD_RELATE_KEY nvarchar(50) NOT NULL,
    RMD_RELATE_TYP_CD int NOT NULL,
    RMD_RMIND_TIME datetime NULL
)
