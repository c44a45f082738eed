/*
 * Mirrors rows of the target, PDFs, MODELTYPES and Errorlog tables as plain field bags, all
 * reached through the connection string in LanDB.Connstr. Each UpdateToDB method selects the row
 * whose ID matches the object and copies every field onto that DataRow. An OdbcCommandBuilder then
 * generates the UPDATE that the adapter sends, so an object must carry the ID of a row that
 * already exists before it is saved. The static helpers build SQL text by concatenation and pass
 * it to LanDB.GetLong or LanDB.GetDBStringlist, and the insert helpers also take the session from
 * LanDB.GetCurrentSessionID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.Odbc;

namespace MQCenter.LanDBcls
{
    /// <summary>
    /// One patient to be archived, with one public field per column of the target table; ID is the
    /// key that UpdateToDB looks up.
    /// </summary>
    public class Target
    {
        public long ID;
        public string PID;
        public string regID;
        public long SessionID;
        public long status;
        public string VID;
        public string PName;
        public string sex;
        public string IDCard;
        public DateTime in_date;
        public DateTime out_date;
        public string in_dept;
        public string out_dept;
        public string out_diag;
        public DateTime EMRINPATIENTDATE;
        public string DEPTID;
        public string AREAID;
        public long pagecount;
        public DateTime creattime;
        public DateTime starttime;
        public DateTime endtime;
        public int errorcount;
        /// <summary>
        /// Rows[0] throws IndexOutOfRangeException when no row has this ID. Every listed column is
        /// overwritten, so fields never set on the object write their default values (0, null,
        /// DateTime.MinValue) over what was stored.
        /// </summary>
        public void UpdateToDB()
        {
            string mySQL;

            mySQL = "select top 1 * from target where ID=" + this.ID;

            OdbcCommand objCmd = new OdbcCommand();
            objCmd.Connection = new OdbcConnection(LanDB.Connstr);

            OdbcDataAdapter objDa = new OdbcDataAdapter(mySQL, objCmd.Connection);
            DataTable objTable = new DataTable();
            objDa.Fill(objTable);

            DataRow objRow = objTable.Rows[0];

            // The builder must be created before Update is called: it attaches to the adapter and
            // derives the UPDATE from the select's key column, and without it the adapter has no
            // update command for the modified row.
            OdbcCommandBuilder objCb = new OdbcCommandBuilder(objDa);

            objRow["PID"] = this.PID;
            objRow["regID"] = this.regID;
            objRow["status"] = this.status;
            objRow["SessionID"] = this.SessionID;
            objRow["VID"] = this.VID;
            objRow["PName"] = this.PName;
            objRow["sex"] = this.sex;
            objRow["IDCard"] = this.IDCard;
            objRow["in_date"] = this.in_date;
            objRow["out_date"] = this.out_date;
            objRow["in_dept"] = this.in_dept;
            objRow["out_dept"] = this.out_dept;
            objRow["out_diag"] = this.out_diag;
            objRow["EMRINPATIENTDATE"] = this.EMRINPATIENTDATE;
            objRow["DEPTID"] = this.DEPTID;
            objRow["AREAID"] = this.AREAID;
            objRow["pagecount"] = this.pagecount;
            objRow["creattime"] = this.creattime;
            objRow["starttime"] = this.starttime;
            objRow["endtime"] = this.endtime;
            objRow["errorcount"] = this.errorcount;

            // Only the single modified row is sent. The adapter opens and closes the connection
            // itself in Fill and Update, because it is never opened here.
            objDa.Update(objTable);

            objTable.Dispose();
            objDa.Dispose();
            objCmd.Dispose();
        }
        /// <summary>
        /// 获取患者当前合计登记文件页数
        /// </summary>
        public static long GetPageCount(long TargetID)
        {
            // Only rows with status 1 are summed: files of 3 and 5 pages with status 1 plus a
            // 4-page file with status 0 give 8.
            return LanDB.GetLong("select sum(pagecount) from pdfs where TargetID=" + TargetID + " and status=1");
        }
        /// <summary>
        /// Each path is joined in SQL as folder + '\' + filename, so folder D:\pdf and file a.pdf
        /// give D:\pdf\a.pdf. Any exception while deleting a file is swallowed, so the rows below
        /// are still removed.
        /// </summary>
        public static void ReSetTarget(Target thetarget)
        {
            String[] thefilelist = LanDB.GetDBStringlist("select folder+'\\'+filename from PDFs where TargetID=" + thetarget.ID);
            for (int m = 0; m < thefilelist.Length; m++)
            {
                try
                {
                    System.IO.File.Delete(thefilelist[m]);
                }
                catch (Exception) { }
            }
            // The row delete runs even when files could not be deleted, and GetLong's return value
            // is discarded.
            LanDB.GetLong("delete from pdfs where targetID=" + thetarget.ID);
        }
        /// <summary>
        /// Same as the overload above but takes a bare ID, and calls File.Delete only after
        /// File.Exists confirms the path.
        /// </summary>
        public static void ReSetTarget(long targetID)
        {
            String[] thefilelist = LanDB.GetDBStringlist("select folder+'\\'+filename from PDFs where TargetID=" + targetID);
            for (int m = 0; m < thefilelist.Length; m++)
            {
                try
                {
                    if (System.IO.File.Exists(thefilelist[m]) == true)
                    {
                        System.IO.File.Delete(thefilelist[m]);
                    }
                }
                catch (Exception) { }
            }
            LanDB.GetLong("delete from pdfs where targetID=" + targetID);
        }
    }
    /// <summary>
    /// One generated PDF document, with one field per column of the PDFs table; the count helpers
    /// treat status 1 as the registered state.
    /// </summary>
    public class PDFs
    {
        public long ID;
        public int JobID;
        public int typeID;
        public int SessionID;
        public int TargetID;
        public DateTime CreatTime;
        public int pagecount;
        public string folder;
        public string filename;
        public string MD5Hash;
        public string PDFtext;
        public string bigclassname;
        public string smallclassname;
        public int status;
        public long filesize;
        /// <summary>
        /// Same select-copy-update pattern as Target.UpdateToDB, so the ID must name an existing
        /// row and every column is overwritten.
        /// </summary>
        public void UpdateToDB()
        {
            string mySQL;

            mySQL = "select top 1 * from PDFs where Id=" + this.ID;

            OdbcCommand objCmd = new OdbcCommand();
            objCmd.Connection = new OdbcConnection(LanDB.Connstr);

            OdbcDataAdapter objDa = new OdbcDataAdapter(mySQL, objCmd.Connection);
            DataTable objTable = new DataTable();
            objDa.Fill(objTable);

            DataRow objRow = objTable.Rows[0];

            OdbcCommandBuilder objCb = new OdbcCommandBuilder(objDa);

            objRow["JobID"] = this.JobID;
            objRow["typeID"] = this.typeID;
            objRow["SessionID"] = this.SessionID;
            objRow["TargetID"] = this.TargetID;
            objRow["CreatTime"] = this.CreatTime;
            objRow["pagecount"] = this.pagecount;
            objRow["folder"] = this.folder;
            objRow["filename"] = this.filename;
            objRow["MD5Hash"] = this.MD5Hash;
            objRow["PDFtext"] = this.PDFtext;
            objRow["bigclassname"] = this.bigclassname;
            objRow["smallclassname"] = this.smallclassname;
            objRow["status"] = this.status;
            objRow["filesize"] = this.filesize;

            objDa.Update(objTable);

            objTable.Dispose();
            objDa.Dispose();
            objCmd.Dispose();
        }
        /// <summary>
        /// 创建一个新的PDFs记录
        /// </summary>
        public static long newPDF(int targetid, string bigclassname, string smallclassname)
        {
            return LanDB.GetLong("insert into pdfs (TargetID, SessionID, CreatTime, bigclassname, smallclassname, status, filesize) " +
             "values (" + targetid + "," + LanDB.GetCurrentSessionID() + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + (bigclassname ?? "").Replace("'", "''") + "','" + (smallclassname ?? "").Replace("'", "''") + "',1,0)");
        }
        /// <summary>
        /// 获取当前Session群发文件数
        /// </summary>
        public static long GetPDFsBySessionID(long sessionID)
        {
            // Defaults the status to 1.
            return GetPDFsBySessionID(sessionID, 1);
        }
        /// <summary>
        /// 获取当前Session对应状态文件数
        /// </summary>
        public static long GetPDFsBySessionID(long sessionID, int Status)
        {
            // Only rows with filesize above zero are counted: a session with three status-1 rows,
            // one of them still at filesize 0, gives 2.
            return LanDB.GetLong("select count(ID) from  PDFs where sessionID=" + sessionID + " and status=" + Status + " and filesize>0");
        }
        public static long GetPDFsBySessionIDTid(long sessionID, long targetID)
        {
            // Counts status-1 rows for one session and one target. Unlike the session count above,
            // it has no filesize filter, so rows with zero size are included.
            return LanDB.GetLong("select count(ID) from PDFs where SessionID=" + sessionID + " and targetid=" + targetID + " and status=1");
        }
    }
    /// <summary>
    /// One document model type row from MODELTYPES, keyed by ID.
    /// </summary>
    public class Modeltypes
    {
        public long ID;
        public int type;
        public string Modelname;
        public string Modelcode;
        public string ModelDllPath;
        public int isband;
        public int orders;
        public int allowautocommit;
        /// <summary>
        /// Same pattern as the other UpdateToDB methods: the row with this ID must exist, and every
        /// column except ID is overwritten.
        /// </summary>
        public void UpdateToDB()
        {
            string mySQL;

            mySQL = "select top 1 * from MODELTYPES where Id=" + this.ID;

            OdbcCommand objCmd = new OdbcCommand();
            objCmd.Connection = new OdbcConnection(LanDB.Connstr);

            OdbcDataAdapter objDa = new OdbcDataAdapter(mySQL, objCmd.Connection);
            DataTable objTable = new DataTable();
            objDa.Fill(objTable);

            DataRow objRow = objTable.Rows[0];

            OdbcCommandBuilder objCb = new OdbcCommandBuilder(objDa);


            objRow["type"] = this.type;
            objRow["Modelname"] = this.Modelname;
            objRow["Modelcode"] = this.Modelcode;
            objRow["ModelDllPath"] = this.ModelDllPath;
            objRow["isband"] = this.isband;
            objRow["orders"] = this.orders;
            objRow["allowautocommit"] = this.allowautocommit;

            objDa.Update(objTable);

            objTable.Dispose();
            objDa.Dispose();
            objCmd.Dispose();
        }
    }
    /// <summary>
    /// One error entry tied to a target, session and job, keyed by ID.
    /// </summary>
    public class Errorlog
    {
        public long ID;
        public int TargetID;
        public long SessionID;
        public DateTime Errortime;
        public int JobID;
        public string regID;
        public string PID;
        public string ErrorCode;
        public string ErrorText;
        /// <summary>
        /// Same pattern as the other UpdateToDB methods: the row with this ID must exist, and every
        /// listed column is overwritten from the fields.
        /// </summary>
        public void UpdateToDB()
        {
            string mySQL;

            mySQL = "select top 1 * from Errorlog where Id=" + this.ID;

            OdbcCommand objCmd = new OdbcCommand();
            objCmd.Connection = new OdbcConnection(LanDB.Connstr);

            OdbcDataAdapter objDa = new OdbcDataAdapter(mySQL, objCmd.Connection);
            DataTable objTable = new DataTable();
            objDa.Fill(objTable);

            DataRow objRow = objTable.Rows[0];

            OdbcCommandBuilder objCb = new OdbcCommandBuilder(objDa);

            objRow["TargetID"] = this.TargetID;
            objRow["SessionID"] = this.SessionID;
            objRow["Errortime"] = this.Errortime;
            objRow["JobID"] = this.JobID;
            objRow["regID"] = this.regID;
            objRow["PID"] = this.PID;
            objRow["ErrorCode"] = this.ErrorCode;
            objRow["ErrorText"] = this.ErrorText;

            objDa.Update(objTable);

            objTable.Dispose();
            objDa.Dispose();
            objCmd.Dispose();
        }
        /// <summary>
        /// 创建一个新的Errorlog记录
        /// </summary>
        public static long newErrlog(int targetid, String Ecode, String Etext)
        {
            return LanDB.GetLong("insert into Errorlog (TargetID, SessionID, Errortime, ErrorCode, ErrorText) " +
             "values (" + targetid + "," + LanDB.GetCurrentSessionID() + ",'" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "','" + (Ecode ?? "").Replace("'", "''") + "','" + (Etext ?? "").Replace("'", "''") + "')");
        }
    }
}
