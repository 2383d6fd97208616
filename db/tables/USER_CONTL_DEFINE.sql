-- 旧权限的程序清单：UC_PROG 为 Lorrolio.CRMS.Common.Function 的编号，UC_PROG_CLASS 为其首位 (模块)；UC_PROG_FG 0 参与权限设定
CREATE TABLE USER_CONTL_DEFINE (
    UC_PROG         nvarchar(20) NOT NULL PRIMARY KEY,
    UC_PROG_NM      nvarchar(50) NOT NULL,
    UC_PROG_CLASS   int          NOT NULL,
    UC_PROG_CLASSNM nvarchar(50) NOT NULL,
    UC_PROG_FG      int          NOT NULL DEFAULT 0
)
