/*
 * A short example of a caller of the MQCenter library: it records this machine's session, a
 * target and one PDF of it, prints the target's page count and the session's PDF count, then
 * opens a window holding one Lan_button. The connection string comes from MQCENTER_CONNSTR.
 */
using System;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MQCenter;
using MQCenter.LanDBcls;

static class Program
{
    [STAThread]
    static void Main()
    {
        LanDB.Connstr = Environment.GetEnvironmentVariable("MQCENTER_CONNSTR");
        long session = Insert("insert into session (Mname, uptime) values (?, ?)", Environment.MachineName, DateTime.Now);
        long target = Insert("insert into target (PName, SessionID, creattime) values (?, ?, ?)", "Example patient", session, DateTime.Now);

        PDFs pdf = new PDFs();
        pdf.ID = PDFs.newPDF((int)target, "Records", "Discharge");
        pdf.SessionID = (int)session;
        pdf.TargetID = (int)target;
        pdf.CreatTime = DateTime.Now;
        pdf.pagecount = 3;
        pdf.folder = Path.GetTempPath();
        pdf.filename = "discharge.pdf";
        pdf.bigclassname = "Records";
        pdf.smallclassname = "Discharge";
        pdf.status = 1;
        pdf.filesize = 2048;
        pdf.UpdateToDB();

        Console.WriteLine("Pages of target " + target + ": " + Target.GetPageCount(target));
        Console.WriteLine("PDFs of session " + session + ": " + PDFs.GetPDFsBySessionID(session));

        Form form = new Form();
        form.Text = "MQCenter";
        Lan_button button = new Lan_button();
        button.Text = "Archive";
        button.Location = new Point(20, 20);
        form.Controls.Add(button);
        Application.Run(form);
    }

    /// <summary>
    /// Inserts one row with the values as parameters and returns its ID.
    /// </summary>
    static long Insert(string sql, params object[] values)
    {
        using (OdbcConnection conn = new OdbcConnection(LanDB.Connstr))
        {
            conn.Open();
            OdbcCommand cmd = new OdbcCommand(sql, conn);
            foreach (object value in values)
            {
                cmd.Parameters.AddWithValue("p" + cmd.Parameters.Count, value);
            }
            cmd.ExecuteNonQuery();
            return Convert.ToInt64(new OdbcCommand("select @@IDENTITY", conn).ExecuteScalar());
        }
    }
}
