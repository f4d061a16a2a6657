/*
 * Shows a single Collision record in a Windows Forms dialog. The constructor builds the controls,
 * then fills every caption from a Hashtable of translated labels and every value box from the
 * Collision object. It then colours a panel according to the collision reason. The close button
 * shuts the form, and Dispose releases the component container before the base form cleans up.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FileData;

namespace CollisionTools
{
    public class CollAusgabe : Form
    {
        /// <summary>
        /// Component container checked in Dispose; the designer code shown never assigns it, so it
        /// stays null unless set elsewhere.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each caption is read with "as String", so a missing key or a value that is not a string
        /// leaves that caption null. The culture is used only to format the date.
        /// </summary>
        public CollAusgabe(Collision c, Hashtable Labels, CultureInfo culture)
        {
            // Must run first, because it creates every control; setting any Text before this call
            // would throw a NullReferenceException.
            InitializeComponent();

            // Texte in Hashtable zuweisen (Sprachanpassung)
            this.Text = Labels["CollLabel_Formtitle"] as String;
            this.gb_status.Text = Labels["CollLabel_Status"] as String;
            this.tb_status.Text = c.status;
            this.btn_close.Text = Labels["CollLabel_Button_close"] as String;
            this.gb_time.Text = Labels["CollLabel_gb_time"] as String;
            this.gb_pos.Text = Labels["CollLabel_gb_pos"] as String;
            this.gb_vel.Text = Labels["CollLabel_gb_vel"] as String;
            this.lbl_date.Text = Labels["CollLabel_lbl_date"] as String;
            this.lbl_time.Text = Labels["CollLabel_lbl_time"] as String;
            this.lbl_pos_x.Text = Labels["CollLabel_lbl_pos_x"] as String;
            this.lbl_pos_y.Text = Labels["CollLabel_lbl_pos_y"] as String;
            this.lbl_pos_z.Text = Labels["CollLabel_lbl_pos_z"] as String;
            this.lbl_vel_x.Text = Labels["CollLabel_lbl_vel_x"] as String;
            this.lbl_vel_y.Text = Labels["CollLabel_lbl_vel_y"] as String;
            this.lbl_vel_z.Text = Labels["CollLabel_lbl_vel_z"] as String;
            this.lbl_defl_x.Text = Labels["CollLabel_lbl_defl_x"] as String;
            this.lbl_defl_y.Text = Labels["CollLabel_lbl_defl_y"] as String;
            this.lbl_defl_z.Text = Labels["CollLabel_lbl_defl_z"] as String;
            this.gb_defl.Text = Labels["CollLabel_gb_defl"] as String;
            this.gb_tkid.Text = Labels["CollLabel_gb_tkid"] as String;
            this.lbl_sensortype.Text = Labels["CollLabel_lbl_sensortype"] as String;
            this.lbl_tkid.Text = Labels["CollLabel_lbl_tkid"] as String;
            // Shows the enum member name of the collision reason, not a translated label.
            this.lbl_colltype.Text = c.CollReason.ToString();

            // The "d" format uses the given culture's short date pattern, while the values below
            // use ToString() with the current thread culture.
            this.tb_date.Text = c.get_date().ToString("d", culture);
            this.tb_time.Text = c.get_time().ToString();
            this.tb_pos_x.Text = c.posx.ToString();
            this.tb_pos_y.Text = c.posy.ToString();
            this.tb_pos_z.Text = c.posz.ToString();
            this.tb_defl_x.Text = c.get_tkx().ToString();
            this.tb_defl_y.Text = c.get_tky().ToString();
            this.tb_defl_z.Text = c.get_tkz().ToString();
            this.tb_vel_x.Text = c.get_vx().ToString();
            this.tb_vel_y.Text = c.get_vy().ToString();
            this.tb_vel_z.Text = c.get_vz().ToString();
            // The designer hides tb_sensor and lbl_sensortype, so this value is set but not shown.
            this.tb_sensor.Text = c.PHID;
            this.tb_tkid.Text = c.get_phid();

            // Holds seven colours, one for each collision reason value from 1 to 7.
            Color[] cColors = {
                Color.FromArgb(128,  64,  0),
                Color.FromArgb(  0,  0,160),
                Color.FromArgb(128,  8,128),
                Color.FromArgb( 51,102,102),
                Color.FromArgb(255,128,192),
                Color.FromArgb(  0,254,254),

                Color.FromArgb(186,183, 50)};

            // The reason value is 1-based, so one is subtracted to get the index: reason 2 gives
            // index 1, the colour (0,0,160). A reason of 0 or above 7 throws
            // IndexOutOfRangeException.
            this.panel_CollColor.BackColor = cColors[(int)c.CollReason - 1];

        }


        /// <summary>
        /// Wired to btn_close.Click in InitializeComponent.
        /// </summary>
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true when called through Dispose(), so the managed components are
            // released; on the finalizer path only the base cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Designer generierter Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollAusgabe));
            this.btn_close = new System.Windows.Forms.Button();
            this.tb_status = new System.Windows.Forms.TextBox();
            this.gb_pos = new System.Windows.Forms.GroupBox();
            this.tb_pos_z = new System.Windows.Forms.TextBox();
            this.tb_pos_y = new System.Windows.Forms.TextBox();
            this.tb_pos_x = new System.Windows.Forms.TextBox();
            this.lbl_pos_z = new System.Windows.Forms.Label();
            this.lbl_pos_y = new System.Windows.Forms.Label();
            this.lbl_pos_x = new System.Windows.Forms.Label();
            this.gb_vel = new System.Windows.Forms.GroupBox();
            this.tb_vel_z = new System.Windows.Forms.TextBox();
            this.tb_vel_y = new System.Windows.Forms.TextBox();
            this.tb_vel_x = new System.Windows.Forms.TextBox();
            this.lbl_vel_z = new System.Windows.Forms.Label();
            this.lbl_vel_y = new System.Windows.Forms.Label();
            this.lbl_vel_x = new System.Windows.Forms.Label();
            this.gb_defl = new System.Windows.Forms.GroupBox();
            this.tb_defl_z = new System.Windows.Forms.TextBox();
            this.tb_defl_y = new System.Windows.Forms.TextBox();
            this.tb_defl_x = new System.Windows.Forms.TextBox();
            this.lbl_defl_z = new System.Windows.Forms.Label();
            this.lbl_defl_y = new System.Windows.Forms.Label();
            this.lbl_defl_x = new System.Windows.Forms.Label();
            this.gb_status = new System.Windows.Forms.GroupBox();
            this.gb_tkid = new System.Windows.Forms.GroupBox();
            this.tb_tkid = new System.Windows.Forms.TextBox();
            this.lbl_tkid = new System.Windows.Forms.Label();
            this.tb_sensor = new System.Windows.Forms.TextBox();
            this.lbl_sensortype = new System.Windows.Forms.Label();
            this.gb_colltype = new System.Windows.Forms.GroupBox();
            this.panel_CollColor = new System.Windows.Forms.Panel();
            this.lbl_colltype = new System.Windows.Forms.Label();
            this.gb_time = new System.Windows.Forms.GroupBox();
            this.tb_time = new System.Windows.Forms.TextBox();
            this.tb_date = new System.Windows.Forms.TextBox();
            this.lbl_time = new System.Windows.Forms.Label();
            this.lbl_date = new System.Windows.Forms.Label();
            this.gb_pos.SuspendLayout();
            this.gb_vel.SuspendLayout();
            this.gb_defl.SuspendLayout();
            this.gb_status.SuspendLayout();
            this.gb_tkid.SuspendLayout();
            this.gb_colltype.SuspendLayout();
            this.gb_time.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(371, 419);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(99, 26);
            this.btn_close.TabIndex = 0;
            this.btn_close.Text = "Close";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // tb_status
            // 
            this.tb_status.Location = new System.Drawing.Point(6, 19);
            this.tb_status.Name = "tb_status";
            this.tb_status.Size = new System.Drawing.Size(431, 20);
            this.tb_status.TabIndex = 2;
            // 
            // gb_pos
            // 
            this.gb_pos.Controls.Add(this.tb_pos_z);
            this.gb_pos.Controls.Add(this.tb_pos_y);
            this.gb_pos.Controls.Add(this.tb_pos_x);
            this.gb_pos.Controls.Add(this.lbl_pos_z);
            this.gb_pos.Controls.Add(this.lbl_pos_y);
            this.gb_pos.Controls.Add(this.lbl_pos_x);
            this.gb_pos.Location = new System.Drawing.Point(24, 69);
            this.gb_pos.Name = "gb_pos";
            this.gb_pos.Size = new System.Drawing.Size(446, 43);
            this.gb_pos.TabIndex = 3;
            this.gb_pos.TabStop = false;
            this.gb_pos.Text = "pos";
            // 
            // tb_pos_z
            // 
            this.tb_pos_z.Location = new System.Drawing.Point(322, 13);
            this.tb_pos_z.Name = "tb_pos_z";
            this.tb_pos_z.Size = new System.Drawing.Size(100, 20);
            this.tb_pos_z.TabIndex = 5;
            // 
            // tb_pos_y
            // 
            this.tb_pos_y.Location = new System.Drawing.Point(179, 13);
            this.tb_pos_y.Name = "tb_pos_y";
            this.tb_pos_y.Size = new System.Drawing.Size(100, 20);
            this.tb_pos_y.TabIndex = 4;
            // 
            // tb_pos_x
            // 
            this.tb_pos_x.Location = new System.Drawing.Point(34, 13);
            this.tb_pos_x.Name = "tb_pos_x";
            this.tb_pos_x.Size = new System.Drawing.Size(100, 20);
            this.tb_pos_x.TabIndex = 3;
            // 
            // lbl_pos_z
            // 
            this.lbl_pos_z.AutoSize = true;
            this.lbl_pos_z.Location = new System.Drawing.Point(304, 17);
            this.lbl_pos_z.Name = "lbl_pos_z";
            this.lbl_pos_z.Size = new System.Drawing.Size(12, 13);
            this.lbl_pos_z.TabIndex = 2;
            this.lbl_pos_z.Text = "z";
            // 
            // lbl_pos_y
            // 
            this.lbl_pos_y.AutoSize = true;
            this.lbl_pos_y.Location = new System.Drawing.Point(161, 17);
            this.lbl_pos_y.Name = "lbl_pos_y";
            this.lbl_pos_y.Size = new System.Drawing.Size(12, 13);
            this.lbl_pos_y.TabIndex = 1;
            this.lbl_pos_y.Text = "y";
            // 
            // lbl_pos_x
            // 
            this.lbl_pos_x.AutoSize = true;
            this.lbl_pos_x.Location = new System.Drawing.Point(16, 16);
            this.lbl_pos_x.Name = "lbl_pos_x";
            this.lbl_pos_x.Size = new System.Drawing.Size(12, 13);
            this.lbl_pos_x.TabIndex = 0;
            this.lbl_pos_x.Text = "x";
            // 
            // gb_vel
            // 
            this.gb_vel.Controls.Add(this.tb_vel_z);
            this.gb_vel.Controls.Add(this.tb_vel_y);
            this.gb_vel.Controls.Add(this.tb_vel_x);
            this.gb_vel.Controls.Add(this.lbl_vel_z);
            this.gb_vel.Controls.Add(this.lbl_vel_y);
            this.gb_vel.Controls.Add(this.lbl_vel_x);
            this.gb_vel.Location = new System.Drawing.Point(24, 132);
            this.gb_vel.Name = "gb_vel";
            this.gb_vel.Size = new System.Drawing.Size(446, 43);
            this.gb_vel.TabIndex = 6;
            this.gb_vel.TabStop = false;
            this.gb_vel.Text = "geschw";
            // 
            // tb_vel_z
            // 
            this.tb_vel_z.Location = new System.Drawing.Point(322, 14);
            this.tb_vel_z.Name = "tb_vel_z";
            this.tb_vel_z.Size = new System.Drawing.Size(100, 20);
            this.tb_vel_z.TabIndex = 5;
            // 
            // tb_vel_y
            // 
            this.tb_vel_y.Location = new System.Drawing.Point(179, 13);
            this.tb_vel_y.Name = "tb_vel_y";
            this.tb_vel_y.Size = new System.Drawing.Size(100, 20);
            this.tb_vel_y.TabIndex = 4;
            // 
            // tb_vel_x
            // 
            this.tb_vel_x.Location = new System.Drawing.Point(34, 13);
            this.tb_vel_x.Name = "tb_vel_x";
            this.tb_vel_x.Size = new System.Drawing.Size(100, 20);
            this.tb_vel_x.TabIndex = 3;
            // 
            // lbl_vel_z
            // 
            this.lbl_vel_z.AutoSize = true;
            this.lbl_vel_z.Location = new System.Drawing.Point(304, 13);
            this.lbl_vel_z.Name = "lbl_vel_z";
            this.lbl_vel_z.Size = new System.Drawing.Size(12, 13);
            this.lbl_vel_z.TabIndex = 2;
            this.lbl_vel_z.Text = "z";
            // 
            // lbl_vel_y
            // 
            this.lbl_vel_y.AutoSize = true;
            this.lbl_vel_y.Location = new System.Drawing.Point(161, 20);
            this.lbl_vel_y.Name = "lbl_vel_y";
            this.lbl_vel_y.Size = new System.Drawing.Size(12, 13);
            this.lbl_vel_y.TabIndex = 1;
            this.lbl_vel_y.Text = "y";
            // 
            // lbl_vel_x
            // 
            this.lbl_vel_x.AutoSize = true;
            this.lbl_vel_x.Location = new System.Drawing.Point(16, 17);
            this.lbl_vel_x.Name = "lbl_vel_x";
            this.lbl_vel_x.Size = new System.Drawing.Size(12, 13);
            this.lbl_vel_x.TabIndex = 0;
            this.lbl_vel_x.Text = "x";
            // 
            // gb_defl
            // 
            this.gb_defl.Controls.Add(this.tb_defl_z);
            this.gb_defl.Controls.Add(this.tb_defl_y);
            this.gb_defl.Controls.Add(this.tb_defl_x);
            this.gb_defl.Controls.Add(this.lbl_defl_z);
            this.gb_defl.Controls.Add(this.lbl_defl_y);
            this.gb_defl.Controls.Add(this.lbl_defl_x);
            this.gb_defl.Location = new System.Drawing.Point(24, 193);
            this.gb_defl.Name = "gb_defl";
            this.gb_defl.Size = new System.Drawing.Size(446, 43);
            this.gb_defl.TabIndex = 6;
            this.gb_defl.TabStop = false;
            this.gb_defl.Text = "tkausl";
            // 
            // tb_defl_z
            // 
            this.tb_defl_z.Location = new System.Drawing.Point(322, 10);
            this.tb_defl_z.Name = "tb_defl_z";
            this.tb_defl_z.Size = new System.Drawing.Size(100, 20);
            this.tb_defl_z.TabIndex = 5;
            // 
            // tb_defl_y
            // 
            this.tb_defl_y.Location = new System.Drawing.Point(179, 13);
            this.tb_defl_y.Name = "tb_defl_y";
            this.tb_defl_y.Size = new System.Drawing.Size(100, 20);
            this.tb_defl_y.TabIndex = 4;
            // 
            // tb_defl_x
            // 
            this.tb_defl_x.Location = new System.Drawing.Point(34, 13);
            this.tb_defl_x.Name = "tb_defl_x";
            this.tb_defl_x.Size = new System.Drawing.Size(100, 20);
            this.tb_defl_x.TabIndex = 3;
            // 
            // lbl_defl_z
            // 
            this.lbl_defl_z.AutoSize = true;
            this.lbl_defl_z.Location = new System.Drawing.Point(304, 13);
            this.lbl_defl_z.Name = "lbl_defl_z";
            this.lbl_defl_z.Size = new System.Drawing.Size(12, 13);
            this.lbl_defl_z.TabIndex = 2;
            this.lbl_defl_z.Text = "z";
            // 
            // lbl_defl_y
            // 
            this.lbl_defl_y.AutoSize = true;
            this.lbl_defl_y.Location = new System.Drawing.Point(161, 16);
            this.lbl_defl_y.Name = "lbl_defl_y";
            this.lbl_defl_y.Size = new System.Drawing.Size(12, 13);
            this.lbl_defl_y.TabIndex = 1;
            this.lbl_defl_y.Text = "y";
            // 
            // lbl_defl_x
            // 
            this.lbl_defl_x.AutoSize = true;
            this.lbl_defl_x.Location = new System.Drawing.Point(16, 16);
            this.lbl_defl_x.Name = "lbl_defl_x";
            this.lbl_defl_x.Size = new System.Drawing.Size(12, 13);
            this.lbl_defl_x.TabIndex = 0;
            this.lbl_defl_x.Text = "x";
            // 
            // gb_status
            // 
            this.gb_status.Controls.Add(this.tb_status);
            this.gb_status.Location = new System.Drawing.Point(27, 357);
            this.gb_status.Name = "gb_status";
            this.gb_status.Size = new System.Drawing.Size(443, 48);
            this.gb_status.TabIndex = 6;
            this.gb_status.TabStop = false;
            this.gb_status.Text = "status";
            // 
            // gb_tkid
            // 
            this.gb_tkid.Controls.Add(this.tb_tkid);
            this.gb_tkid.Controls.Add(this.lbl_tkid);
            this.gb_tkid.Controls.Add(this.tb_sensor);
            this.gb_tkid.Controls.Add(this.lbl_sensortype);
            this.gb_tkid.Location = new System.Drawing.Point(27, 253);
            this.gb_tkid.Name = "gb_tkid";
            this.gb_tkid.Size = new System.Drawing.Size(443, 38);
            this.gb_tkid.TabIndex = 6;
            this.gb_tkid.TabStop = false;
            this.gb_tkid.Text = "tkid";
            // 
            // tb_tkid
            // 
            this.tb_tkid.Location = new System.Drawing.Point(100, 13);
            this.tb_tkid.Name = "tb_tkid";
            this.tb_tkid.Size = new System.Drawing.Size(100, 20);
            this.tb_tkid.TabIndex = 6;
            // 
            // lbl_tkid
            // 
            this.lbl_tkid.AutoSize = true;
            this.lbl_tkid.Location = new System.Drawing.Point(25, 16);
            this.lbl_tkid.Name = "lbl_tkid";
            this.lbl_tkid.Size = new System.Drawing.Size(24, 13);
            this.lbl_tkid.TabIndex = 5;
            this.lbl_tkid.Text = "tkid";
            // 
            // tb_sensor
            // 
            this.tb_sensor.Location = new System.Drawing.Point(282, 14);
            this.tb_sensor.Name = "tb_sensor";
            this.tb_sensor.Size = new System.Drawing.Size(100, 20);
            this.tb_sensor.TabIndex = 4;
            this.tb_sensor.Visible = false;
            // 
            // lbl_sensortype
            // 
            this.lbl_sensortype.AutoSize = true;
            this.lbl_sensortype.Location = new System.Drawing.Point(236, 16);
            this.lbl_sensortype.Name = "lbl_sensortype";
            this.lbl_sensortype.Size = new System.Drawing.Size(38, 13);
            this.lbl_sensortype.TabIndex = 0;
            this.lbl_sensortype.Text = "sensor";
            this.lbl_sensortype.Visible = false;
            // 
            // gb_colltype
            // 
            this.gb_colltype.Controls.Add(this.panel_CollColor);
            this.gb_colltype.Controls.Add(this.lbl_colltype);
            this.gb_colltype.Location = new System.Drawing.Point(27, 311);
            this.gb_colltype.Name = "gb_colltype";
            this.gb_colltype.Size = new System.Drawing.Size(443, 40);
            this.gb_colltype.TabIndex = 7;
            this.gb_colltype.TabStop = false;
            this.gb_colltype.Text = "kolltyp";
            // 
            // panel_CollColor
            // 
            this.panel_CollColor.BackColor = System.Drawing.Color.FromArgb(11, 23, 11);
            this.panel_CollColor.Location = new System.Drawing.Point(139, 14);
            this.panel_CollColor.Name = "panel_CollColor";
            this.panel_CollColor.Size = new System.Drawing.Size(200, 20);
            this.panel_CollColor.TabIndex = 8;
            // 
            // lbl_colltype
            // 
            this.lbl_colltype.AutoSize = true;
            this.lbl_colltype.Location = new System.Drawing.Point(44, 16);
            this.lbl_colltype.Name = "lbl_colltype";
            this.lbl_colltype.Size = new System.Drawing.Size(43, 13);
            this.lbl_colltype.TabIndex = 0;
            this.lbl_colltype.Text = "kolltype";
            // 
            // gb_time
            // 
            this.gb_time.Controls.Add(this.tb_time);
            this.gb_time.Controls.Add(this.tb_date);
            this.gb_time.Controls.Add(this.lbl_time);
            this.gb_time.Controls.Add(this.lbl_date);
            this.gb_time.Location = new System.Drawing.Point(24, 12);
            this.gb_time.Name = "gb_time";
            this.gb_time.Size = new System.Drawing.Size(446, 40);
            this.gb_time.TabIndex = 6;
            this.gb_time.TabStop = false;
            this.gb_time.Text = "zeit";
            // 
            // tb_time
            // 
            this.tb_time.Location = new System.Drawing.Point(242, 13);
            this.tb_time.Name = "tb_time";
            this.tb_time.Size = new System.Drawing.Size(100, 20);
            this.tb_time.TabIndex = 4;
            // 
            // tb_date
            // 
            this.tb_date.Location = new System.Drawing.Point(60, 13);
            this.tb_date.Name = "tb_date";
            this.tb_date.Size = new System.Drawing.Size(100, 20);
            this.tb_date.TabIndex = 3;
            // 
            // lbl_time
            // 
            this.lbl_time.AutoSize = true;
            this.lbl_time.Location = new System.Drawing.Point(196, 16);
            this.lbl_time.Name = "lbl_time";
            this.lbl_time.Size = new System.Drawing.Size(38, 13);
            this.lbl_time.TabIndex = 1;
            this.lbl_time.Text = "uhrzeit";
            // 
            // lbl_date
            // 
            this.lbl_date.AutoSize = true;
            this.lbl_date.Location = new System.Drawing.Point(16, 16);
            this.lbl_date.Name = "lbl_date";
            this.lbl_date.Size = new System.Drawing.Size(36, 13);
            this.lbl_date.TabIndex = 0;
            this.lbl_date.Text = "datum";
            // 
            // CollAusgabe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 455);
            this.Controls.Add(this.gb_time);
            this.Controls.Add(this.gb_colltype);
            this.Controls.Add(this.gb_tkid);
            this.Controls.Add(this.gb_status);
            this.Controls.Add(this.gb_defl);
            this.Controls.Add(this.gb_vel);
            this.Controls.Add(this.gb_pos);
            this.Controls.Add(this.btn_close);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CollAusgabe";
            this.Text = "CollAusgabe";
            this.gb_pos.ResumeLayout(false);
            this.gb_pos.PerformLayout();
            this.gb_vel.ResumeLayout(false);
            this.gb_vel.PerformLayout();
            this.gb_defl.ResumeLayout(false);
            this.gb_defl.PerformLayout();
            this.gb_status.ResumeLayout(false);
            this.gb_status.PerformLayout();
            this.gb_tkid.ResumeLayout(false);
            this.gb_tkid.PerformLayout();
            this.gb_colltype.ResumeLayout(false);
            this.gb_colltype.PerformLayout();
            this.gb_time.ResumeLayout(false);
            this.gb_time.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Created in InitializeComponent; the constructor overwrites the designer's placeholder
        /// texts with translated labels and record values.
        /// </summary>
        private Button btn_close;
        private TextBox tb_status;
        private GroupBox gb_pos;
        private TextBox tb_pos_z;
        private TextBox tb_pos_y;
        private TextBox tb_pos_x;
        private Label lbl_pos_z;
        private Label lbl_pos_y;
        private Label lbl_pos_x;
        private GroupBox gb_vel;
        private TextBox tb_vel_z;
        private TextBox tb_vel_y;
        private TextBox tb_vel_x;
        private Label lbl_vel_z;
        private Label lbl_vel_y;
        private Label lbl_vel_x;
        private GroupBox gb_defl;
        private TextBox tb_defl_z;
        private TextBox tb_defl_y;
        private TextBox tb_defl_x;
        private Label lbl_defl_z;
        private Label lbl_defl_y;
        private Label lbl_defl_x;
        private GroupBox gb_status;
        private GroupBox gb_tkid;
        private TextBox tb_tkid;
        private Label lbl_tkid;
        private TextBox tb_sensor;
        private Label lbl_sensortype;
        private GroupBox gb_colltype;
        private Label lbl_colltype;
        private GroupBox gb_time;
        private TextBox tb_time;
        private TextBox tb_date;
        private Label lbl_time;
        private Label lbl_date;
        private Panel panel_CollColor;
    }
}
