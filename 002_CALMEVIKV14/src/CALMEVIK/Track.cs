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

        private Chart chartFirst;
        private TabControl mainTabs;
        private TabPage tabPageOne;
        private TabPage tabPageTwo;
        private Chart chartSecond;
        private TabPage tabPageThree;
        private Chart PrimaryChart;
        private TabPage tabPageFour;
        private Chart SecondaryChart;
        private CheckBox FirstOptionBox;
        private CheckBox SecondOptionBox;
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
        private CheckBox ThirdOptionBox;
        private CheckBox FourthOptionBox;
        private CheckBox FifthOptionBox;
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
        private Timer refreshTimer;


        //초기화구문 시작
        public Track()
        {
            InitializeComponent();
        }
        //초기화구문 끝


        //리소스 정리
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        //TAB1에 들어갈 라인형태의 검색결과티 그래프를 담을 초기화
        private void BindChartData(object sender, EventArgs e) {
            LayoutTabControl();

            Dictionary<string, double> value = new Dictionary<string, double>();

            value.Add("", 0);
            value.Add("1", 0);
            value.Add("2", 0);
            value.Add("3", 0);
            value.Add("4", 0);
            value.Add("5", 0);
            value.Add("6", 0);

            chartFirst.Series[0].Points.DataBindXY(value.Keys, value.Values);
            chartSecond.Series[0].Points.DataBindXY(value.Keys, value.Values);
            PrimaryChart.Series[0].Points.DataBindXY(value.Keys, value.Values);
            SecondaryChart.Series[0].Points.DataBindXY(value.Keys, value.Values);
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
            MethodInvoker methodInvokerDelegate = new LocationUpdate
            {
                TrackForm = this, location_RMCUTC = location_RMCUTC, location_Altitude = location_Altitude, location_Speed = location_Speed,
                location_PDOP = location_PDOP, location_HDOP = location_HDOP, location_VDOP = location_VDOP,
                location_ViewSattleliteNumb = location_ViewSattleliteNumb, location_UsedSattleliteNumb = location_UsedSattleliteNumb
            }.BindSeriesData;

            try
            {
                this.Invoke(methodInvokerDelegate);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }


        private void RefreshAltitudeChart(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(UpdatePrimaryChart));
        }

        private void RefreshSpeedChart(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(RedrawPrimaryChart));
        }

        private void RefreshPdopChart(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(RedrawSecondaryChart));
        }


        private void RefreshHdopChart(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(UpdateSecondaryChart));
        }

        private void RefreshVdopChart(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(RefreshSecondaryChart));
        }

        private void OnResetClick(object sender, EventArgs e)
        {
            ReleaseMemory();
        }




        private void OnFormClosing(object sender, FormClosingEventArgs e) //창닫기
        {
            if (Main.isExit != true)  //창을 닫으면 프로그램 전체를 닫는게 아닌 최소화 하기 위함
            {
                this.Hide();
                e.Cancel = true;
            }
        }


        //화면크기가 바꿀때 마다 발생하는 이벤트 효과
        private void OnTabLayoutChanged(object sender, EventArgs e)
        {
            LayoutTabControl();
        }

        private void LayoutTabControl()
        {
            mainTabs.Width = this.Width - 2;

            mainTabs.Height = this.Height - 13;

            mainTabs.Location = new System.Drawing.Point(0, 0);
        } 


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTabs = new TabControl();
            this.tabPageOne = new TabPage();
            this.tabPageTwo = new TabPage();
            this.tabPageThree = new TabPage();
            this.tabPageFour = new TabPage();
            this.chartFirst = NewChart(this.tabPageOne, "高度", GetString(6750), System.Drawing.Color.Red);
            this.chartSecond = NewChart(this.tabPageTwo, "速度", GetString(8618), System.Drawing.Color.Red);
            this.PrimaryChart = NewChart(this.tabPageThree, "卫星数", GetString(8638), System.Drawing.Color.Red);
            AddSeries(this.PrimaryChart, GetString(9186), System.Drawing.Color.Blue);
            this.SecondaryChart = NewChart(this.tabPageFour, "DOP", GetString(280), System.Drawing.Color.Red);
            AddSeries(this.SecondaryChart, GetString(292), System.Drawing.Color.Blue);
            AddSeries(this.SecondaryChart, GetString(304), System.Drawing.Color.Green);
            this.FirstOptionBox = NewOptionBox(this.tabPageThree, GetString(8638), 0, new EventHandler(this.RefreshAltitudeChart));
            this.SecondOptionBox = NewOptionBox(this.tabPageThree, GetString(9186), 1, new EventHandler(this.RefreshSpeedChart));
            this.ThirdOptionBox = NewOptionBox(this.tabPageFour, GetString(280), 0, new EventHandler(this.RefreshPdopChart));
            this.FourthOptionBox = NewOptionBox(this.tabPageFour, GetString(304), 2, new EventHandler(this.RefreshVdopChart));
            this.FifthOptionBox = NewOptionBox(this.tabPageFour, GetString(292), 1, new EventHandler(this.RefreshHdopChart));
            this.refreshTimer = new Timer(this.components);
            // 
            // mainTabs
            // 
            this.mainTabs.Controls.AddRange(new Control[] { this.tabPageOne, this.tabPageTwo, this.tabPageThree, this.tabPageFour });
            this.mainTabs.Location = new System.Drawing.Point(0, 0);
            this.mainTabs.Name = "mainTabs";
            this.mainTabs.SelectedIndex = 0;
            this.mainTabs.Size = new System.Drawing.Size(584, 341);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Enabled = true;
            this.refreshTimer.Interval = 60000;
            this.refreshTimer.Tick += new EventHandler(this.OnResetClick);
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
            this.Resize += new EventHandler(this.OnTabLayoutChanged);
        }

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
            CheckBox box = new CheckBox { Text = text, Checked = true, AutoSize = true, Location = new System.Drawing.Point(60 + index * 110, 4) };
            box.CheckedChanged += handler;
            page.Controls.Add(box);
            box.BringToFront();
            return box;
        }

    }
}
