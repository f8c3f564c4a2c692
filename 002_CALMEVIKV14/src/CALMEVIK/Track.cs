/*
 * Draws location track data as line charts on four tabs: altitude, speed, satellite counts and DOP
 * values. The constructor builds every tab, chart, series and checkbox in code. On Load, each
 * chart's first series is filled with zero placeholder points, and the tab control is sized to the
 * form on Load and again on each Resize. setValue hands the incoming dictionaries to a
 * LocationUpdate object and runs its BindSeriesData on the UI thread. Checkboxes toggle single
 * series, and a one-minute timer calls ReleaseMemory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace CALMEVIK
{
    public partial class Track : Form
    {

        private List<string> trackNames = new List<string>();
        private List<int> trackIds = new List<int>();



        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Chart altitudeChart;
        private TabControl mainTabs;
        private TabPage tabPageAltitude;
        private TabPage tabPageSpeed;
        private Chart speedChart;
        private TabPage tabPageSatellites;
        private Chart satelliteChart;
        private TabPage tabPageDop;
        private Chart dopChart;
        private CheckBox visibleSatellitesCheckBox;
        private CheckBox usedSatellitesCheckBox;
        private Label infoLabel1;
        private Label infoLabel2;
        private Label infoLabel3;
        private Label infoLabel4;
        private Panel panelRow1;
        private Panel panelRow2;
        private Panel panelRow3;
        private Panel panelRow4;
        private Label infoLabel5;
        private Label infoLabel6;
        private CheckBox pdopCheckBox;
        private CheckBox vdopCheckBox;
        private CheckBox hdopCheckBox;
        private Label infoLabel7;
        private Label infoLabel8;
        private Label infoLabel9;
        private Label infoLabel10;
        private Panel panelRow5;
        private Panel panelRow6;
        private Label infoLabel11;
        private Label infoLabel12;
        private Panel panelRow7;
        private Panel panelRow8;
        private Label infoLabel13;
        private Label infoLabel14;
        private Label infoLabel15;
        private Panel panelRow9;
        private Label infoLabel16;
        private Panel panelRow10;
        private Label infoLabel17;
        private Panel panelRow11;
        private Label infoLabel18;
        private Panel panelRow12;
        private Label infoLabel19;
        private Label infoLabel20;
        /// <summary>
        /// Windows Forms timer owned by components, so Dispose releases it; its Tick runs on the UI
        /// thread.
        /// </summary>
        private Timer clearMemoryTimer;


        //초기화구문 시작
        public Track()
        {
            InitializeComponent();
        }
        //초기화구문 끝


        //리소스 정리
        protected override void Dispose(bool disposing)
        {
            // components holds only the timer; the child controls are disposed by base.Dispose
            // through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //TAB1에 들어갈 라인형태의 검색결과티 그래프를 담을 초기화
        private void BindChartData(object sender, EventArgs e) {
            // Runs first so the tabs already fill the form before any chart draws.
            LayoutTabControl();

            // Seven keys ("" then "1" to "6"), all with value 0, give each chart a flat axis
            // before real data arrives; Add would throw on a repeated key.
            Dictionary<string, double> placeholderPoints = new Dictionary<string, double>();

            placeholderPoints.Add("", 0);
            placeholderPoints.Add("1", 0);
            placeholderPoints.Add("2", 0);
            placeholderPoints.Add("3", 0);
            placeholderPoints.Add("4", 0);
            placeholderPoints.Add("5", 0);
            placeholderPoints.Add("6", 0);

            // Series[0] is the first series NewChart added to each chart, so the extra satellite
            // and DOP series stay empty here.
            altitudeChart.Series[0].Points.DataBindXY(placeholderPoints.Keys, placeholderPoints.Values);
            speedChart.Series[0].Points.DataBindXY(placeholderPoints.Keys, placeholderPoints.Values);
            satelliteChart.Series[0].Points.DataBindXY(placeholderPoints.Keys, placeholderPoints.Values);
            dopChart.Series[0].Points.DataBindXY(placeholderPoints.Keys, placeholderPoints.Values);
        }


        //데이터를 그래프에 뿌리기
        public void setValue(
             Dictionary<int,string> location_RMCUTC
            , Dictionary<int,double> location_Altitude
            , Dictionary<int,double> location_Speed
            , Dictionary<int,double> location_PDOP
            , Dictionary<int,double> location_HDOP
            , Dictionary<int,double> location_VDOP
            , Dictionary<int,double> location_ViewSattleliteNumb
            , Dictionary<int,double> location_UsedSattleliteNumb
            )
        {
            // The dictionaries are copied by reference into the LocationUpdate instance, and its
            // BindSeriesData becomes the delegate to marshal.
            MethodInvoker methodInvokerDelegate = new LocationUpdate
            {
                TrackForm = this, location_RMCUTC = location_RMCUTC, location_Altitude = location_Altitude, location_Speed = location_Speed,
                location_PDOP = location_PDOP, location_HDOP = location_HDOP, location_VDOP = location_VDOP,
                location_ViewSattleliteNumb = location_ViewSattleliteNumb, location_UsedSattleliteNumb = location_UsedSattleliteNumb
            }.BindSeriesData;

            try
            {
                // Invoke blocks until BindSeriesData finishes on the UI thread, so setValue can be
                // called from a worker thread; it throws if the form's handle doesn't exist yet.
                this.Invoke(methodInvokerDelegate);
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown inside BindSeriesData, ends in a message box
                // instead of reaching the caller.
                MessageBox.Show(ex.ToString());
            }
        }


        private void OnVisibleSatellitesCheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged already fires on the UI thread, so this Invoke runs the toggle
            // directly and synchronously.
            this.Invoke(new MethodInvoker(ToggleVisibleSatellitesSeries));
        }

        private void OnUsedSatellitesCheckedChanged(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(ToggleUsedSatellitesSeries));
        }

        private void OnPdopCheckedChanged(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(TogglePdopSeries));
        }


        private void OnHdopCheckedChanged(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(ToggleHdopSeries));
        }

        private void OnVdopCheckedChanged(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(ToggleVdopSeries));
        }

        private void OnClearMemoryTimerTick(object sender, EventArgs e)
        {
            // Fires every 60000 ms, that is once a minute, from the moment the form is built,
            // since Enabled is set in InitializeComponent.
            ReleaseMemory();
        }




        private void OnFormClosing(object sender, FormClosingEventArgs e) //창닫기
        {
            // Cancelling keeps the form instance and its charts alive so it can be shown again;
            // only when Main.isExit is true does the close go ahead.
            if (Main.isExit != true)  //창을 닫으면 프로그램 전체를 닫는게 아닌 최소화 하기 위함
            {
                this.Hide();
                e.Cancel = true;
            }
        }


        //화면크기가 바꿀때 마다 발생하는 이벤트 효과
        private void OnFormResize(object sender, EventArgs e)
        {
            LayoutTabControl();
        }

        private void LayoutTabControl()
        {
            // Width and Height are the form's outer size, borders included; a 600 by 380 form
            // gives tabs of 598 by 367.
            mainTabs.Width = this.Width - 2;

            mainTabs.Height = this.Height - 13;

            mainTabs.Location = new System.Drawing.Point(0, 0);
        } 


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTabs = new TabControl();
            this.tabPageAltitude = new TabPage();
            this.tabPageSpeed = new TabPage();
            this.tabPageSatellites = new TabPage();
            this.tabPageDop = new TabPage();
            this.altitudeChart = NewChart(this.tabPageAltitude, "高度", GetString(6750), System.Drawing.Color.Red);
            this.speedChart = NewChart(this.tabPageSpeed, "速度", GetString(8618), System.Drawing.Color.Red);
            this.satelliteChart = NewChart(this.tabPageSatellites, "卫星数", GetString(8638), System.Drawing.Color.Red);
            AddSeries(this.satelliteChart, GetString(9186), System.Drawing.Color.Blue);
            this.dopChart = NewChart(this.tabPageDop, "DOP", GetString(280), System.Drawing.Color.Red);
            AddSeries(this.dopChart, GetString(292), System.Drawing.Color.Blue);
            AddSeries(this.dopChart, GetString(304), System.Drawing.Color.Green);
            this.visibleSatellitesCheckBox = NewOptionBox(this.tabPageSatellites, GetString(8638), 0, new EventHandler(this.OnVisibleSatellitesCheckedChanged));
            this.usedSatellitesCheckBox = NewOptionBox(this.tabPageSatellites, GetString(9186), 1, new EventHandler(this.OnUsedSatellitesCheckedChanged));
            this.pdopCheckBox = NewOptionBox(this.tabPageDop, GetString(280), 0, new EventHandler(this.OnPdopCheckedChanged));
            this.vdopCheckBox = NewOptionBox(this.tabPageDop, GetString(304), 2, new EventHandler(this.OnVdopCheckedChanged));
            this.hdopCheckBox = NewOptionBox(this.tabPageDop, GetString(292), 1, new EventHandler(this.OnHdopCheckedChanged));
            this.clearMemoryTimer = new Timer(this.components);
            // 
            // mainTabs
            // 
            this.mainTabs.Controls.AddRange(new Control[] { this.tabPageAltitude, this.tabPageSpeed, this.tabPageSatellites, this.tabPageDop });
            this.mainTabs.Location = new System.Drawing.Point(0, 0);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(584, 341);
            // 
            // clearMemoryTimer
            // 
            this.clearMemoryTimer.Enabled = true;
            this.clearMemoryTimer.Interval = 60000;
            this.clearMemoryTimer.Tick += new EventHandler(this.OnClearMemoryTimerTick);
            // 
            // Track
            // 
            this.ClientSize = new System.Drawing.Size(584, 341);
            this.Controls.Add(this.mainTabs);
            this.Name = "Track";
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Track";
            this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
            this.Load += new EventHandler(this.BindChartData);
            this.Resize += new EventHandler(this.OnFormResize);
        }

        /// <summary>
        /// Adds the chart to the page with Dock Fill and names the page tab; the first series added
        /// here is the one BindChartData binds.
        /// </summary>
        private static Chart NewChart(TabPage page, string title, string seriesName, System.Drawing.Color color)
        {
            Chart chart = new Chart();
            chart.ChartAreas.Add(new ChartArea());
            AddSeries(chart, seriesName, color);
            chart.Dock = DockStyle.Fill;
            page.Text = title;
            page.Controls.Add(chart);
            return chart;
        }

        private static void AddSeries(Chart chart, string name, System.Drawing.Color color)
        {
            chart.Series.Add(new Series { Name = name, ChartType = SeriesChartType.Line, Color = color });
        }

        private static CheckBox NewOptionBox(TabPage page, string text, int index, EventHandler handler)
        {
            // Boxes start checked and sit in one row at y 4, with x = 60 + index * 110, so indexes
            // 0, 1 and 2 land at 60, 170 and 280; on the DOP tab, hdop takes index 1 and vdop
            // index 2 although vdop is created first.
            CheckBox box = new CheckBox { Text = text, Checked = true, AutoSize = true, Location = new System.Drawing.Point(60 + index * 110, 4) };
            box.CheckedChanged += handler;
            page.Controls.Add(box);
            // The box is added after the Fill-docked chart, so it lies lower in z-order; bringing
            // it to front keeps it drawn over the chart.
            box.BringToFront();
            return box;
        }

    }
}
