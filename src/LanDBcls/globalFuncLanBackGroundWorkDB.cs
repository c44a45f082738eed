/*
 * Holds one Session row and one Job row as public fields and writes those values back to the
 * database. Each UpdateToDB selects the row by ID through an ODBC adapter and copies every field
 * onto the fetched DataRow. A command builder then generates the UPDATE that the adapter sends.
 * Both methods skip all database work when LanBackProgramFrame.LanNODB equals 1. They only update
 * a row that already exists and never insert one.
 */
using System;

namespace MQCenter.LanDBcls
{
    /// <summary>
    /// In-memory copy of a Session row; each field except ID is written to the column of the same
    /// name, and ID only picks the row.
    /// </summary>
    public class Session
    {
        //[PRIMARY KEY, int]
        public long ID;
        //[varchar?0?]
        public string IP;
        //[varchar?0?]
        public string Mname;
        //[varchar?0?]
        public string MAC;
        //[varchar?0?]
        public string LoginUserName;
        //[varchar?0?]
        public string LoginSID;
        //[datetime?0]用户登陆的时间
        public DateTime uptime;
        //[datetime?0]上一次有事情的时间
        public DateTime lasttime;
        //[int?0],等于0是正常，大于1都有错误，1代表进程退出，2代表格式化错误，3代表超时1小时
        public int status;
        //[int?0],0正常，1seesion没有打包包
        public int hellobit;
        //[float?0],下载速度
        public double speed;
        //[int?0]当前处理的任务号
        public int currentjob;
        //[varchar?0?]当前任务内ID
        public string currentPID;
        //[int?0]当前处理目标
        public int currentTarget;

        public void UpdateToDB()
        {
            // With LanNODB at 1 the method returns at once, so changes stay in memory only.
            if (LanBackProgramFrame.LanNODB == 1) return;

            // ID is a long, so the concatenated filter holds only digits and a possible minus
            // sign.
            String querystr = "select  * from Session where ID=" + ID.ToString();
            System.Data.Odbc.OdbcCommand oc = new System.Data.Odbc.OdbcCommand();
            oc.Connection = new  System.Data.Odbc.OdbcConnection(LanDB.Connstr);
            System.Data.Odbc.OdbcDataAdapter da = new System.Data.Odbc.OdbcDataAdapter(querystr, oc.Connection);
            System.Data.DataTable dsr = new System.Data.DataTable();
            // Fill opens the connection when it needs to and closes it again afterwards.
            da.Fill(dsr);
            // Rows[0] throws IndexOutOfRangeException when no row has this ID.
            System.Data.DataRow  dr = dsr.Rows[0];
            // Creating the builder ties it to the adapter so Update can generate an UPDATE; this
            // depends on the select returning the primary key column ID.
            System.Data.Odbc.OdbcCommandBuilder cmb = new System.Data.Odbc.OdbcCommandBuilder(da);
            // Every column is overwritten from the fields, so any field never set replaces the
            // stored value with its default, such as null or 0.
            dr["IP"] = IP;
            dr["Mname"] = Mname;
            dr["LoginUserName"] = LoginUserName;
            dr["LoginSID"] = LoginSID;
            dr["MAC"] = MAC;
            dr["uptime"] = uptime;
            dr["lasttime"] = lasttime;
            dr["status"] = status;
            dr["hellobit"] = hellobit;
            dr["speed"] = speed;
            dr["currentjob"] = currentjob;
            dr["currentPID"] = currentPID;
            dr["currentTarget"] = currentTarget;
            // Only the modified row is sent, as a single UPDATE keyed on ID.
            da.Update(dsr);

            dsr.Dispose();
            da.Dispose();
            oc.Dispose();
        }


    }
    /// <summary>
    /// In-memory copy of a Job row, written back with the same select, copy and update steps as
    /// Session.
    /// </summary>
    public class Job
    {
        //[PRIMARY KEY, int]
        public long ID;
        //[int不同类型的任务]
        public int TypeID;
        //[int?0]
        public int SessionID;
        //[int?0]目标ID
        public int TargetID;
        //[int?0，0未处理，10 正在处理，1完成，2失败，8超时，9未知错误失败，3没有任务，4文件格式不正确]
        public int status;
        //[int?0]页数
        public int pagecount;
        //[int?0]完成页数
        public int finishcount;
        //[datetime?0]
        public DateTime creattime;
        //[datetime?0]
        public DateTime starttime;
        //[datetime?0]
        public DateTime finishtime;


        public void UpdateToDB()
        {
            // LanNODB at 1 turns this into a no-op as well.
            if (LanBackProgramFrame.LanNODB == 1) return;
            String querystr = "select  * from Job where ID=" + ID.ToString();
            System.Data.Odbc.OdbcCommand oc = new System.Data.Odbc.OdbcCommand();
            oc.Connection = new System.Data.Odbc.OdbcConnection(LanDB.Connstr);
            System.Data.Odbc.OdbcDataAdapter da = new System.Data.Odbc.OdbcDataAdapter(querystr, oc.Connection);
            System.Data.DataTable dsr = new System.Data.DataTable();
            da.Fill(dsr);
            // Throws when the Job row for this ID is missing.
            System.Data.DataRow dr = dsr.Rows[0];
            System.Data.Odbc.OdbcCommandBuilder cmb = new System.Data.Odbc.OdbcCommandBuilder(da);

            // ID is never written. An unset DateTime field is stored as DateTime.MinValue.
            dr["TypeID"] = TypeID;
            dr["SessionID"] = SessionID;
            dr["TargetID"] = TargetID;
            dr["status"] = status;
            dr["pagecount"] = pagecount;
            dr["finishcount"] = finishcount;
            dr["creattime"] = creattime;
            dr["starttime"] = starttime;
            dr["finishtime"] = finishtime;

            // The builder created above supplies the UPDATE command that this call uses.
            da.Update(dsr);

            dsr.Dispose();
            da.Dispose();
            oc.Dispose();
        }

    }
}
