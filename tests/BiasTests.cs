extern alias Calmevik;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Calmevik::CALMEVIK;
using Xunit;
using ResourceLookup = Calmevik::ResourceHost.ResourceLookup;

[Collection("forms")]
public class BiasTests
{
    private readonly Ui ui;

    public BiasTests(Ui ui)
    {
        this.ui = ui;
    }

    /// <summary>The BIAS window's chart, its series named as the form names it.</summary>
    private Chart BiasChart() => ui.Run(() =>
    {
        Chart control = new Chart();
        control.Series.Add(new Series { Name = ResourceLookup.GetString(4166) });
        System.IntPtr handle = control.Handle;
        return control;
    });

    [Fact]
    public void BiasValueIsReadSetSavedAndReadAgain()
    {
        string log = Path.Combine(ui.Folder, "bias.txt");
        using (Receiver receiver = new Receiver(30, "--bias", "10.0"))
        {
            MySerialPort port = new MySerialPort(receiver.Port, 115200, 8, log);
            Assert.True(port.ComPort_Open());
            try
            {
                Assert.Equal("10.0", port.GetBiasValue());
                Assert.True(port.SetBiasValue(ResourceLookup.GetString(4982) + 12.5));
                Assert.True(port.SaveSetBiasValue());
                Assert.Equal("12.5", port.GetBiasValue());
                Assert.Contains("BIAS 12.5", receiver.Lines);
                Assert.Contains("<sys_base>12.5</sys_base>", File.ReadAllText(log));
            }
            finally
            {
                port.ComPort_Close();
            }
        }
    }

    [Fact]
    public void FaultMonitorSwitchesTheReceiverToItsDebugOutput()
    {
        Chart chart = BiasChart();
        Label faultTime = ui.Run(() => new Label());
        using (Receiver receiver = new Receiver(31))
        {
            MySerialPort port = new MySerialPort(receiver.Port, 921600, 8, Path.Combine(ui.Folder, "monitor.txt"));
            Assert.True(port.ComPort_Open());
            Thread monitor = new Thread(() => port.OpenDebugModeandGetLoseValue(chart, faultTime)) { IsBackground = true };
            monitor.Start();
            try
            {
                Ui.WaitFor(() => ui.Run(() => chart.Series[0].Points.Count) >= 2, 20);
            }
            finally
            {
                port.isRun = false;
                monitor.Join(5000);
                port.ComPort_Close();
            }
            Assert.Contains("CMD $PSetSysBaseTest,1,255", receiver.Lines);
        }
    }

    [Fact]
    public void NonNumericSetValueIsRefusedAndNothingIsSent()
    {
        using (Receiver receiver = new Receiver(32))
        {
            Main main = ui.Run(() => { Main form = new Main(); form.Show(); return form; });
            BIAS bias = ui.Run(() => { BIAS form = new BIAS(); form.SetValue(null, receiver.Port, 115200); form.MdiParent = main; form.Show(); return form; });
            // the port as the fault monitor leaves it before the value is set
            Main.myserialport = new MySerialPort(receiver.Port, 115200, 8, Path.Combine(ui.Folder, "set.txt"));
            try
            {
                Assert.True(Main.myserialport.ComPort_Open());
                ui.Run(() =>
                {
                    Nmea.Call(bias, "InitLogFile");
                    Nmea.Field<TextBox>(bias, "textBox_SetValue").Text = "abc";
                });
                ui.Post(() => Nmea.Call(bias, "button_SetValue_Click", null, System.EventArgs.Empty));
                Assert.Equal(ResourceLookup.GetString(5294), ui.CloseMessageBox());
                Assert.DoesNotContain(receiver.Lines, line => line.StartsWith("CMD"));
            }
            finally
            {
                Main.myserialport.ComPort_Close();
                Main.myserialport = null;
                ui.Run(bias.Dispose);
                ui.Run(main.Dispose);
                Thread.Sleep(600); // the port's reading thread ends within its sleep
            }
        }
    }

    [Fact]
    public void DebugBurstPlotsTheClockErrorAgainstTime()
    {
        string burst = "";
        foreach (var second in new[] { ("101500.00", "V", "-0.25"), ("101501.00", "A", "41.8"), ("101502.00", "A", "59.3") })
        {
            burst += Nmea.Sentence("GPGGA," + second.Item1 + "," + second.Item2 + ",0,0,0,0,0,0,0,0,0,0,0,0")
                + Nmea.Sentence("GPGSV,1,1," + second.Item1 + ",02,62,040,44,05,48,300,41,12,35,120,38,15,71,210,45," + second.Item3);
        }
        Chart chart = BiasChart();
        Label faultTime = ui.Run(() => new Label());
        MySerialPort port = new MySerialPort();
        Nmea.Call(port, "PlotSignalChart", burst, chart, faultTime);
        Assert.Equal("A", port.fixedResult);
        ui.Run(() =>
        {
            DataPointCollection points = chart.Series[0].Points;
            Assert.Equal(new[] { -0.25, 41.8, 59.3 }, points.Select(p => p.YValues[0]));
        });
    }
}
