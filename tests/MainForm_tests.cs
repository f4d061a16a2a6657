// Tests of the program's jobs as the main window joins them, on the made CMM (tests/cmm) served by the FTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using csUnit;
using FileData;
using GeneralApp;
using MaintenanceApp;

[TestFixture]
public class MainForm_tests
{
    [Test]
    public void read_cmm_data()
    {
        Dialogs.NewInstallation();
        MainForm form = new MainForm();
        form.ReadCMMData();
        Assert.True(File.Exists(Path.Combine(form.LocalDataPath, "123456_CONTURA/BC/KMG/LOG/LT_DATA0.DAT")));
        Assert.True(File.Exists(Path.Combine(form.LocalDataPath, "123456_CONTURA/BC/KMG/LOG/ERROR/E00000002.LOG")));
        Assert.Equals("123456", form.cmm.ltdata.sernr);
        Assert.Equals(183604, form.cmm.ltdata.probings);
        Assert.Equals(7, form.cmm.CollList.Count);
        Assert.Equals(400, form.cmm.collvmax);
        Assert.Equals(5, form.cmm.TemperaturData.Count());

        form.CmmIp = "127.0.0.2";   // no FTP server there: the last local copy is read
        form.cmm.ClearCollList();
        form.ReadCMMData();
        Assert.True(form.txtMessages.Text.Contains("NO FTP Server running on '127.0.0.2'"));
        Assert.Equals(7, form.cmm.CollList.Count);
        form.Dispose();
    }
}
