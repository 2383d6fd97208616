-- 在线用户 (OnlineManagerDA, RegisterClientBll.CheckLogin)
CREATE TABLE USER_ONLINE (
    USER_ID              nvarchar(20) NOT NULL PRIMARY KEY,
    USER_LastActiveTime  datetime     NOT NULL,
    USER_GUID            nvarchar(50) NOT NULL,
    USER_ISLOGOUT        int          NOT NULL DEFAULT 0
)
