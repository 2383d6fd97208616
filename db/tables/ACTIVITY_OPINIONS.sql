-- 活动的上级意见 (ActivityOpinion，ActivityInfo 以对话框打开)：AO_ACT_KEY 为 ACTIVITY.ACT_KEY
CREATE TABLE ACTIVITY_OPINIONS (
    AO_KEY            int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AO_ACT_KEY        nvarchar(18)   NULL,
    AO_CONTENT        nvarchar(2000) NULL,
    AO_CREATE_BY      nvarchar(18)   NULL,
    AO_CREATE_DT      datetime       NULL,
    AO_LST_UPDATE_BY  nvarchar(18)   NULL,
    AO_LST_UPDATE_DT  datetime       NULL
)
