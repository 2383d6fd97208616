/*
 * Business layer for attachments, backed by OutlookDA. Lists, single reads, adds and deletes pass
 * straight through. update reconciles the page's attachment grid with both the database and the
 * upload folder under uploadMapPath. A grid row whose AT_ID starts with "L" is a new upload: it is
 * inserted and its temporary file renamed. Other rows are already saved and are deleted, file
 * included, when marked with status 2. Add(DataTable…) runs the same pass, and GetModelList builds
 * grid rows in the shape update reads, with saved rows at status 0.
 */
using System;
using System.Data;
using Lorrolio.CRMS.DAL.CustomerResource;
using Lorrolio.CRMS.Entities;
using Lorrolio.CRMS.Entities.SystemSetting;

namespace Lorrolio.CRMS.BLL.SystemSetting
{
    /// <summary>
    /// 业务逻辑类 AttachmentBl (附件)
    /// </summary>
    public class AttachmentBl
    {
        private readonly OutlookDA dal = new OutlookDA();

        /// <summary>
        /// 已上传附件的保存文件名 (分块上传时续写同一文件)
        /// </summary>
        public string GetExistFileName(string relationKey, int type, string fileName, string accessFrom)
        {
            return dal.GetExistFileName(relationKey, type, fileName);
        }

        /// <summary>
        /// 关联记录的附件
        /// </summary>
        public System.Data.DataTable GetItems(string relationKey, int type)
        {
            return dal.GetItems(relationKey, type);
        }

        /// <summary>
        /// 删除关联记录的附件记录
        /// </summary>
        public void DeleteRel(string relationKey, int type)
        {
            dal.DeleteRel(relationKey, type);
        }

        /// <summary>
        /// 附件列表的空表
        /// </summary>
        public System.Data.DataTable GetDocItemDataTable()
        {
            return dal.GetDocItemDataTable();
        }
    

        /// <summary>
        /// 保存新记录的附件 (页面上传列表中未标记删除的行)
        /// </summary>
        public void Add(DataTable docItem, string relationKey, ConstantEnum.AttachMementType type, string uploadMapPath)
        {
            update(docItem, relationKey, type, uploadMapPath);
        }

        /// <summary>
        /// 保存附件列表的改动：新上传的行 (AT_ID 为 "L" 起头的临时号) 写入，其文件去掉上传时的临时前缀 "员工编号_"
        /// (AttachFile 首次打开时删除的文件)；已保存而标记删除 (AT_STATUS 2) 的删除并删去文件
        /// </summary>
        public void update(DataTable docItem, string relationKey, ConstantEnum.AttachMementType type, string uploadMapPath)
        {
            // A null table changes nothing.
            if (docItem == null)
            {
                return;
            }
            foreach (DataRow row in docItem.Rows)
            {
                string id = row["AT_ID"].ToString();
                // A DBNull status counts as not deleted.
                bool deleted = row["AT_STATUS"] != DBNull.Value && Convert.ToInt32(row["AT_STATUS"]) == 2;
                if (id.StartsWith("L"))
                {
                    // A new upload marked deleted is skipped, since no database row exists for it.
                    if (deleted)
                    {
                        continue;
                    }
                    ATTACHMENT model = new ATTACHMENT();
                    model.AT_FILE_NAME = row["AT_FILE_NAME"].ToString();
                    model.AT_FILE_URL = row["AT_FILE_URL"].ToString();
                    // The temporary marker is "/" + uploader + "_" inside the URL. For example,
                    // uploader E001 with URL "files/E001_a.doc" becomes "files/a.doc". The file is
                    // moved to that path under uploadMapPath and the row stores the new URL. A URL
                    // without the marker is stored unchanged. If File.Move throws, the loop stops
                    // and rows handled earlier stay written.
                    string temp = "/" + row["AT_UPLOAD_BY"] + "_";
                    if (model.AT_FILE_URL.Contains(temp))
                    {
                        string saved = model.AT_FILE_URL.Replace(temp, "/");
                        System.IO.File.Move(System.IO.Path.Combine(uploadMapPath, model.AT_FILE_URL), System.IO.Path.Combine(uploadMapPath, saved));
                        model.AT_FILE_URL = saved;
                    }
                    model.AT_RELATION_KEY = relationKey;
                    model.AT_TYPE = (int)type;
                    // New rows are stored with status 1, whatever the grid held.
                    model.AT_STATUS = 1;
                    model.AT_UPLOAD_BY = row["AT_UPLOAD_BY"].ToString();
                    dal.AddAttachment(model);
                }
                else if (deleted)
                {
                    // Saved rows carry a numeric AT_ID. The database row is removed before the
                    // file, and a file that no longer exists is passed over.
                    dal.DeleteAttachment(Convert.ToInt32(id));
                    string file = System.IO.Path.Combine(uploadMapPath, row["AT_FILE_URL"].ToString());
                    if (System.IO.File.Exists(file))
                    {
                        System.IO.File.Delete(file);
                    }
                }
            }
        }

        /// <summary>
        /// 关联记录的附件 (页面的附件列表：已保存的行 AT_STATUS 为 0，新上传的为 1，标记删除的为 2)
        /// </summary>
        public System.Collections.Generic.List<ATTACHMENT> GetModelList(string relationKey, int type)
        {
            System.Collections.Generic.List<ATTACHMENT> list = new System.Collections.Generic.List<ATTACHMENT>();
            foreach (DataRow row in dal.GetItems(relationKey, type).Rows)
            {
                ATTACHMENT model = new ATTACHMENT();
                model.AT_ID = Convert.ToInt32(row["AT_ID"]);
                model.AT_FILE_NAME = row["AT_FILE_NAME"].ToString();
                model.AT_FILE_URL = row["AT_FILE_URL"].ToString();
                model.AT_RELATION_KEY = row["AT_RELATION_KEY"].ToString();
                model.AT_TYPE = type;
                // Rows read back are set to 0, so update leaves them alone unless the page marks
                // them 2. Their AT_ID comes from Convert.ToInt32, so it never starts with "L".
                model.AT_STATUS = 0;
                model.AT_UPLOAD_BY = row["AT_UPLOAD_BY"].ToString();
                if (row["AT_UPLOAD_DT"] != DBNull.Value)
                {
                    model.AT_UPLOAD_DT = Convert.ToDateTime(row["AT_UPLOAD_DT"]);
                }
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 保存一条附件
        /// </summary>
        public bool Add(ATTACHMENT model)
        {
            return dal.AddAttachment(model);
        }

        /// <summary>
        /// 删除一条附件
        /// </summary>
        public bool Delete(int id)
        {
            return dal.DeleteAttachment(id);
        }

        /// <summary>
        /// 按 AT_ID 取一个附件，没有时返回null
        /// </summary>
        public Lorrolio.CRMS.Entities.SystemSetting.ATTACHMENT GetModel(int atId)
        {
            return dal.GetAttachment(atId);
        }
    }
}
