/*
 * Windows Forms main window that reads Maintenance.ini and the label texts, then builds a button
 * bar, three tabs and a message field. Most buttons start a job wrapped in Try, so a failing job
 * shows its exception text and the window keeps running. All jobs share the cmm object.
 * ReadCMMData replicates the CMM's files, ReadLocalCopy parses them into cmm and fills the
 * collision tab, and ComputeStatuses then rates each active maintenance definition against the
 * data history. ComputeStatuses also sets cmm.MaintenancesStatus, cmm.nextmaintenance and
 * cmm.LastMaintenance, which UploadComClient later sends, so a status run must come before an
 * upload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using C99ConnectApp;
using Charts;
using WinChartViewer = ChartDirector.WinChartViewer;
using CollisionTools;
using ComClientConnectionApp;
using DataBaseApp;
using FileData;
using GeneralApp;
using GuiTools;
using WorkFlowApp;

namespace MaintenanceApp
{
    /// <summary>
    /// Main window of the OBD Maintenance Wizard: reads the CMM's data and reaches every job from its buttons
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Maps label key to text, read from labels_&lt;language&gt;.txt; the same table goes to
        /// cmm, the charts and the dialogs, and Label falls back to the key itself.
        /// </summary>
        public Hashtable Chartlabel = new Hashtable();
        public CultureInfo Culture;
        public FileLogger log;
        public CMM cmm;
        /// <summary>
        /// Stays Unknown until ReadLocalCopy parses the CMM's config; ComputeStatuses skips
        /// definitions that don't match it.
        /// </summary>
        public CMM_Type_type CmmType = CMM_Type_type.Unknown;
        /// <summary>
        /// Set only after a replication that reported a CMM folder; SetClock needs it.
        /// </summary>
        public FileReplication replication;
        public CMMLogBook logbook;
        /// <summary>
        /// Null until ShowCollisions runs, which is why the probe holder handler checks it.
        /// </summary>
        public CollChart_general collchart;
        /// <summary>
        /// Rebuilt together with Displays by ComputeStatuses; entries at the same index belong to
        /// the same maintenance.
        /// </summary>
        public List<Maintenance> Maintenances = new List<Maintenance>();
        public List<MaintenanceDisplay> Displays = new List<MaintenanceDisplay>();

        // settings of Maintenance.ini
        public string CmmIp, LocalDataPath, LastCMMDir;
        public int PingTimeout, FtpTimeout;
        private IniFile ini;

        private FlowLayoutPanel buttons = new FlowLayoutPanel();
        private TabControl tabs = new TabControl();
        private FlowLayoutPanel maintenancePanel = new FlowLayoutPanel();
        public DataGridView dgvLogBook = new DataGridView();
        public ComboBox cmbProbeHolder = new ComboBox();
        public WinChartViewer viewerCollisions = new WinChartViewer();
        public WinChartViewer viewerRatio = new WinChartViewer();
        public ListBox lstCollisions = new ListBox();
        public TextBox txtMessages = new TextBox();

        public MainForm()
        {
            ini = new IniFile(Tools.inipath());
            // A missing setting reads as "", which gives the invariant culture; an unknown culture
            // name throws and the window is not built.
            Culture = new CultureInfo(ini.IniReadValue("culturalsettings", "culture"));
            string labelfile = Path.Combine(Tools.AppDirectory(), string.Format("labels_{0}.txt", Tools.CurrentLanguage()));
            // Each line is key=value split at the first '=', so a value may contain '='; lines
            // without '=' or starting with it are skipped, and a later duplicate key overwrites
            // the earlier one.
            foreach (string line in File.ReadAllLines(labelfile, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) Chartlabel[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            // At level INFO the logger writes INFO and every more severe level, so ShowMessage's
            // entries are written.
            log = new FileLogger(LogType.INFO, Tools.datapath());
            cmm = new CMM(log);
            cmm.chartlabel = Chartlabel;
            CmmIp = ini.IniReadValue("cmm", "ip");
            LocalDataPath = Path.Combine(Tools.datapath(), ini.IniReadValue("cmm", "localdatapath"));
            LastCMMDir = ini.IniReadValue("cmm", "lastcmmdir");
            // Both timeouts must be integers in the ini; int.Parse throws on an empty or
            // non-numeric value.
            PingTimeout = int.Parse(ini.IniReadValue("cmm", "pingtimeout"));
            FtpTimeout = int.Parse(ini.IniReadValue("cmm", "ftptimeout"));

            Text = Label("Main_Title");
            ClientSize = new Size(1000, 760);
            buttons.Dock = DockStyle.Top;
            buttons.Height = 66;
            // The key is both the button's name and the label key of its text.
            AddButton("Main_ReadCMM", delegate { ReadCMMData(); });
            AddButton("Main_ConnectionCheck", delegate { new IPCheck(CmmIp, false, PingTimeout, FtpTimeout, Text); });
            AddButton("Main_AddLogBookEntry", delegate { AddLogBookEntry(); });
            AddButton("Main_DataHistory", delegate { new DataHistoryDlg(Chartlabel, Tools.xmlpath_DataHistory(), log).Show(); });
            AddButton("Main_Definitions", delegate { EditDefinitions(); });
            AddButton("Main_Upload", delegate { Upload(); });
            AddButton("Main_ShowClientData", delegate { Try(delegate { PostgresConnection pg = PostgresConnection(); pg.get_clientdata(); pg.Close(); }); });
            AddButton("Main_SetClock", delegate { SetClock(); });
            AddButton("Main_KmgioInfo", delegate { Kmgio(k => k.Action_KMGIO_Info()); });
            AddButton("Main_LicenceInfo", delegate { Kmgio(k => k.LicenceInfo()); });
            // Renewing and deleting a licence first need write access to the kmgio registry key;
            // the two info actions don't.
            AddButton("Main_LicenceRenew", delegate { KmgioRegistry(k => k.Action_LicenceRenew()); });
            AddButton("Main_LicenceDelete", delegate { KmgioRegistry(k => k.Action_DeleteLicence()); });

            maintenancePanel.Dock = DockStyle.Fill;
            maintenancePanel.AutoScroll = true;
            dgvLogBook.Dock = DockStyle.Fill;
            dgvLogBook.ReadOnly = true;
            cmbProbeHolder.DropDownStyle = ComboBoxStyle.DropDownList;
            // Redraws the collision chart for the chosen probe holder; the first item is the "all
            // probe holders" text.
            cmbProbeHolder.SelectedIndexChanged += delegate { if (collchart != null) collchart.DrawChartPHSelect((string)cmbProbeHolder.SelectedItem); };
            viewerCollisions.SetBounds(0, 30, 743, 462);
            viewerRatio.SetBounds(750, 30, 157, 141);
            lstCollisions.SetBounds(750, 180, 240, 312);
            // SelectedIndex is -1 with nothing selected, which ShowCollision turns into null.
            lstCollisions.DoubleClick += delegate { ShowCollision(lstCollisions.SelectedIndex); };
            AddTab("Main_Tab_Maintenance", maintenancePanel);
            AddTab("Main_Tab_LogBook", dgvLogBook);
            AddTab("Main_Tab_Collisions", cmbProbeHolder, viewerCollisions, viewerRatio, lstCollisions);
            tabs.Dock = DockStyle.Fill;
            txtMessages.Multiline = true;
            txtMessages.ReadOnly = true;
            txtMessages.ScrollBars = ScrollBars.Vertical;
            txtMessages.Dock = DockStyle.Bottom;
            txtMessages.Height = 110;
            // Docking follows the reverse of the add order, so buttons (Top) and messages (Bottom)
            // take their edges first and the tabs (Fill) get the rest; tabs must therefore be
            // added first.
            Controls.Add(tabs);
            Controls.Add(txtMessages);
            Controls.Add(buttons);
            // Loads the logbook at startup so AddLogBookEntry has one to add to.
            ShowLogBook();
        }

        private string Label(string key)
        {
            return Chartlabel[key] as string ?? key;
        }

        private void AddButton(string key, EventHandler click)
        {
            Button b = new Button();
            b.Name = key;
            b.Text = Label(key);
            b.AutoSize = true;
            b.Click += click;
            buttons.Controls.Add(b);
        }

        private void AddTab(string key, params Control[] controls)
        {
            TabPage page = new TabPage(Label(key));
            page.Controls.AddRange(controls);
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// shows a message of a job in the message field and logs it
        /// </summary>
        public void ShowMessage(string msg)
        {
            txtMessages.AppendText(msg + Environment.NewLine);
            log.append(msg, LogType.INFO);
        }

        private void Try(Action job)
        {
            // The caller carries on after a caught exception; only its message is shown and
            // logged.
            try { job(); }
            catch (Exception ex) { ShowMessage(ex.Message); }
        }

        /// <summary>
        /// copies the CMM's files into the local data folder, reads them (or, when the CMM can't be reached,
        /// the last local copy) and computes the maintenance status
        /// </summary>
        public void ReadCMMData()
        {
            // Replication and reading run in separate Try blocks, so a failed replication still
            // lets the last local copy be read; ComputeStatuses has its own Try and returns early
            // without ltdata.
            Try(delegate
            {
                FileReplication fr = new FileReplication(LocalDataPath, CmmIp, LastCMMDir, log, PingTimeout, FtpTimeout, true, Text, true, 0);
                // Replication errors are shown but don't stop reading.
                if (fr.Errorlist.Length > 0) ShowMessage(fr.Errorlist.ToString());
                if (!string.IsNullOrEmpty(fr.LastCMMDir))
                {
                    // Both are replaced only when the replication found a CMM folder, so a failed
                    // attempt keeps the last good folder and connection.
                    replication = fr;
                    LastCMMDir = fr.LastCMMDir;
                }
            });
            Try(delegate { ReadLocalCopy(Path.Combine(LocalDataPath, LastCMMDir)); });
            ComputeStatuses();
        }

        /// <summary>
        /// fills the CMM from its files in the given folder
        /// </summary>
        public void ReadLocalCopy(string dir)
        {
            // The config is read first because its type decides CmmType.
            CMM_Nmb_type config;
            using (FileStream fs = new FileStream(Path.Combine(dir, C99FileNames.config_kmg()), FileMode.Open))
                config = FileReplication.ParseConfig(fs);
            // TryParse ignores case and sets CmmType to the enum's first value on failure, so the
            // explicit Unknown is needed; "pro" gives Pro, "XYZ" gives Unknown.
            if (!Enum.TryParse(config.type, true, out CmmType)) CmmType = CMM_Type_type.Unknown;
            cmm.ltdata = new ltdata(File.ReadAllText(Path.Combine(dir, C99FileNames.ltdata_0())), new Hashtable(), Culture);
            using (FileStream fs = new FileStream(Path.Combine(dir, C99FileNames.param_kmg()), FileMode.Open))
                cmm.setparam(new Param(fs));
            // Cleared first so reading again doesn't add the same collisions twice.
            cmm.ClearCollList();
            // ltdata must be read before the error files because each collision is read with its
            // serial number.
            foreach (string file in Directory.GetFiles(Path.Combine(dir, C99FileNames.errorpath()), C99FileNames.errorfileFilter()))
                cmm.readkoll_fromFileText(File.ReadAllText(file), cmm.ltdata.sernr);
            // Each line of each temperature file becomes one entry; clearing first avoids
            // duplicates on a new read.
            cmm.TemperaturData.Clear();
            foreach (string file in Directory.GetFiles(Path.Combine(dir, C99FileNames.temperaturepath()), C99FileNames.temperaturefileFilter()))
                foreach (string line in File.ReadAllLines(file))
                    cmm.TemperaturData.Add_TempDataEntry(line);
            ShowMessage(string.Format("CMM {0} {1}: {2} collisions", config.type, cmm.ltdata.sernr, cmm.CollList.Count));
            // Needs both the collisions and ltdata, since the ratio meter reads from ltdata.
            ShowCollisions();
        }

        /// <summary>
        /// computes the status of each active maintenance from the data since its last history entry and shows it
        /// </summary>
        public void ComputeStatuses()
        {
            // Iterates over a copy because disposing a control removes it from the panel's
            // collection.
            foreach (Control control in new ArrayList(maintenancePanel.Controls)) control.Dispose();
            maintenancePanel.Controls.Clear();
            Maintenances.Clear();
            Displays.Clear();
            // Without ltdata the panel stays empty and the cmm status fields keep their previous
            // values.
            if (!cmm.hasltdata()) return;
            Try(delegate
            {
                CMMDataHistory history = new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null, Chartlabel, log);
                Mainten_definition definitions = new Mainten_definition(Tools.xmlpath_Maintenance_definition(), Tools.xsdpath_Maintenance_definition(), null, Chartlabel, log);
                StatusFile statusfile = new StatusFile(Tools.datapath(), cmm.ltdata.sernr);
                // Reset so the loop can keep the highest status of this run.
                cmm.MaintenancesStatus = 0;
                foreach (string id in definitions.IDs())
                {
                    MDefData def = definitions.GetDefByID(id);
                    // Enum.Parse is case-sensitive; an unknown CMMType throws and ends the run for
                    // all following definitions.
                    CMM_Type_type deftype = (CMM_Type_type)Enum.Parse(typeof(CMM_Type_type), def.CMMType);
                    // Only the exact text "true" counts as active.
                    if (def.Active != "true" || !CMMTYPE_OPERATION.equals(deftype, CmmType)) continue;
                    historydata last = history.GetLastData(id);
                    // A maintenance without history gets an INIT event now with the current CMM
                    // data, so it starts at zero usage and zero elapsed time.
                    if (string.IsNullOrEmpty(last.DateTime))
                    {
                        history.setEvent(DataHistoryEventType.INIT, DateTime.Now, cmm, id);
                        last = history.GetLastData(id);
                    }
                    DateTime lastdate = Tools.ReadXMLTimestamp(last.DateTime);
                    // The usage since the last event: current counters minus those stored with
                    // that event.
                    ltdata sincelast = cmm.ltdata.diff(new ltdata(last.ltdata, new Hashtable(), Culture));
                    // Only whole days go to the maintenance below; 2 days 23 hours counts as 2.
                    TimeSpan dauer = DateTime.Now - lastdate;
                    Maintenance m = new Maintenance((Maintenanc_Domain_type)Enum.Parse(typeof(Maintenanc_Domain_type), def.Domain),
                        int.Parse(def.NoChangeDays), deftype, sincelast, dauer,
                        (DataHistoryEventType)Enum.Parse(typeof(DataHistoryEventType), last.Event), def);

                    MaintenanceDisplay display = new MaintenanceDisplay();
                    // The display first collects the collisions since the last event; its maximum
                    // collision speed and the elapsed days are added to the maintenance before
                    // m.Status is read and shown.
                    display.initalize(m.name, Chartlabel, Culture, lastdate, m.DateOfNextEvent, m.nextaction);
                    display.SetCollisionValues(lastdate, cmm.CollList);
                    m.addParamCollVMax(display.kollVmaxsinceReset);
                    m.addParamDaysSinceLast(dauer.Days);
                    display.SetValue(m.Status, m.nextaction);
                    display.SetTotalSinceLastLTDATAValues(cmm.ltdata, sincelast);
                    Maintenances.Add(m);
                    Displays.Add(display);

                    // E.g. a status of 83.42 shows as "name: 83.4 %, " followed by the next date
                    // in the culture's short date format and the next action text.
                    string status = string.Format(Culture, "{0}: {1:0.0} %, {2:d}, {3}", m.name, m.Status, display.NextAction, m.nextaction);
                    statusfile.append(status);
                    // With >=, a tie takes the later definition: statuses 40, 90, 90 leave the
                    // third one's next date in cmm.nextmaintenance.
                    if (m.Status >= cmm.MaintenancesStatus)
                    {
                        cmm.MaintenancesStatus = m.Status;
                        cmm.nextmaintenance = display.NextAction;
                    }
                    // The mail has its own Try so a failed send doesn't stop the loop; it is sent
                    // on each status run while the maintenance stays at 100 % or more.
                    if (m.workflow == Workflow_type.EMAIL && m.Status >= 100)
                        Try(delegate { new Mail(string.Format("{0} {1}", m.name, cmm.ltdata.sernr), status + Environment.NewLine + history.CreateReportData()); });
                    ShowMaintenance(id, m, display, status);
                }
                // Uses the last PERFORMED timestamp, or the INIT one when no maintenance was ever
                // recorded.
                cmm.LastMaintenance = Tools.ReadXMLTimestamp(history.GetLastData(DataHistoryEventType.PERFORMED, DataHistoryDataType.TIMESTAMP)
                    ?? history.GetLastData(DataHistoryEventType.INIT, DataHistoryDataType.TIMESTAMP));
            });
        }

        private void ShowMaintenance(string id, Maintenance m, MaintenanceDisplay display, string status)
        {
            FlowLayoutPanel box = new FlowLayoutPanel();
            box.FlowDirection = FlowDirection.TopDown;
            box.AutoSize = true;
            box.BorderStyle = BorderStyle.FixedSingle;
            Label lbl = new Label();
            lbl.Text = status;
            lbl.AutoSize = true;
            MaintenanceEntryButton entry = new MaintenanceEntryButton();
            entry.initialize(id, Label("Main_Performed"));
            // Reads the ID from the clicked button rather than from the captured id.
            entry.Clicked += delegate(object sender, EventArgs e) { RecordPerformed(((MaintenanceEntryButton)sender).maintenanceID); };
            Button parameters = new Button();
            parameters.Text = Label("Main_Parameters");
            parameters.AutoSize = true;
            // Shows the maintenance's parameters, including the two added in ComputeStatuses.
            parameters.Click += delegate { new ParameterDisplay(m.parameters).Show(); };
            box.Controls.AddRange(new Control[] { lbl, display, entry, parameters });
            maintenancePanel.Controls.Add(box);
        }

        /// <summary>
        /// records a performed maintenance in the data history and computes the statuses again
        /// </summary>
        public void RecordPerformed(string maintenID)
        {
            Try(delegate
            {
                // The event stores the current CMM data; the statuses are then computed again with
                // the history holding this entry.
                new CMMDataHistory(Tools.xmlpath_DataHistory(), Tools.xsdpath_DataHistory(), null, Chartlabel, log)
                    .setEvent(DataHistoryEventType.PERFORMED, DateTime.Now, cmm, maintenID);
            });
            ComputeStatuses();
        }

        public void ShowLogBook()
        {
            // A new logbook replaces the previous one and fills dgvLogBook.
            Try(delegate { logbook = new CMMLogBook(Tools.xmlpath_LogBook(), Tools.xsdpath_LogBook(), dgvLogBook, Chartlabel, log); });
        }

        public void AddLogBookEntry()
        {
            // Without read CMM data the entry gets an empty serial number.
            Try(delegate { logbook.AddEntry(cmm.hasltdata() ? cmm.ltdata.sernr : ""); });
            ShowLogBook();
        }

        public void EditDefinitions()
        {
            // The dialog is modal; the statuses are recomputed after it closes because definitions
            // may have changed.
            using (MaintenanceDefinitionDlg dlg = new MaintenanceDefinitionDlg(Chartlabel, Tools.datapath(), log, cmm, Culture)) dlg.ShowDialog();
            ComputeStatuses();
        }

        /// <summary>
        /// the collision chart (by probe holder or all), the collision/probing ratio and the list of the collisions
        /// </summary>
        private void ShowCollisions()
        {
            // The same text is the combo's first item and the chart's text for all probe holders.
            string all = Label("Main_AllProbeHolders");
            collchart = new CollChart_general(viewerCollisions, cmm.CollList, Chartlabel, all, cmm.collvmax);
            new Meter_promille_ratio(viewerRatio, Chartlabel, Culture, cmm.ltdata.collision_probing_ratio_permill());
            cmbProbeHolder.Items.Clear();
            cmbProbeHolder.Items.Add(all);
            lstCollisions.Items.Clear();
            foreach (Collision c in cmm.CollList)
            {
                // Each probe holder once, in order of first appearance: collisions H1, H2, H1 give
                // all, H1, H2.
                if (!cmbProbeHolder.Items.Contains(c.PHID)) cmbProbeHolder.Items.Add(c.PHID);
                // Items are added in CollList order, so a list index is also a CollList index,
                // which ShowCollision relies on.
                lstCollisions.Items.Add(string.Format(Culture, "{0:g}  {1}  {2}", c.start, c.PHID, c.CollReason));
            }
        }

        public CollAusgabe ShowCollision(int index)
        {
            if (index < 0) return null;
            CollAusgabe form = new CollAusgabe((Collision)cmm.CollList[index], Chartlabel, Culture);
            form.Show();
            return form;
        }

        private PostgresConnection PostgresConnection()
        {
            DatabaseConnectionData condata = new DatabaseConnectionData();
            condata.host = ini.IniReadValue("database", "host");
            // A missing or invalid port leaves port at 0.
            int.TryParse(ini.IniReadValue("database", "port"), out condata.port);
            condata.database = ini.IniReadValue("database", "database");
            condata.user = ini.IniReadValue("database", "user");
            condata.password = ini.IniReadValue("database", "password");
            return new PostgresConnection(condata);
        }

        /// <summary>
        /// hands the CMM's data on to PostgreSQL or to the ComClient upload service, as [database] type says
        /// </summary>
        public void Upload()
        {
            Try(delegate
            {
                // Case-sensitive; any type other than POSTGRES uses the ComClient upload.
                DataBaseConnectionType type = (DataBaseConnectionType)Enum.Parse(typeof(DataBaseConnectionType), ini.IniReadValue("database", "type"));
                if (type == DataBaseConnectionType.POSTGRES)
                {
                    PostgresConnection pg = PostgresConnection();
                    pg.writeCollisions(cmm.CollList, new List<DateTime>());
                    pg.WriteMaintenancedata(cmm);
                    pg.writeTemperatur(cmm, new List<DateTime>());
                    pg.Close();
                    // Shows how many records of each kind the import counted.
                    foreach (KeyValuePair<string, int> count in pg.ImportCounter)
                        ShowMessage(string.Format("{0}: {1}", count.Key, count.Value));
                }
                else
                    ShowMessage(string.Format("ComClient upload: {0}", UploadComClient() ? "OK" : "ERROR"));
            });
        }

        private bool UploadComClient()
        {
            // Sends one summary record, then one record per collision and one per temperature
            // value; ok is the AND of all writes.
            string sernr = cmm.ltdata.sernr;
            ComClientUploadClient client = new ComClientUploadClient(sernr, log);
            // LastMaintenance is set by ComputeStatuses; before a status run it holds its default
            // value.
            client.Data.from = cmm.LastMaintenance;
            client.Data.to = DateTime.Now;
            client.Data.x = cmm.ltdata.DriveDistance[0];
            client.Data.y = cmm.ltdata.DriveDistance[1];
            client.Data.z = cmm.ltdata.DriveDistance[2];
            // The total drive distance, e.g. 1200 + 800 + 300 = 2300.
            client.Data.xyz = client.Data.x + client.Data.y + client.Data.z;
            client.Data.probings = cmm.ltdata.probings ?? 0;
            client.Data.status = cmm.MaintenancesStatus;
            // The cast truncates, so 12.9 becomes 12.
            client.Data.wh = (int)(cmm.ltdata.wh ?? 0);
            client.Data.next_maintenance = cmm.nextmaintenance;
            bool ok = client.WriteDataToDatabase();
            foreach (Collision c in cmm.CollList)
            {
                ComClientUploadCollision u = new ComClientUploadCollision(sernr, log);
                u.Data.sensor = c.PHID;
                u.Data.status = c.status;
                u.Data.posX = c.posx ?? 0;
                u.Data.posY = c.posy ?? 0;
                u.Data.posZ = c.posz ?? 0;
                u.Data.posA = c.posa ?? 0;
                u.Data.vX = c.get_vx() ?? 0;
                u.Data.vY = c.get_vy() ?? 0;
                u.Data.vZ = c.get_vz() ?? 0;
                u.Data.vG = c.get_vxyz() ?? 0;
                u.Data.tkX = c.get_tkx() ?? 0;
                u.Data.tkY = c.get_tky() ?? 0;
                u.Data.tkZ = c.get_tkz() ?? 0;
                u.Data.tkV = c.geschw_Ausl_TK_Max() ?? 0;
                u.Data.carrier = string.Format("ID:{0}  SensorId:{1}", c.PHID, c.SensorID);
                u.Data.access = c.access;
                u.Data.beginCollision = c.start;
                u.Data.endCollision = c.end;
                // &= evaluates its right side even when ok is already false, so later records are
                // still written after a failure.
                ok &= u.WriteDataToDatabase();
            }
            foreach (KeyValuePair<DateTime, double[]> entry in cmm.TemperaturData.TempDataList)
                for (int slot = 0; slot < entry.Value.Length; slot++)
                {
                    // Slots without a value are skipped; slot numbers are 1-based, so array index
                    // 0 is sent as slot 1.
                    if (entry.Value[slot] == TemperaturData.CHARTNOVALUE) continue;
                    ComClientUploadTemperature t = new ComClientUploadTemperature(sernr, log);
                    t.Data.tstamp = entry.Key;
                    t.Data.measured_value = entry.Value[slot];
                    t.Data.slot = slot + 1;
                    ok &= t.WriteDataToDatabase();
                }
            return ok;
        }

        public void SetClock()
        {
            // Setting the clock needs the connection of a successful replication.
            if (replication == null) ShowMessage(Label("Main_NoConnection"));
            else replication.SetClock(log);
        }

        /// <summary>
        /// runs an action of the CMM controller's kmgio.dll and shows its messages
        /// </summary>
        public void Kmgio(Action<C99ConnectionKmgio> action)
        {
            Try(delegate
            {
                // Each action gets a new connection; the handlers are attached before the action
                // runs so its messages are shown.
                C99ConnectionKmgio kmgio = new C99ConnectionKmgio(CmmIp);
                kmgio.RaiseCustomEvent += delegate(object sender, CustomEventArgs e) { ShowMessage(e.Message); };
                kmgio.RaiseCustomEventLicStatus += delegate(object sender, CustomEventArgsLicenceStatus e)
                {
                    ShowMessage(string.Format("{0}: {1}", Label("Main_LicenceValid"), e.IsValid));
                };
                action(kmgio);
            });
        }

        private void KmgioRegistry(Action<C99ConnectionKmgio> action)
        {
            string error;
            // Without write access to the kmgio registry key the action isn't run and the error
            // text is shown instead.
            if (CheckRegistry.CanWriteToKMGIOKey(out error)) Kmgio(action);
            else ShowMessage(string.Format("{0}: {1}", Label("Main_NoRegistryAccess"), error));
        }
    }
}
