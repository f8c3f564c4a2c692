/*
 * Defines a tool window that shows parsed NMEA positioning results on three tabs: a fixed table of
 * location fields, a raw log text box and a per-satellite list. Callers on any thread push data
 * through setValue, which marshals the update onto the UI thread with Invoke and rewrites the
 * controls from a Location_Info snapshot. Load publishes the log box in the static richRunlog,
 * which the single-argument setValue depends on, so Load must run before that overload is called.
 * Closing only hides the window unless Main.isExit is set, so one instance stays alive and can
 * keep receiving updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CALMEVIK
{
    /// <summary>
    /// Designer-built form whose layout code and runtime update logic are kept in one class.
    /// </summary>
    public class NMEA_Analysis : Form
    {
        /// <summary>
        /// Owns the components created with it, such as clearMemoryTimer, so Dispose can release
        /// them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl_NMEA_Analysis;
        private System.Windows.Forms.TabPage tabPage_Location;
        private System.Windows.Forms.TabPage tabPage_Log;
        private System.Windows.Forms.RichTextBox richTextBox_NMEA_Analysis;
        private System.Windows.Forms.TabPage tabPage_Satellite;
        private System.Windows.Forms.ListView listView_Satellite;
        private System.Windows.Forms.ColumnHeader columnHeader_SatelliteId;
        private System.Windows.Forms.ColumnHeader columnHeader_System;
        private System.Windows.Forms.ColumnHeader columnHeader_Band;
        private System.Windows.Forms.ColumnHeader columnHeader_CNO;
        private System.Windows.Forms.ColumnHeader columnHeader_Elevation;
        private System.Windows.Forms.ColumnHeader columnHeader_Azimuth;
        private System.Windows.Forms.ListView listView_Location;
        private System.Windows.Forms.ColumnHeader columnHeader_Index;
        private System.Windows.Forms.ColumnHeader columnHeader_Name;
        private System.Windows.Forms.ColumnHeader columnHeader_Value;
        /// <summary>
        /// Enabled at startup and ticks every 50 000 ms, which is 50 seconds, for the life of the
        /// form.
        /// </summary>
        private System.Windows.Forms.Timer clearMemoryTimer;
        /// <summary>
        /// Static, so every instance shares one log box, and the last form to finish Load is the
        /// one that the single-argument setValue writes to; it stays null until a Load has run.
        /// </summary>
        public static System.Windows.Forms.RichTextBox richRunlog;

        public NMEA_Analysis()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the owned components only on an explicit dispose, not when called from a
        /// finalizer, then lets the base form release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every caption, control name and resource key below is fetched through this by integer
        /// index rather than written inline.
        /// </summary>
        private static string GetString(int index)
        {
            return ResourceHost.ResourceLookup.GetString(index);
        }

        /// <summary>
        /// Builds 22 location rows with an empty third column; setValue later fills that column by
        /// row position, so the order of listViewItem1 through listViewItem22 must match the index
        /// order used there.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(10),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(38),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(58),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(78),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(100),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(120),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem7 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(0),
            GetString(134),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem8 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(146),
            GetString(38),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem9 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(146),
            GetString(78),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(146),
            GetString(100),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(146),
            GetString(156),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(146),
            GetString(176),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem13 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(146),
            GetString(208),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem14 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(228),
            GetString(238),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem15 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(228),
            GetString(256),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem16 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(228),
            GetString(280),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem17 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(228),
            GetString(292),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem18 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(228),
            GetString(304),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem19 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(316),
            GetString(326),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem20 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(352),
            GetString(120),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem21 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(352),
            GetString(120),
            ""}, -1);
            System.Windows.Forms.ListViewItem listViewItem22 = new System.Windows.Forms.ListViewItem(new string[] {
            GetString(352),
            GetString(362),
            ""}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NMEA_Analysis));
            this.tabControl_NMEA_Analysis = new System.Windows.Forms.TabControl();
            this.tabPage_Location = new System.Windows.Forms.TabPage();
            this.listView_Location = new System.Windows.Forms.ListView();
            this.columnHeader_Index = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Name = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Value = new System.Windows.Forms.ColumnHeader();
            this.tabPage_Log = new System.Windows.Forms.TabPage();
            this.richTextBox_NMEA_Analysis = new System.Windows.Forms.RichTextBox();
            this.tabPage_Satellite = new System.Windows.Forms.TabPage();
            this.listView_Satellite = new System.Windows.Forms.ListView();
            this.columnHeader_SatelliteId = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_System = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Band = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_CNO = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Elevation = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_Azimuth = new System.Windows.Forms.ColumnHeader();
            this.clearMemoryTimer = new System.Windows.Forms.Timer(this.components);
            this.tabControl_NMEA_Analysis.SuspendLayout();
            this.tabPage_Location.SuspendLayout();
            this.tabPage_Log.SuspendLayout();
            this.tabPage_Satellite.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl_NMEA_Analysis
            // 
            this.tabControl_NMEA_Analysis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl_NMEA_Analysis.Controls.Add(this.tabPage_Location);
            this.tabControl_NMEA_Analysis.Controls.Add(this.tabPage_Log);
            this.tabControl_NMEA_Analysis.Controls.Add(this.tabPage_Satellite);
            this.tabControl_NMEA_Analysis.Location = new System.Drawing.Point(0, 0);
            this.tabControl_NMEA_Analysis.Margin = new System.Windows.Forms.Padding(12, 12, 24, 12);
            this.tabControl_NMEA_Analysis.Name = GetString(378);
            this.tabControl_NMEA_Analysis.Padding = new System.Drawing.Point(10, 3);
            this.tabControl_NMEA_Analysis.SelectedIndex = 0;
            this.tabControl_NMEA_Analysis.Size = new System.Drawing.Size(590, 326);
            this.tabControl_NMEA_Analysis.TabIndex = 0;
            this.tabControl_NMEA_Analysis.Resize += new System.EventHandler(this.tabControl_NMEA_Analysis_Resize);
            // 
            // tabPage_Location
            // 
            this.tabPage_Location.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage_Location.Controls.Add(this.listView_Location);
            this.tabPage_Location.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Location.Name = GetString(410);
            this.tabPage_Location.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Location.Size = new System.Drawing.Size(582, 300);
            this.tabPage_Location.TabIndex = 0;
            this.tabPage_Location.Text = GetString(448);
            // 
            // listView_Location
            // 
            this.listView_Location.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_Location.BackColor = System.Drawing.SystemColors.MenuBar;
            this.listView_Location.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_Index,
            this.columnHeader_Name,
            this.columnHeader_Value});
            this.listView_Location.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6,
            listViewItem7,
            listViewItem8,
            listViewItem9,
            listViewItem10,
            listViewItem11,
            listViewItem12,
            listViewItem13,
            listViewItem14,
            listViewItem15,
            listViewItem16,
            listViewItem17,
            listViewItem18,
            listViewItem19,
            listViewItem20,
            listViewItem21,
            listViewItem22});
            this.listView_Location.Location = new System.Drawing.Point(0, 0);
            this.listView_Location.Name = GetString(460);
            this.listView_Location.Size = new System.Drawing.Size(582, 297);
            this.listView_Location.TabIndex = 34;
            this.listView_Location.UseCompatibleStateImageBehavior = false;
            this.listView_Location.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_Index
            // 
            this.columnHeader_Index.Text = GetString(488);
            this.columnHeader_Index.Width = 47;
            // 
            // columnHeader_Name
            // 
            this.columnHeader_Name.Text = GetString(504);
            this.columnHeader_Name.Width = 90;
            // 
            // columnHeader_Value
            // 
            this.columnHeader_Value.Text = GetString(514);
            this.columnHeader_Value.Width = 398;
            // 
            // tabPage_Log
            // 
            this.tabPage_Log.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabPage_Log.Controls.Add(this.richTextBox_NMEA_Analysis);
            this.tabPage_Log.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Log.Name = GetString(528);
            this.tabPage_Log.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Log.Size = new System.Drawing.Size(582, 300);
            this.tabPage_Log.TabIndex = 1;
            this.tabPage_Log.Text = GetString(552);
            // 
            // richTextBox_NMEA_Analysis
            // 
            this.richTextBox_NMEA_Analysis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox_NMEA_Analysis.BackColor = System.Drawing.SystemColors.MenuBar;
            this.richTextBox_NMEA_Analysis.Location = new System.Drawing.Point(0, 0);
            this.richTextBox_NMEA_Analysis.Margin = new System.Windows.Forms.Padding(8);
            this.richTextBox_NMEA_Analysis.Name = GetString(564);
            this.richTextBox_NMEA_Analysis.Size = new System.Drawing.Size(582, 300);
            this.richTextBox_NMEA_Analysis.TabIndex = 0;
            this.richTextBox_NMEA_Analysis.Text = "";
            // 
            // tabPage_Satellite
            // 
            this.tabPage_Satellite.Controls.Add(this.listView_Satellite);
            this.tabPage_Satellite.Location = new System.Drawing.Point(4, 22);
            this.tabPage_Satellite.Name = GetString(598);
            this.tabPage_Satellite.Size = new System.Drawing.Size(582, 300);
            this.tabPage_Satellite.TabIndex = 2;
            this.tabPage_Satellite.Text = GetString(634);
            // 
            // listView_Satellite
            // 
            this.listView_Satellite.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_Satellite.BackColor = System.Drawing.SystemColors.Menu;
            this.listView_Satellite.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_SatelliteId,
            this.columnHeader_System,
            this.columnHeader_Band,
            this.columnHeader_CNO,
            this.columnHeader_Elevation,
            this.columnHeader_Azimuth});
            this.listView_Satellite.Location = new System.Drawing.Point(0, 0);
            this.listView_Satellite.Name = GetString(664);
            this.listView_Satellite.Size = new System.Drawing.Size(579, 294);
            this.listView_Satellite.TabIndex = 0;
            this.listView_Satellite.UseCompatibleStateImageBehavior = false;
            this.listView_Satellite.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_SatelliteId
            // 
            this.columnHeader_SatelliteId.Text = GetString(702);
            this.columnHeader_SatelliteId.Width = 89;
            // 
            // columnHeader_System
            // 
            this.columnHeader_System.Text = GetString(728);
            this.columnHeader_System.Width = 92;
            // 
            // columnHeader_Band
            // 
            this.columnHeader_Band.Text = GetString(750);
            // 
            // columnHeader_CNO
            // 
            this.columnHeader_CNO.Text = GetString(762);
            // 
            // columnHeader_Elevation
            // 
            this.columnHeader_Elevation.Text = GetString(772);
            this.columnHeader_Elevation.Width = 85;
            // 
            // columnHeader_Azimuth
            // 
            this.columnHeader_Azimuth.Text = GetString(794);
            this.columnHeader_Azimuth.Width = 61;
            // 
            // clearMemoryTimer
            // 
            this.clearMemoryTimer.Enabled = true;
            this.clearMemoryTimer.Interval = 50000;
            this.clearMemoryTimer.Tick += new System.EventHandler(this.clearMemoryTimer_Tick);
            // 
            // NMEA_Analysis
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 329);
            this.Controls.Add(this.tabControl_NMEA_Analysis);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(GetString(812))));
            this.Name = GetString(836);
            this.Padding = new System.Windows.Forms.Padding(0, 0, 20, 10);
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = GetString(866);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NMEA_Analysis_FormClosing);
            this.Load += new System.EventHandler(this.NMEA_Analysis_Load);
            this.tabControl_NMEA_Analysis.ResumeLayout(false);
            this.tabPage_Location.ResumeLayout(false);
            this.tabPage_Log.ResumeLayout(false);
            this.tabPage_Satellite.ResumeLayout(false);
            this.ResumeLayout(false);
        }


        /// <summary>
        /// Sizes the tab control once before the first paint, then publishes the log box for the
        /// static setValue overload.
        /// </summary>
        private void NMEA_Analysis_Load(object sender, EventArgs e)
        {
            LayoutTabControl();

            NMEA_Analysis.richRunlog = this.richTextBox_NMEA_Analysis;
        }
      

        /// <summary>
        /// Fires on the tab control's own resize, which anchoring raises when the form resizes; the
        /// new bounds depend only on the form size, so a repeated call sets the same values again.
        /// </summary>
        private void tabControl_NMEA_Analysis_Resize(object sender, EventArgs e)
        {
            LayoutTabControl();
        }
        /// <summary>
        /// Fits the tab control to the form minus fixed margins for the frame and caption; a form
        /// 610 by 368 pixels gives a 592 by 329 tab control at the top-left corner.
        /// </summary>
        private void LayoutTabControl()
        {
            this.tabControl_NMEA_Analysis.Width = this.Width - 18;

            this.tabControl_NMEA_Analysis.Height = this.Height - 39;

            this.tabControl_NMEA_Analysis.Location = new System.Drawing.Point(0, 0);
        }

        #region 升级版本：

        /// <summary>
        /// 给窗口传值：
        /// </summary>
        /// <param name="analysisinfo"></param>
        /// <param name="locationInfo"></param>
        public void setValue(string analysisinfo, Location_Info locationInfo)
        {
            //在调用控件的Invoke和BeginInvoke方法时，需要一个方法给他们使用，使用委托来调用继承于"Delegate"，实际上就代表了方法
            
            var update = new
            {
                analysisinfo = analysisinfo,
                locationInfo = locationInfo,
                form = this
            };
            //通过lambda表达式来创建匿名方法
            System.Windows.Forms.MethodInvoker method = delegate
            {
                // The satellite list is rebuilt from scratch on every update, so satellites
                // missing from the new snapshot disappear.
                update.form.listView_Satellite.Items.Clear();

                #region logdata upgrade
                update.form.richTextBox_NMEA_Analysis.Text = update.analysisinfo;
                // Placing the caret at the end and scrolling to it keeps the newest log text in
                // view.
                update.form.richTextBox_NMEA_Analysis.Select(update.form.richTextBox_NMEA_Analysis.TextLength, 0);
                update.form.richTextBox_NMEA_Analysis.ScrollToCaret();
                #endregion

                #region todosomething upgrade
                #region 清空
                // Blanks the value column of rows 0 to 20 before it is written again below.
                update.form.listView_Location.Items[0].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[1].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[2].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[3].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[4].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[5].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[6].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[7].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[8].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[9].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[10].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[11].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[12].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[13].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[14].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[15].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[16].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[17].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[18].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[19].SubItems[2].Text = string.Empty;
                update.form.listView_Location.Items[20].SubItems[2].Text = string.Empty;
                #endregion
                // Each row index is bound to one Location_Info field in the order the designer
                // created the rows.
                update.form.listView_Location.Items[0].SubItems[2].Text = update.locationInfo.RMC_Location_Status;
                update.form.listView_Location.Items[1].SubItems[2].Text = update.locationInfo.RMC_Location_UTC;
                update.form.listView_Location.Items[2].SubItems[2].Text = update.locationInfo.RMC_UTC_Date;
                // Shows the numeric field, a degree sign and then the second field, with no
                // separator between them.
                update.form.listView_Location.Items[3].SubItems[2].Text = update.locationInfo.RMC_Location_Longitude_Numb + "°" + update.locationInfo.RMC_Location_Longitude;
                update.form.listView_Location.Items[4].SubItems[2].Text = update.locationInfo.RMC_Location_Latitude_Numb + "°" + update.locationInfo.RMC_Location_Latitude;
                // The literal suffix is the Chinese word for knots; the altitude row uses metres
                // and the VTG kilometre row uses kilometres per hour.
                update.form.listView_Location.Items[5].SubItems[2].Text = update.locationInfo.RMC_Location_Speed.ToString() + "节";
                update.form.listView_Location.Items[6].SubItems[2].Text = update.locationInfo.RMC_Location_Mode_Indication;
                update.form.listView_Location.Items[7].SubItems[2].Text = update.locationInfo.GGA_Location_UTC;
                update.form.listView_Location.Items[8].SubItems[2].Text = update.locationInfo.GGA_Location_Longitude_Numb + "°" + update.locationInfo.GGA_Location_Longitude;
                update.form.listView_Location.Items[9].SubItems[2].Text = update.locationInfo.GGA_Location_Latitude_Numb + "°" + update.locationInfo.GGA_Location_Latitude;
                update.form.listView_Location.Items[10].SubItems[2].Text = update.locationInfo.GGA_Location_Mode_Indication;
                update.form.listView_Location.Items[11].SubItems[2].Text = update.locationInfo.Location_UsedSattleliteNumb.ToString();
                update.form.listView_Location.Items[12].SubItems[2].Text = update.locationInfo.GGA_Location_Altitude.ToString() + "米";
                update.form.listView_Location.Items[13].SubItems[2].Text = update.locationInfo.GSA_Location_Mode;
                // A value of -1 means the field was not filled, so it is shown as blank rather
                // than as -1.
                if (update.locationInfo.GSA_Location_Form != -1)
                {
                    update.form.listView_Location.Items[14].SubItems[2].Text = update.locationInfo.GSA_Location_Form.ToString();
                }
                else
                {
                    update.form.listView_Location.Items[14].SubItems[2].Text = string.Empty;
                }
                update.form.listView_Location.Items[15].SubItems[2].Text = update.locationInfo.GSA_Location_PDOP.ToString();
                update.form.listView_Location.Items[16].SubItems[2].Text = update.locationInfo.GSA_Location_HDOP.ToString();
                update.form.listView_Location.Items[17].SubItems[2].Text = update.locationInfo.GSA_Location_VDOP.ToString();
                update.form.listView_Location.Items[18].SubItems[2].Text = update.locationInfo.Location_ViewSattleliteNumb.ToString();
                // The VTG speeds use -1 as the same empty marker, checked by exact equality with
                // -1d.
                if (update.locationInfo.VTG_Ground_Rate_Nautical != -1d)
                {
                    update.form.listView_Location.Items[19].SubItems[2].Text = update.locationInfo.VTG_Ground_Rate_Nautical.ToString() + "节";
                }
                else
                {
                    update.form.listView_Location.Items[19].SubItems[2].Text = string.Empty;
                }
                if (update.locationInfo.VTG_Ground_Rate_Kilometer != -1d)
                {
                    update.form.listView_Location.Items[20].SubItems[2].Text = update.locationInfo.VTG_Ground_Rate_Kilometer.ToString() + "公里/小时";
                }
                else
                {
                    update.form.listView_Location.Items[20].SubItems[2].Text = string.Empty;
                }
                update.form.listView_Location.Items[21].SubItems[2].Text = update.locationInfo.VTG_True_North_Groud_Heading;

                // Each satellite entry's key becomes the ID column, followed by system and band;
                // the CNO, elevation and azimuth cells are then added in column order.
                foreach (var satellite in update.locationInfo.satelliteSCID)
                {
                    ListViewItem item = update.form.listView_Satellite.Items.Add(satellite.Key);
                    item.SubItems.Add(satellite.Value.satelliteSCID_Galaxy);
                    item.SubItems.Add(satellite.Value.satelliteSCID_Band);

                    #region startllestate
                    string band = satellite.Value.satelliteSCID_Band;
                    // A null band or one missing from the table still adds an empty cell, so the
                    // elevation and azimuth values stay under their own columns.
                    if (band != null)
                    {
                        #region 解决有白框问题
                        // Builds the name-to-index table on first use and keeps it in a static
                        // cache, so later updates only look it up; this runs on the UI thread
                        // inside the invoked delegate.
                        if (StringSwitchCache.systemIndexes == null)
                        {
                            Dictionary<string, int> systemIndexes = new Dictionary<string, int>(8);

                            systemIndexes.Add("GPS", 0);
                            systemIndexes.Add("UTC", 1);
                            systemIndexes.Add("BDS", 2);
                            systemIndexes.Add("GLO", 3);
                            systemIndexes.Add("STARNET", 4);
                            systemIndexes.Add("GAL", 5);
                            systemIndexes.Add("QZSS", 6);
                            systemIndexes.Add("GNSS", 7);
                            StringSwitchCache.systemIndexes = systemIndexes;
                        }
                        #endregion

                        int systemIndex;
                        if (StringSwitchCache.systemIndexes.TryGetValue(band, out systemIndex))
                        {
                            // Cases 2, 4 and 6 show the L5 reading, 7 shows both as CNO(CNOL5),
                            // and the rest show CNO; every index in the table has a case, so the
                            // default branch is not reached.
                            switch (systemIndex)
                            {
                                case 0: item.SubItems.Add(satellite.Value.satelliteSCID_CNO.ToString()); break;
                                case 1: item.SubItems.Add(satellite.Value.satelliteSCID_CNO.ToString()); break;
                                case 2: item.SubItems.Add(satellite.Value.satelliteSCID_CNOL5.ToString()); break;
                                case 3: item.SubItems.Add(satellite.Value.satelliteSCID_CNO.ToString()); break;
                                case 4: item.SubItems.Add(satellite.Value.satelliteSCID_CNOL5.ToString()); break;
                                case 5: item.SubItems.Add(satellite.Value.satelliteSCID_CNO.ToString()); break;
                                case 6: item.SubItems.Add(satellite.Value.satelliteSCID_CNOL5.ToString()); break;
                                case 7: item.SubItems.Add(satellite.Value.satelliteSCID_CNO.ToString() + "(" + satellite.Value.satelliteSCID_CNOL5.ToString() + ")"); break;
                                default: break;
                            }
                        }
                        else { item.SubItems.Add(string.Empty); }
                    }
                    else { item.SubItems.Add(string.Empty); }
                    // An angle of exactly 0 is treated as not reported and left blank.
                    if (satellite.Value.satelliteSCID_Elevation_Angle != 0)
                    {
                        item.SubItems.Add(satellite.Value.satelliteSCID_Elevation_Angle.ToString());
                    }
                    else
                    {
                        item.SubItems.Add(string.Empty);
                    }

                    if (satellite.Value.satelliteSCID_Azimuth_Angle != 0)
                    {
                        item.SubItems.Add(satellite.Value.satelliteSCID_Azimuth_Angle.ToString());
                    }
                    else
                    {
                        item.SubItems.Add(string.Empty);
                    }
                    #endregion
                }

                #endregion
            };
            
            // Invoke runs the delegate on the UI thread and blocks the caller until it finishes;
            // any exception from Invoke or from the update is discarded, so the caller never sees
            // a failure.
            try
            {
                this.Invoke(method);
            }
            catch { }
        }

        /// <summary>
        /// Replaces only the log text, through the static richRunlog rather than this instance's
        /// own box.
        /// </summary>
        public void setValue(string analysisinfo)
        {
            MethodInvoker method = delegate
            {
                #region logdata upgrade
                // Clearing first and then assigning the text leaves the box holding exactly the
                // new log.
                NMEA_Analysis.richRunlog.Text = string.Empty;
                NMEA_Analysis.richRunlog.Text = analysisinfo;
                
                #endregion
            };
            // Unlike the two-argument overload, exceptions here reach the caller, including a null
            // richRunlog if no form has loaded yet.
            this.Invoke(method);
        }
        #endregion

        /// <summary>
        /// Called every 50 seconds while the timer stays enabled, including while the form is
        /// hidden.
        /// </summary>
        private void clearMemoryTimer_Tick(object sender, EventArgs e)
        {
            GarbageCollection.ClearMemory();
        }

        /// <summary>
        /// Unless the application is exiting, closing is cancelled and the window is only hidden,
        /// so the same instance and its static log box stay valid for later updates.
        /// </summary>
        private void NMEA_Analysis_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Main.isExit) return;
            this.Hide();
            e.Cancel = true;
        }
    }
}
