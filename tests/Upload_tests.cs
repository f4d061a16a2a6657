// Tests of the upload to PostgreSQL, through the ComClient stand-in, and of the e-mail, as the main window joins them,
// against the servers of tests/servers.sh on 127.0.0.1 (PostgreSQL, ComClient stand-in, SMTP keeping mails in /tmp/obd-servers/mail).
using System;
using System.IO;
using ComClientConnectionApp;
using csUnit;
using GeneralApp;
using MaintenanceApp;
using Npgsql;

/// <summary>
/// Runs MainForm.Upload against the local PostgreSQL database, both directly and through the
/// ComClient service, and sends the status e-mail through the SMTP server. Rows of serial number
/// 123456 are checked by SQL, and mails by the files in MailFolder. Each test starts a new
/// installation, sets the database type in its ini file and deletes the serial's rows from the
/// three tables, so counts start at zero.
/// </summary>
[TestFixture]
public class Upload_tests
{
    const string MailFolder = "/tmp/obd-servers/mail";

    /// <summary>
    /// Rewrites every ini line that starts with key=, whatever its section, so a key found in
    /// several sections changes in all of them; a key not present is not added.
    /// </summary>
    private static void Setting(string key, string value)
    {
        string[] lines = File.ReadAllLines(Tools.inipath());
        for (int i = 0; i < lines.Length; i++)
            if (lines[i].StartsWith(key + "=")) lines[i] = key + "=" + value;
        File.WriteAllLines(Tools.inipath(), lines);
    }

    /// <summary>
    /// Each query opens and closes its own connection.
    /// </summary>
    private static object Scalar(string sql)
    {
        using (NpgsqlConnection conn = new NpgsqlConnection("Server=127.0.0.1;Port=5432;User Id=postgres;Password=<password>;Database=OBD;"))
        {
            conn.Open();
            return new NpgsqlCommand(sql, conn).ExecuteScalar();
        }
    }

    private static long Count(string table)
    {
        return (long)Scalar(string.Format("SELECT count(*) FROM {0} WHERE sernr = '123456'", table));
    }

    private static DateTime Von()
    {
        // Unboxing fails when clientdata holds no row for the serial, since the scalar is then
        // null.
        return (DateTime)Scalar("SELECT von FROM clientdata WHERE sernr = '123456'");
    }

    private static DateTime LastHistoryTime(DataHistoryEventType searchevent)
    {
        return Tools.ReadXMLTimestamp(new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null,
            new System.Collections.Hashtable(), new FileLogger(LogType.ERROR, Tools.datapath())).GetLastData(searchevent, DataHistoryDataType.TIMESTAMP));
    }

    private static MainForm FormOnMadeCMM(string databasetype)
    {
        Dialogs.NewInstallation();
        // Setting runs after NewInstallation so that it edits the new installation's ini file.
        Setting("type", databasetype);
        // Deleting the serial's rows first lets the counts below equal exactly what the uploads
        // add.
        foreach (string table in new[] { "kollision", "clientdata", "t_temperatur" })
            Scalar(string.Format("DELETE FROM {0} WHERE sernr = '123456'", table));
        MainForm form = new MainForm();
        form.ReadLocalCopy(Dialogs.MadeCMM());
        form.ComputeStatuses();
        return form;
    }

    [Test]
    public void upload_to_postgres()
    {
        MainForm form = FormOnMadeCMM("POSTGRES");
        form.Upload();
        Assert.True(form.txtMessages.Text.Contains("collisions: 7"));
        Assert.True(form.txtMessages.Text.Contains("maintenance: 1"));
        Assert.True(form.txtMessages.Text.Contains("temperature: 20"));
        Assert.Equals(7L, Count("kollision"));
        Assert.Equals(1L, Count("clientdata"));
        Assert.Equals(20L, Count("t_temperatur"));
        Assert.Equals(LastHistoryTime(DataHistoryEventType.INIT), Von());   // no maintenance performed yet: from the INIT

        System.Threading.Thread.Sleep(1100);         // later than the INIT, to the second
        form.RecordPerformed("Customer_01");
        form.Upload();   // again: the client data is updated, nothing else added
        Assert.True(form.txtMessages.Text.Contains("collisions: 0"));
        Assert.Equals(7L, Count("kollision"));
        Assert.Equals(1L, Count("clientdata"));
        Assert.Equals(20L, Count("t_temperatur"));
        // After PERFORMED, the second upload adds no collisions or temperatures, and the client
        // data row's von moves to the PERFORMED time.
        DateTime performed = LastHistoryTime(DataHistoryEventType.PERFORMED);
        Assert.True(performed > LastHistoryTime(DataHistoryEventType.INIT));
        Assert.Equals(performed, Von());

        // An empty host must make the upload report a connection error in txtMessages instead of
        // throwing.
        Setting("host", "");
        form.Upload();
        Assert.True(form.txtMessages.Text.Contains("Error in DatabaseConnection Missing port data,"));
        form.Dispose();
    }

    [Test]
    public void upload_through_comclient()
    {
        MainForm form = FormOnMadeCMM("COMCLIENT");
        form.Upload();
        Assert.True(form.txtMessages.Text.Contains("ComClient upload: OK"));
        Assert.Equals(7L, Count("kollision"));
        Assert.Equals(1L, Count("clientdata"));
        Assert.Equals(20L, Count("t_temperatur"));

        ComClientUploadClient client = new ComClientUploadClient("123456", form.log);
        client.Port = "8089";   // no service there
        // WriteDataToDatabase must return false and log the WebException instead of throwing.
        Assert.False(client.WriteDataToDatabase());
        Assert.True(File.ReadAllText(form.log.get_filepathname()).Contains("WebException in ComClientConnection"));
        form.Dispose();
    }

    [Test]
    public void email_at_100_percent()
    {
        // Mails of earlier runs stay in the folder, so new mails are counted against this number.
        int before = Directory.GetFiles(MailFolder).Length;
        MainForm form = FormOnMadeCMM("POSTGRES");   // history: INIT now, status 0 %
        Assert.Equals(before, Directory.GetFiles(MailFolder).Length);

        FileLogger log = new FileLogger(LogType.ERROR, Tools.datapath());
        FileData.CMM older = new FileData.CMM(log);    // 10 collisions since: [COLLISIONS] / 10 = 100 %
        // Lowering the collision counter from 87 to 77 puts 10 collisions between the PERFORMED
        // entry and now.
        older.ltdata = new FileData.ltdata(ltdata_file_tests.LtDataText().Replace("  87 ", "  77 "),
            new System.Collections.Hashtable(), System.Globalization.CultureInfo.InvariantCulture);
        System.Threading.Thread.Sleep(1100);         // later than the INIT, to the second
        new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null, new System.Collections.Hashtable(), log)
            .setEvent(DataHistoryEventType.PERFORMED, DateTime.Now, older, "Customer_01");
        form.ComputeStatuses();
        Assert.Equals(before, Directory.GetFiles(MailFolder).Length);   // [email] enabled=false

        // With e-mail enabled, the same 100 % status must send exactly one mail.
        Setting("enabled", "true");
        form.ComputeStatuses();
        string[] mails = Directory.GetFiles(MailFolder);
        Assert.Equals(before + 1, mails.Length);
        // After sorting by name, the last file is taken as the new mail.
        Array.Sort(mails);
        string mail = File.ReadAllText(mails[mails.Length - 1]);
        Assert.True(mail.Contains("Subject: Collision monitoring 123456"));
        Assert.True(mail.Contains("Collision monitoring: 100.0 %"));
        // The mail must name both history entries, the INIT and the PERFORMED one.
        Assert.True(mail.Contains("ZenlelioMaintenance; INIT; "));
        Assert.True(mail.Contains("Customer_01; PERFORMED; "));

        Setting("enabled", "false");
        Setting("sendto", "");     // no address needed while e-mail is off
        form.txtMessages.Clear();
        form.ComputeStatuses();
        // With e-mail off, the empty sendto must raise no message at all.
        Assert.Equals("", form.txtMessages.Text);
        form.Dispose();
    }
}
