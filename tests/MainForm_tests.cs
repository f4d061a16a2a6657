// Tests of the program's jobs as the main window joins them, on the made CMM (tests/cmm) served by the FTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using csUnit;
using FileData;
using GeneralApp;
using MaintenanceApp;

/// <summary>
/// Drives MainForm end to end. Each test first switches the process to a new installation folder
/// with the shipped defaults. It then reads the made CMM, either over FTP or from its local copy,
/// computes the maintenance statuses and works the form's buttons and dialogs. Modal dialogs are
/// answered by a Dialogs instance whose timer runs inside the dialog's message loop. Results are
/// read back from the form, its messages, the log file, or the data history and log book XML files.
/// HistoryOf30Days writes an older INIT entry and must run after NewInstallation and before the
/// form computes statuses.
/// </summary>
[TestFixture]
public class MainForm_tests
{
    [Test]
    public void read_cmm_data()
    {
        // NewInstallation changes Environment.CurrentDirectory, so every path the form derives
        // afterwards points into the fresh temp folder.
        Dialogs.NewInstallation();
        MainForm form = new MainForm();
        // Downloads over FTP into LocalDataPath; the two checked files come from the CMM's LOG and
        // LOG/ERROR folders.
        form.ReadCMMData();
        Assert.True(File.Exists(Path.Combine(form.LocalDataPath, "123456_CONTURA/BC/KMG/LOG/LT_DATA0.DAT")));
        Assert.True(File.Exists(Path.Combine(form.LocalDataPath, "123456_CONTURA/BC/KMG/LOG/ERROR/E00000002.LOG")));
        Assert.Equals("123456", form.cmm.ltdata.sernr);
        Assert.Equals(183604, form.cmm.ltdata.probings);
        Assert.Equals(7, form.cmm.CollList.Count);
        Assert.Equals(400, form.cmm.collvmax);
        Assert.Equals(5, form.cmm.TemperaturData.Count());
        // Every wait logged between downloads must be exactly 1000 ms; a log with no such lines
        // passes this loop unchecked.
        foreach (Match wait in Regex.Matches(File.ReadAllText(form.log.get_filepathname()), "Start Waiting for (\\d+) ms"))
            Assert.Equals("1000", wait.Groups[1].Value);   // transfers take less than the 1 s between downloads

        form.CmmIp = "127.0.0.2";   // no FTP server there: the last local copy is read
        // Emptying the list first means the 7 collisions counted below can only come from
        // rereading the local copy.
        form.cmm.ClearCollList();
        form.ReadCMMData();
        Assert.True(form.txtMessages.Text.Contains("NO FTP Server running on '127.0.0.2'"));
        Assert.Equals(7, form.cmm.CollList.Count);
        form.Dispose();
    }

    /// <summary>
    /// a data history whose INIT entry, 30 days ago, holds the made CMM's counters less 600 probings and 7 collisions
    /// </summary>
    private static void HistoryOf30Days()
    {
        FileLogger log = new FileLogger(LogType.ERROR, Tools.datapath());
        CMM older = new CMM(log);
        // Both Replace calls need their exact substrings in LtDataText; if either is missing, the
        // text passes unchanged and the INIT entry holds the made CMM's own counter for it.
        older.ltdata = new ltdata(ltdata_file_tests.LtDataText().Replace("183604", "183004").Replace("  87 ", "  80 "),
            new System.Collections.Hashtable(), System.Globalization.CultureInfo.InvariantCulture);
        // Writes into the data history of the current installation, dated 30 days back, under the
        // ZenlelioMaintenance id.
        new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null, new System.Collections.Hashtable(), log)
            .setEvent(DataHistoryEventType.INIT, DateTime.Today.AddDays(-30), older, "ZenlelioMaintenance");
    }

    private static MainForm ShownFormOnMadeCMM()
    {
        MainForm form = new MainForm();
        form.Show();
        // Statuses are computed only after the local copy is read, since they are derived from its
        // counters.
        form.ReadLocalCopy(Dialogs.MadeCMM());
        form.ComputeStatuses();
        return form;
    }

    private static int Index(MainForm form, string name)
    {
        // FindIndex gives -1 for an unknown name, and indexing Maintenances with -1 throws, which
        // fails the test.
        return form.Maintenances.FindIndex(m => m.name == name);
    }

    [Test]
    public void maintenance_status()
    {
        Dialogs.NewInstallation();
        MainForm form = ShownFormOnMadeCMM();
        // On a fresh installation, reading the CMM must itself record an INIT entry; with nothing
        // since, collision monitoring stands at 0 %.
        Assert.NotNull(new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null, form.Chartlabel, form.log)
            .GetLastData(DataHistoryEventType.INIT, DataHistoryDataType.TIMESTAMP));
        Assert.Equals(0.0, form.Maintenances[Index(form, "Collision monitoring")].Status);
        form.Dispose();

        Dialogs.NewInstallation();
        HistoryOf30Days();
        form = ShownFormOnMadeCMM();
        Assert.Equals(2, form.Maintenances.Count);
        int coll = Index(form, "Collision monitoring");      // [COLLISIONS] / 10, Number: 7 collisions since
        Assert.Less(Math.Abs(form.Maintenances[coll].Status - 70.0), 1e-9);
        Assert.Equals(DateTime.Today.AddDays(13), form.Displays[coll].NextAction);   // 30 days for 70 %: 43 days in all
        Assert.Equals("KMGCheck", form.Maintenances[coll].nextaction);
        int zen = Index(form, "Zenlelio Maintenance");        // Interval in months from the 600 probings since
        // The Zenlelio formula is read from the definition file and evaluated with the form's own
        // parameters, so the test does not hard-code its interval.
        MaintenExpression months = new MaintenExpression(new Mainten_definition(Tools.xmlpath_Maintenance_definition(),
            Tools.xsdpath_Maintenance_definition(), null, form.Chartlabel, form.log).GetDefByID("ZenlelioMaintenance").Formula);
        months.parameters = form.Maintenances[zen].parameters;
        Assert.Equals(600.0, months.parameters["PROBINGS"]);
        double interval = Convert.ToDouble(months.Evaluate());
        // Months are counted as 30 days: with an interval of 2, the 30 elapsed days give 30 / 60 *
        // 100 = 50 %.
        Assert.Less(Math.Abs(form.Maintenances[zen].Status - 30 / (interval * 30) * 100), 1e-9);
        Assert.Less(Math.Abs((form.Maintenances[zen].DateOfNextEvent            // months from the INIT 30 days ago
            - DateTime.Today.AddDays(interval * 30 - 30)).TotalDays), 2.0);
        MaintenExpression added = new MaintenExpression("[COLLISIONS] / 10");
        added.parameters.Add("COLLISIONS", 7);
        // An int parameter must still divide to 0.7, not to integer 0.
        Assert.Equals(0.7, added.Evaluate());
        form.Dispose();
    }

    [Test]
    public void record_performed()
    {
        Dialogs.NewInstallation();
        HistoryOf30Days();
        MainForm form = ShownFormOnMadeCMM();
        foreach (GuiTools.MaintenanceEntryButton b in AllControls<GuiTools.MaintenanceEntryButton>(form))
            if (b.maintenanceID == "Customer_01") Dialogs.Click(b, "BtnCreateEntry");
        historydata last = new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null, form.Chartlabel, form.log)
            .GetLastData("Customer_01");
        Assert.Equals("PERFORMED", last.Event);
        Assert.True(File.ReadAllText(Tools.xmlpath_DataHistory()).Contains("d050, collision data"));   // its collisions kept
        // Recording PERFORMED must reset collision monitoring to 0 %, while Zenlelio Maintenance,
        // still counted from its INIT, stays above 0.
        Assert.Equals(0.0, form.Maintenances[Index(form, "Collision monitoring")].Status);
        Assert.Less(0.0, form.Maintenances[Index(form, "Zenlelio Maintenance")].Status);
        form.Dispose();
    }

    /// <summary>
    /// Depth first: each control is added before its descendants, so matches nested at any depth
    /// are found.
    /// </summary>
    private static List<T> AllControls<T>(Control parent) where T : Control
    {
        List<T> found = new List<T>();
        foreach (Control c in parent.Controls)
        {
            if (c is T) found.Add((T)c);
            found.AddRange(AllControls<T>(c));
        }
        return found;
    }

    [Test]
    public void log_book()
    {
        Dialogs.NewInstallation();
        MainForm form = ShownFormOnMadeCMM();
        // The timer answers the modal entry dialog by typing the text and pressing OK; leaving the
        // using block stops the timer.
        using (new Dialogs().Answer("CmmLogBookEntryDialog", f => { Dialogs.Find(f, "entrytxt").Text = "probe changed"; Dialogs.Click(f, "btn_OK"); }))
            form.AddLogBookEntry();
        string xml = File.ReadAllText(Tools.xmlpath_LogBook());
        Assert.True(xml.Contains("<EntryTxt>probe changed</EntryTxt>"));
        Assert.True(xml.Contains("<EntryType>incident</EntryType>"));
        Assert.True(xml.Contains("<SerialNumber>123456</SerialNumber>"));
        Assert.True(new VerifyFile(Tools.xmlpath_LogBook()).check());
        Assert.Equals(1, form.logbook.dataset.Tables[0].Rows.Count);

        // OK with an empty text must raise a message box, which Dialogs closes and records; Cancel
        // then ends the dialog without adding a row.
        Dialogs empty = new Dialogs().Answer("CmmLogBookEntryDialog", f => { Dialogs.Click(f, "btn_OK"); Dialogs.Click(f, "btn_cancel"); });
        using (empty)
            form.AddLogBookEntry();
        Assert.Contains("Please fill in all fields.", empty.Messages);
        Assert.Equals(1, form.logbook.dataset.Tables[0].Rows.Count);
        form.Dispose();
    }

    [Test]
    public void edit_definition()
    {
        Dialogs.NewInstallation();
        HistoryOf30Days();
        MainForm form = ShownFormOnMadeCMM();
        // Answers are taken strictly in queue order. The definition dialog is answered first, and
        // its edit click opens MaintenanceDialog modally. The timer answers that dialog from
        // within the nested loop before btn_close runs.
        using (new Dialogs()
            .Answer("MaintenanceDefinitionDlg", f =>
            {
                DataGridView grid = (DataGridView)Dialogs.Find(f, "dgv_Mainten_def");
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Dialogs.Click(f, "btn_edit");
                Dialogs.Click(f, "btn_close");
            })
            .Answer("MaintenanceDialog", f =>
            {
                Dialogs.Find(Dialogs.Find(f, "expr_formula"), "txtbox_Formula").Text = "[COLLISIONS] / 20";
                Dialogs.Click(f, "btn_ok");
            }))
            form.EditDefinitions();
        // 7 collisions / 20 = 0.35, that is 35 %, so the edit of row 1 changed the collision
        // monitoring formula and the statuses were recomputed.
        Assert.Less(Math.Abs(form.Maintenances[Index(form, "Collision monitoring")].Status - 35.0), 1e-9);

        // The edited file is signed again before EditDefinitions reads it, and the message
        // expected below is the validation failure.
        File.WriteAllText(Tools.xmlpath_Maintenance_definition(),
            File.ReadAllText(Tools.xmlpath_Maintenance_definition()).Replace(">Interval<", ">Months<"));
        new VerifyFile(Tools.xmlpath_Maintenance_definition()).sign();
        // With no answers queued, this Dialogs only closes message boxes and keeps their text.
        Dialogs invalid = new Dialogs();
        using (invalid)
            form.EditDefinitions();
        Assert.True(invalid.Messages[0].Contains("Validation not successfull"));
        form.Dispose();
    }

    [Test]
    public void collisions()
    {
        Dialogs.NewInstallation();
        MainForm form = ShownFormOnMadeCMM();
        Assert.Equals(7, form.collchart.getselCollList().Count);
        // The holder box has three entries; choosing "1" narrows the selection to 4 of the 7
        // collisions.
        Assert.Equals(3, form.cmbProbeHolder.Items.Count);
        form.cmbProbeHolder.SelectedItem = "1";
        Assert.Equals(4, form.collchart.getselCollList().Count);
        form.cmbProbeHolder.SelectedItem = "all";
        Assert.Equals(7, form.collchart.getselCollList().Count);
        Assert.Equals(743, form.viewerCollisions.Image.Width);
        Assert.Equals(157, form.viewerRatio.Image.Width);
        Assert.Equals(7, form.lstCollisions.Items.Count);
        // ShowCollision returns the open details form, so the test can read its fields and must
        // close it.
        Form details = form.ShowCollision(0);
        Assert.Equals("Collision", details.Text);
        Assert.Equals(((Collision)form.cmm.CollList[0]).status, Dialogs.Find(details, "tb_status").Text);
        details.Close();
        form.Dispose();
    }

    [Test]
    public void parameters_history_connection_check()
    {
        Dialogs.NewInstallation();
        MainForm form = ShownFormOnMadeCMM();
        foreach (Button b in AllControls<Button>(form))
            if (b.Text == "Parameters") { b.PerformClick(); break; }
        Form parameters = OpenForm("ParameterDisplay");
        Assert.True(Dialogs.Find(parameters, "txtBox_Params").Text.Contains("[COLLISIONS] = 0"));
        parameters.Close();

        Dialogs.Click(form, "Main_DataHistory");
        Form history = OpenForm("DataHistoryDlg");
        // A fresh installation's history holds the single INIT row written when the data was read.
        Assert.Equals(1, ((DataGridView)Dialogs.Find(history, "dgv_Mainten_def")).Rows.Count);
        history.Close();

        Dialogs check = new Dialogs();
        using (check)
            Dialogs.Click(form, "Main_ConnectionCheck");
        Assert.True(check.Messages[0].Contains("FTP is running."));
        form.Dispose();
    }

    /// <summary>
    /// Returns the first open form with that type name and throws when there is none.
    /// </summary>
    private static Form OpenForm(string type)
    {
        foreach (Form f in Application.OpenForms)
            if (f.GetType().Name == type) return f;
        throw new Exception(type + " is not open");
    }

    [Test]
    public void clock_and_licence()
    {
        Dialogs.NewInstallation();
        MainForm form = new MainForm();
        form.Show();
        // Before any CMM data is read, SetClock only reports the missing connection.
        form.SetClock();
        Assert.True(form.txtMessages.Text.Contains("No connection to the CMM"));
        form.ReadCMMData();
        form.SetClock();
        // After the FTP read, setting the clock must log its error in the log file.
        Assert.True(File.ReadAllText(form.log.get_filepathname()).Contains("Error FileReplicateion.SetClock"));
        form.txtMessages.Clear();
        foreach (string action in new[] { "Main_KmgioInfo", "Main_LicenceInfo", "Main_LicenceRenew", "Main_LicenceDelete" })
            Dialogs.Click(form, action);
        // The four clicked actions and the validity check write into txtMessages, which must name
        // the DLL and report the registry key without write access, and must not show True.
        form.Kmgio(k => k.Action_IsValidLicence());
        string shown = form.txtMessages.Text;
        Assert.True(shown.Contains("kmgio.dll"));
        Assert.True(shown.Contains("No write access to the kmgio registry key"));
        Assert.False(shown.Contains("True"));
        form.Dispose();
    }
}
