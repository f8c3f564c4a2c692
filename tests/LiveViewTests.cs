extern alias Calmevik;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Calmevik::CALMEVIK;
using Xunit;

/// <summary>
/// Main's own path: bytes on the port → MySerialPort.content_data → dele_Location → ParseNmeaSentence
/// → Location_Info and the windows it feeds.
/// </summary>
[Collection("forms")]
public class LiveViewTests
{
    private readonly Ui ui;

    public LiveViewTests(Ui ui)
    {
        this.ui = ui;
    }

    [Fact]
    public void BytesOnThePortReachTheViewsAndTheDataLog()
    {
        using (Pty pty = new Pty())
        {
            string logs = Path.Combine(ui.Folder, "NMEAData");
            string[] earlier = Directory.Exists(logs) ? Directory.GetFiles(logs, "*", SearchOption.AllDirectories) : new string[0];
            Main main = Live.Connect(ui, pty.SlavePath);
            string data = Nmea.Burst("082400.00") + Nmea.Burst("082401.00") + Nmea.Burst("082402.00");
            try
            {
                pty.Write(data);
                ListView location = Nmea.Field<ListView>(Main.nmea_analysis, "listView_Location");
                Chart altitude = Nmea.Field<Chart>((Form)Nmea.Field(main, "track"), "altitudeChart");
                // cycles 1 and 2 are handed on at the RMC of the cycle after them
                Ui.WaitFor(() => ui.Run(() => altitude.Series[0].Points.Count == 2));
                ui.Run(() =>
                {
                    Assert.Equal(new[] { 45.3, 45.3 }, altitude.Series[0].Points.Select(p => p.YValues[0]));
                    Assert.Equal("A", location.Items[0].SubItems[2].Text);
                    Assert.Equal("2026-12-10", location.Items[2].SubItems[2].Text);
                    Assert.Equal("1.6", location.Items[15].SubItems[2].Text);
                    Assert.Equal(5, Nmea.Field<ListView>(Main.nmea_analysis, "listView_Satellite").Items.Count);
                    Assert.Equal(new double[] { 40, 38, 42, 25, 20 }, Main.signal.chart_Signal.Series["L1"].Points.Select(p => p.YValues[0]));
                    Assert.Contains("$GNGSA,A,3,01,03,08", ((PortInfo)Nmea.Field(main, "portInfo")).richTextBox_ParseLog.Text);
                });
            }
            finally
            {
                Live.Disconnect(ui, main);
            }
            string log = Directory.GetFiles(logs, "*-NMEA.txt", SearchOption.AllDirectories).Except(earlier).Single();
            Assert.Equal(data, File.ReadAllText(log));
        }
    }

    [Fact]
    public void RunLogFromAReadingThreadDoesNotBlockTheWindowsOwnLogWrites()
    {
        string path = Path.Combine(ui.Folder, "ErrorLog", "runlog.txt");
        bool written = false;
        Thread window = new Thread(() =>
        {
            RichTextBox runLog = new RichTextBox();
            IntPtr handle = runLog.Handle;
            new Thread(() => MySerialPort.AppendRunLog(runLog, "received", 4)) { IsBackground = true }.Start();
            Thread.Sleep(500);
            try
            {
                written = MySerialPort.WriteLog(path, "error", 4);
            }
            catch (ThreadInterruptedException)
            {
            }
            Thread.Sleep(500);
            Application.DoEvents();
        }) { IsBackground = true };
        window.SetApartmentState(ApartmentState.STA);
        window.Start();
        bool ended = window.Join(10000);
        if (!ended)
        {
            window.Interrupt(); // frees the log lock for the other tests
            window.Join(5000);
        }
        Assert.True(ended && written);
    }

    [Fact]
    public void SentenceCutAcrossTwoReadsIsJoined()
    {
        using (Pty pty = new Pty())
        {
            Main main = Live.Connect(ui, pty.SlavePath);
            try
            {
                string second = Nmea.Burst("082401.00", "46.7");
                int cut = second.IndexOf("46.7") + 2;
                pty.Write(Nmea.Burst("082400.00") + second.Substring(0, cut));
                Ui.WaitFor(() => Main.endAnalyInfo.EndsWith(",46"));
                pty.Write(second.Substring(cut));
                Ui.WaitFor(() => ((Location_Info)Nmea.Field(main, "locationInfo")).VTG_Ground_Rate_Kilometer == 0.46);
                Location_Info info = (Location_Info)Nmea.Field(main, "locationInfo");
                Assert.Equal("082401.00", info.GGA_Location_UTC);
                Assert.Equal(46.7, info.GGA_Location_Altitude);
            }
            finally
            {
                Live.Disconnect(ui, main);
            }
        }
    }
}
