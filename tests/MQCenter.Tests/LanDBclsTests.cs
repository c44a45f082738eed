/*
 * Integration tests of the LanDBcls classes against the database named by MQCENTER_CONNSTR. Each
 * test inserts its own rows through Db.Scalar, calls the class under test, then reads the rows
 * back with Db.Row or a count query. Db's static constructor sets LanDB.Connstr, which those
 * classes read. The tests run one at a time, because two of them expect this machine's newest
 * Session row and one changes the shared LanNODB switch.
 */
using System;
using System.Data;
using System.IO;
using MQCenter.LanDBcls;
using Xunit;

namespace MQCenter.Tests
{
    public class LanDBclsTests
    {
        [Fact]
        public void Target_UpdateToDB_saves_every_field_and_throws_for_a_missing_ID()
        {
            Target target = new Target();
            // The row starts from a default-values insert. AssertSavesEveryField then gives each
            // public field its own value, with ID set to that row, and compares every column after
            // UpdateToDB.
            Db.AssertSavesEveryField(target, "target", Db.Scalar("insert into target default values"), target.UpdateToDB);

            // No row has ID -1, and the test expects UpdateToDB to throw IndexOutOfRangeException
            // for it.
            Assert.Throws<IndexOutOfRangeException>(() => new Target { ID = -1 }.UpdateToDB());
        }

        [Fact]
        public void GetPageCount_sums_the_status_1_PDFs_only()
        {
            long target = Db.Scalar("insert into target default values");
            // Each pair is pagecount and status. Pages 3 and 5 with status 1 count, while the 4
            // with status 0 does not, so the expected sum is 8.
            foreach (int[] pdf in new[] { new[] { 3, 1 }, new[] { 5, 1 }, new[] { 4, 0 } })
            {
                Db.Scalar("insert into PDFs (TargetID, pagecount, status) values (?, ?, ?)", target, pdf[0], pdf[1]);
            }

            Assert.Equal(8, Target.GetPageCount(target));
            // A fresh target with no PDF rows at all is expected to give 0.
            Assert.Equal(0, Target.GetPageCount(Db.Scalar("insert into target default values")));
        }

        [Fact]
        public void ReSetTarget_deletes_every_file_of_the_target_then_its_PDFs()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // One pass goes through the Target overload and one through the ID overload, each with
            // a fresh target but the same folder. The first pass must leave that folder empty for
            // the second pass to succeed.
            foreach (bool byID in new[] { false, true })
            {
                long target = Db.Scalar("insert into target default values");
                foreach (string file in new[] { "a.pdf", "gone.pdf", "b.pdf" })
                {
                    Db.Scalar("insert into PDFs (TargetID, folder, filename) values (?, ?, ?)", target, folder, file);
                    // gone.pdf gets a row but no file, so ReSetTarget has to get past a missing
                    // file and still delete b.pdf after it.
                    if (file != "gone.pdf") File.WriteAllText(Path.Combine(folder, file), "%PDF");
                }

                if (byID) Target.ReSetTarget(target);
                else Target.ReSetTarget(new Target { ID = target });

                Assert.Empty(Directory.GetFiles(folder));
                // Besides the files, every PDFs row of the target must be gone.
                Assert.Equal(0, Db.Scalar("select count(ID) from PDFs where TargetID=?", target));
            }
        }

        [Fact]
        public void NewPDF_creates_a_row_of_this_session_that_UpdateToDB_then_fills()
        {
            // The row inserted here carries this machine's name, so it is its newest Session, and
            // newPDF is expected to take its SessionID from it.
            long session = Db.Scalar("insert into Session (Mname) values (?)", Environment.MachineName);
            long target = Db.Scalar("insert into target default values");

            // The apostrophe checks that the class name reaches the row exactly as written.
            long id = PDFs.newPDF((int)target, "O'Brien", "small");

            DataRow row = Db.Row("PDFs", id);
            Assert.Equal(target, Convert.ToInt64(row["TargetID"]));
            Assert.Equal(session, Convert.ToInt64(row["SessionID"]));
            Assert.Equal("O'Brien", row["bigclassname"]);
            Assert.Equal("small", row["smallclassname"]);
            // A new row is expected to start with status 1 and size 0.
            Assert.Equal(1, Convert.ToInt32(row["status"]));
            Assert.Equal(0, Convert.ToInt64(row["filesize"]));
            PDFs pdf = new PDFs();
            // The same row is then overwritten through UpdateToDB, with one distinct value per
            // field.
            Db.AssertSavesEveryField(pdf, "PDFs", id, pdf.UpdateToDB);
        }

        [Fact]
        public void GetPDFsBySessionID_counts_a_status_with_a_size_and_GetPDFsBySessionIDTid_any_size()
        {
            long session = Db.Scalar("insert into Session default values");
            long target = Db.Scalar("insert into target default values");
            // Each triple is TargetID, status and filesize. By session, the status-1 rows with
            // sizes 10 and 20 give 2, and passing 0 finds only the status-0 row. By target, the
            // two status-1 rows count even at size 0, while target+1's row and the status-0 row do
            // not.
            foreach (long[] pdf in new[] { new[] { target, 1, 10 }, new[] { target, 1, 0 }, new[] { target + 1, 1, 20 }, new[] { target, 0, 5 } })
            {
                Db.Scalar("insert into PDFs (SessionID, TargetID, status, filesize) values (?, ?, ?, ?)", session, pdf[0], pdf[1], pdf[2]);
            }

            Assert.Equal(2, PDFs.GetPDFsBySessionID(session));
            Assert.Equal(1, PDFs.GetPDFsBySessionID(session, 0));
            Assert.Equal(2, PDFs.GetPDFsBySessionIDTid(session, target));
        }

        [Fact]
        public void Modeltypes_UpdateToDB_saves_every_field()
        {
            Modeltypes model = new Modeltypes();
            Db.AssertSavesEveryField(model, "MODELTYPES", Db.Scalar("insert into MODELTYPES default values"), model.UpdateToDB);
        }

        [Fact]
        public void NewErrlog_creates_an_entry_of_this_session_that_UpdateToDB_then_fills()
        {
            long session = Db.Scalar("insert into Session (Mname) values (?)", Environment.MachineName);

            long id = Errorlog.newErrlog(7, "E'1", "no pages");

            DataRow row = Db.Row("Errorlog", id);
            Assert.Equal(7, Convert.ToInt32(row["TargetID"]));
            Assert.Equal(session, Convert.ToInt64(row["SessionID"]));
            Assert.Equal("E'1", row["ErrorCode"]);
            Assert.Equal("no pages", row["ErrorText"]);
            Errorlog entry = new Errorlog();
            Db.AssertSavesEveryField(entry, "Errorlog", id, entry.UpdateToDB);
        }

        [Fact]
        public void Session_and_Job_UpdateToDB_save_every_field_and_nothing_with_LanNODB_1()
        {
            Session session = new Session();
            Job job = new Job();
            Db.AssertSavesEveryField(session, "Session", Db.Scalar("insert into Session default values"), session.UpdateToDB);
            Db.AssertSavesEveryField(job, "Job", Db.Scalar("insert into Job default values"), job.UpdateToDB);

            // LanNODB is static and shared, so the finally block resets it even when an update
            // throws.
            LanBackProgramFrame.LanNODB = 1;
            try
            {
                session.Mname = "changed";
                job.status = 99;
                session.UpdateToDB();
                job.UpdateToDB();
            }
            finally
            {
                LanBackProgramFrame.LanNODB = 0;
            }
            // The columns must still hold what AssertSavesEveryField wrote, where each string
            // field is its own name plus 's.
            Assert.Equal("Mname's", Db.Row("Session", session.ID)["Mname"]);
            Assert.NotEqual(99, Convert.ToInt32(Db.Row("Job", job.ID)["status"]));
        }
    }
}
