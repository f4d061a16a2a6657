using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ChartDirector;
using FileData;
using Charts;
using System.Globalization;

namespace GuiTools
{
    /// <summary>
    /// A Control to display the Maintenance Page
    /// </summary>
    public partial class MaintenanceDisplay : UserControl
    {
        #region Dynamic GUI data visibility
        /// <summary>
        /// Gets or sets the Culture of the Maintenancedislay
        /// </summary>
        public CultureInfo Culture
        {
            get { return culture; }
            set { this.culture = value; }
        }

        #endregion

        #region Business Methods
        /// <summary>
        /// to call a method from a different thread, as Invoke Required (when called from another thread)
        /// </summary>
        /// <param name="MaintenanceType">the name of the Maintenance (e.g. Balancer Monitoring)</param>
        /// <param name="Chartlabel">Transferobject for the Chartlabeltext (for language change)</param>
        /// <param name="culture">Culture for the numbers</param>
        /// <param name="Last">Date of the last Maintenance</param>
        /// <param name="Next">Date of the next maintenance</param>
        /// <param name="nextactiontext">text in the seconds Field behind the Chartbar</param>
        private delegate void initalizeCallback(string MaintenanceType, Hashtable Chartlabel, CultureInfo culture, DateTime Last, DateTime Next, string nextactiontext);
        private Hashtable Chartlabel;
        private MaintenanceBar MBar;
        private string MaintenanceType;
        private CultureInfo culture;
        private DateTime LastAction;
        private double MaintenStatus = 0;
        public DateTime NextAction;
        string nextActiontext;
        private double kollVmaxAll;
        public double kollVmaxsinceReset;

        /// <summary>
        /// Construction methode
        /// </summary>
        public MaintenanceDisplay()
        {
            InitializeComponent();
            // This clears the designer placeholder texts so the value fields start blank. Caption
            // labels keep their designer text until SetTexts runs.
            ResetValues();
        }

        /// <summary>
        /// intialize the MaintenanceDisplay
        /// </summary>
        /// <param name="MaintenanceType">the name of the Maintenance (e.g. Balancer Monitoring)</param>
        /// <param name="Chartlabel">Transferobject for the Chartlabeltext (for language change)</param>
        /// <param name="culture">Culture for the numbers</param>
        /// <param name="Last">Date of the last Maintenance</param>
        /// <param name="Next">Date of the next maintenance</param>
        /// <param name="nextactiontext">text in the seconds Field behind the Chartbar</param>
        public void initalize(string MaintenanceType, Hashtable Chartlabel, CultureInfo culture, DateTime Last, DateTime Next, string nextactiontext)
        {
            // This runs on the calling thread before marshaling, so the caller's Hashtable is
            // changed there. On the UI pass it is written again with the same value. Chartlabel
            // must not be null.
            if (!Chartlabel.ContainsKey("Maintenance_MTitle"))
            {
                Chartlabel.Add("Maintenance_MTitle", MaintenanceType);
            }
            else
            {
                Chartlabel["Maintenance_MTitle"] = MaintenanceType;
            }

            // Control.Invoke blocks the caller until the UI thread has run the same method with
            // the same arguments.
            if (this.lbl_title.InvokeRequired)
            {
                initalizeCallback d = new initalizeCallback(initalize);
                this.Invoke(d, new object[] { MaintenanceType, Chartlabel, culture, Last, Next, nextactiontext });
            }
            else
            {
                this.Chartlabel = Chartlabel;
                this.MaintenanceType = MaintenanceType;
                this.Culture = culture;
                this.LastAction = Last;
                this.NextAction = Next;
                this.lbl_title.Text = MaintenanceType;
                this.nextActiontext = nextactiontext;
                // MaintenStatus is not changed anywhere in this class, so this passes 0 and
                // NextAction becomes LastAction plus 372 days.
                SetValue(MaintenStatus, this.nextActiontext);
            }
        }

        /// <summary>
        /// resets the Chartlabel Hashtable
        /// </summary>
        /// <param name="chartlabel">new chartlabel Hashtable</param>
        public void SetChartLabel(Hashtable chartlabel)
        {
            Chartlabel = chartlabel;
            // This is an exact, case-sensitive match against the title passed to initalize. Any
            // other type leaves the monitoring and next keys as they are.
            if (MaintenanceType == "Balancer Überwachung")
            {
                // Whatever the balancer keys hold is copied as is, including null when a key is
                // absent.
                Chartlabel["Maintenance_Maintenance_monitoring"] = Chartlabel["Maintenance_Balancer_monitoring"];
                Chartlabel["Maintenance_Maintenance_next"] = Chartlabel["Maintenance_Balancer_next"];
            }
            if (MaintenanceType == "Kollisionsüberwachung")
            {
                Chartlabel["Maintenance_Maintenance_monitoring"] = "Kollisionsüberwachung";
                Chartlabel["Maintenance_Maintenance_next"] = "Nächster KMG Check am {1}";
            }
            SetTexts();
        }

        /// <summary>
        /// sets the total and since last Values in the LTDATA field
        /// it is using a forceinvoke to sychronize the call from other threads
        /// </summary>
        /// <param name="startData">The Total Detection Object</param>
        /// <param name="diffdata">The SinceLast Detection Object</param>
        private delegate void SetTotalCallback(FileData.ltdata startData, FileData.ltdata diffdata);
        public void SetTotalSinceLastLTDATAValues(FileData.ltdata startData, FileData.ltdata diffdata)
        {
            // Same marshaling pattern as initalize. The worker thread waits until the labels are
            // written.
            if (this.lbl_workinghours_value.InvokeRequired)
            {
                SetTotalCallback d = new SetTotalCallback(SetTotalSinceLastLTDATAValues);
                this.Invoke(d, new object[] { startData, diffdata });
            }
            else
            {
                // SetTexts reads Chartlabel, so initalize or SetChartLabel must have run first.
                // Otherwise this throws.
                SetTexts();

                // A null argument leaves that column's previous texts in place rather than
                // clearing them.
                if (startData != null)
                {
                    lbl_workinghours_value.Text = startData.WhToString;
                    lbl_DrivesOn_value.Text = startData.DrivesOnToString;
                    lbl_DrivesOff_value.Text = startData.DrivesOffToString;
                    lbl_probings_value.Text = startData.ProbingsToString;
                    lbl_collisions_value.Text = startData.Coll_countToString;
                    // DriveDistanceToString needs at least three entries, in x, y, z order.
                    lbl_dd_x_value.Text = startData.DriveDistanceToString[0];
                    lbl_dd_y_value.Text = startData.DriveDistanceToString[1];
                    lbl_dd_z_value.Text = startData.DriveDistanceToString[2];
                }
                if (diffdata != null)
                {
                    lbl_workinghours_diff_value.Text = diffdata.WhToString;
                    lbl_DrivesOn_diff_value.Text = diffdata.DrivesOnToString;
                    lbl_DrivesOff_diff_value.Text = diffdata.DrivesOffToString;
                    lbl_probings_diff_value.Text = diffdata.ProbingsToString;
                    lbl_collisions_diff_value.Text = diffdata.Coll_countToString;
                    lbl_dd_x_diff_value.Text = diffdata.DriveDistanceToString[0];
                    lbl_dd_y_diff_value.Text = diffdata.DriveDistanceToString[1];
                    lbl_dd_z_diff_value.Text = diffdata.DriveDistanceToString[2];
                }
            }
        }

        /// <summary>
        /// set the Collisions and VMax Values in the LTDATA Field
        /// </summary>
        /// <param name="lastreset">date of the last reset of the data</param>
        /// <param name="CollList">List of all Collisions</param>
        private delegate void SetCollisionValuesCallback(DateTime lastreset, ArrayList CollList);
        public void SetCollisionValues(DateTime lastreset, ArrayList CollList)
        {
            // The whole count runs on the UI thread, so the fields kollVmaxAll and
            // kollVmaxsinceReset are only written there.
            if (this.lbl_collisions_critical_value.InvokeRequired)
            {
                SetCollisionValuesCallback d = new SetCollisionValuesCallback(SetCollisionValues);
                this.Invoke(d, new object[] { lastreset, CollList });
            }
            else
            {
                int collcount_noncritical = 0;
                int collcount_noncritical_diff = 0;
                int collcount_critical = 0;
                int collcount_critical_diff = 0;
                // The maxima are cleared on every call, so an earlier list cannot leave a higher
                // value behind. Starting at 0 means an empty list shows "0" and negative speeds
                // never show.
                kollVmaxAll = 0;
                kollVmaxsinceReset = 0;

                // Every element must be a FileData.Collision, or the cast throws. A null list
                // throws before anything is counted.
                foreach (FileData.Collision coll in CollList)
                {
                    // get kollVmaxAll - the Vmax of all Collisions
                    if (coll.geschw_Ausl_V_Max() != null)
                    {
                        if (kollVmaxAll < (double)coll.geschw_Ausl_V_Max())
                        {
                            kollVmaxAll = (double)coll.geschw_Ausl_V_Max();
                        }
                    }

                    // Get the VMax since the last Reset
                    bool diff = false;
                    // A collision starting exactly at lastreset counts as since-reset. Since-reset
                    // collisions are also included in the totals.
                    if (coll.start >= lastreset)
                    {
                        diff = true;
                        if (coll.geschw_Ausl_V_Max() != null)
                        {
                            if (kollVmaxsinceReset < (double)coll.geschw_Ausl_V_Max())
                            {
                                kollVmaxsinceReset = (double)coll.geschw_Ausl_V_Max();
                            }
                        }
                    }

                    bool crit = false;
                    // A collision whose criticality is null is counted as noncritical.
                    if (coll.IsCritical() != null)
                        crit = (bool)coll.IsCritical();

                    // The four branches exclude each other. Each collision adds to exactly one
                    // total counter and to at most one since-reset counter. Critical plus
                    // noncritical totals therefore equal CollList.Count.
                    if (diff && crit)
                    {
                        collcount_critical_diff++;
                        collcount_critical++;
                    }
                    if (diff && !crit)
                    {
                        collcount_noncritical_diff++;
                        collcount_noncritical++;
                    }
                    if (!diff && crit)
                        collcount_critical++;
                    if (!diff && !crit)
                        collcount_noncritical++;
                }
                lbl_collisions_critical_value.Text = collcount_critical.ToString();
                lbl_collisions_noncritical_value.Text = collcount_noncritical.ToString();
                lbl_collisions_critical_diff_value.Text = collcount_critical_diff.ToString();
                lbl_collisions_noncritical_diff_value.Text = collcount_noncritical_diff.ToString();

                // Set VMax
                lbl_vmax_val.Text = kollVmaxAll.ToString();
                // Both maxima are formatted with the thread's current culture, not with the
                // Culture property.
                lbl_vmax_diff_value.Text = kollVmaxsinceReset.ToString();
            }
        }

        /// <summary>
        /// Sets the Displayed MaintenanceBar calualte the new date and restarts the creation of the pictue "containing" the icons
        /// </summary>
        /// <param name="newvalue">the factor how long a maintenance should be used, e.g. only 50% Filterlife is used, value would be then 50</param>
        /// <param name="nextactiontext">text in the seconds Field behind the Chartbar</param>
        public void SetValue(double newvalue, string nextactiontext)
        {
            nextActiontext = nextactiontext;

            // calculate days
            double difftimeindays = (DateTime.Today - this.LastAction).Days;

            // calcualte the following maintenance using newvalues [0-100]
            int daysToNextMaintenance;
            if (newvalue == 0)
            {
                // A status of 0 would divide by zero, so it takes the 372-day default instead.
                daysToNextMaintenance = 372;
            }
            else
            {
                // Days since the last action are scaled by how much of the life is used. Example:
                // 90 days at newvalue 25 gives 90 * 100 / 25 = 360 days. Math.Round rounds halves
                // to even, so 37.5 becomes 38 but 12.5 becomes 12.
                daysToNextMaintenance = (int)Math.Round(difftimeindays * 100 / newvalue, 0);
            }

            // set the range for the status bar between 1/3 (IMP) longer and 50% (IMP) shorter interval than 1year (372 Days)
            if (daysToNextMaintenance > 558) daysToNextMaintenance = 558;
            // The result is capped at 558 days, which is 372 * 1.5. Zero or negative results fall
            // back to 372. That covers a LastAction of today or in the future, and a negative
            // newvalue.
            if (daysToNextMaintenance <= 0) daysToNextMaintenance = 372;

            // calcualtes new maintenancedate
            this.NextAction = LastAction.AddDays(daysToNextMaintenance);

            // set the Maintenancebar newly
            MBar = new MaintenanceBar(wcv_mainten_meter, Chartlabel, this.Culture, newvalue, LastAction, NextAction, nextActiontext);
            // A new MaintenanceBar replaces the previous one on every call, drawing into the same
            // chart viewer.
            MBar.setvalue(newvalue);
        }

        /// <summary>
        /// Sets all context variabel Texts in the Display
        /// </summary>
        private void SetTexts()
        {
            // A missing key or a non-string value yields null, and the label then shows no text.
            lbl_workinghours.Text = Chartlabel["MaintenanceDisplay_workinghours"] as string;
            lbl_DrivesOn.Text = Chartlabel["MaintenanceDisplay_lbl_DrivesOn"] as string;
            lbl_DrivesOff.Text = Chartlabel["MaintenanceDisplay_lbl_DrivesOff"] as string;
            lbl_probings.Text = Chartlabel["MaintenanceDisplay_lbl_probings"] as string;
            lbl_collisions.Text = Chartlabel["MaintenanceDisplay_lbl_collisions"] as string;
            lbl_collisions_critical.Text = Chartlabel["MaintenanceDisplay_lbl_collisions_critical"] as string;
            lbl_collisions_noncritical.Text = Chartlabel["MaintenanceDisplay_lbl_collisions_noncritical"] as string;
            lbl_VMax.Text = Chartlabel["MaintenanceDisplay_lbl_vmax"] as string;
            lbl_dd_X.Text = Chartlabel["MaintenanceDisplay_lbl_dd_X"] as string;
            lbl_dd_y.Text = Chartlabel["MaintenanceDisplay_lbl_dd_Y"] as string;
            lbl_dd_z.Text = Chartlabel["MaintenanceDisplay_lbl_dd_Z"] as string;
            lbl_total.Text = Chartlabel["MaintenanceDisplay_lbl_total"] as string;
            lbl_sincelast.Text = Chartlabel["MaintenanceDisplay_lbl_sincelast"] as string;
        }

        /// <summary>
        /// Clears all Texts in the value Fields
        /// </summary>
        private void ResetValues()
        {
            // Only the value and since-last columns are listed. Caption and header labels are not
            // touched here.
            List<Label> TextLabels = new List<Label>();
            TextLabels.Add(lbl_workinghours_value);
            TextLabels.Add(lbl_DrivesOn_value);
            TextLabels.Add(lbl_DrivesOff_value);
            TextLabels.Add(lbl_probings_value);
            TextLabels.Add(lbl_collisions_value);
            TextLabels.Add(lbl_collisions_critical_value);
            TextLabels.Add(lbl_collisions_noncritical_value);
            TextLabels.Add(lbl_vmax_val);
            TextLabels.Add(lbl_dd_x_value);
            TextLabels.Add(lbl_dd_y_value);
            TextLabels.Add(lbl_dd_z_value);
            TextLabels.Add(lbl_workinghours_diff_value);
            TextLabels.Add(lbl_DrivesOn_diff_value);
            TextLabels.Add(lbl_DrivesOff_diff_value);
            TextLabels.Add(lbl_probings_diff_value);
            TextLabels.Add(lbl_collisions_diff_value);
            TextLabels.Add(lbl_collisions_critical_diff_value);
            TextLabels.Add(lbl_collisions_noncritical_diff_value);
            TextLabels.Add(lbl_vmax_diff_value);
            TextLabels.Add(lbl_dd_x_diff_value);
            TextLabels.Add(lbl_dd_y_diff_value);
            TextLabels.Add(lbl_dd_z_diff_value);
            foreach (Label label in TextLabels)
            {
                label.Text = "";
            }
        }
        #endregion

    }
}
