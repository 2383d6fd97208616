/*
 * Reads and updates the SMS settings table SETSMS, which holds one sms_fg value per sms_classid,
 * through the shared SqlHelper instance.
 */
using System;
using System.Data;
using System.Text;
using Lorrolio.CRMS.Common;

namespace Lorrolio.CRMS.DAL.SystemSetting
{   
    public class NoteSetDA
    {
     private static SqlHelper database = SqlHelper.GetInstance();


     /// <summary>
     /// 获得所有的短信设置信息
     /// </summary>
     /// <returns>返回信息的DataTable</returns>
     public DataTable GetAllNote()
     {
         DataTable dt = new DataTable();
         string strSql = @"select * from dbo.SETSMS";

         database.LoadData(strSql, ref dt);

         return dt;

     }


     /// <summary>
     /// 查询短信项目是否设置
     /// </summary>
     /// <param name="classId">短信项目的唯一id</param>
     /// <returns>短信项目的设置值</returns>
     public bool GetClassFg(int classId)
     {
         StringBuilder strSql = new StringBuilder();
         strSql.AppendFormat(" select sms_fg from SETSMS  where sms_classid = {0}",classId);

         // ExecuteScalar gives the first column of the first row. If no row matches, the result is
         // null, and Convert.ToBoolean turns null into false.
         object obj = database.ExecuteScalar(strSql.ToString());

         /****
          * 查找短信设置出错，返回false，放弃发信
          ***/
         if (Convert.ToBoolean(obj))
             return true;
         else
             return false;
     }


     /// <summary>
     /// 修改短信设置
     /// </summary>
     /// <param name="id">短信项目的唯一id</param>
     /// <param name="isSet">短信项目是否设置</param>
     /// <returns>是否修改成功</returns>
     public bool UpdateNote(int id, string isSet)
     {
         StringBuilder strSql = new StringBuilder();
         // isSet is written as a quoted literal after its quotes are doubled. Any database error
         // is caught and reported only as false.
         strSql.AppendFormat(" update SETSMS set sms_fg = '{0}' where sms_classid = {1}",SqlText(isSet),id);
         try
         {
             database.ExecuteNonquery(strSql.ToString());
             return true;
         }
         catch
         {
             return false;
         }
     }

     /// <summary>
     /// 转义SQL字符串中的单引号
     /// </summary>
     private static string SqlText(string value)
     {
         // Doubles single quotes the same way the complaint class does, and returns an empty
         // string for null.
         return value == null ? string.Empty : value.Replace("'", "''");
     }

    }
}
