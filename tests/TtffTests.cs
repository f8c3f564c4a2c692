extern alias Calmevik;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Calmevik::CALMEVIK;
using Xunit;

/// <summary>TtffForm's own start (OnStartClicked → RunTtffTest) on a connected receiver stand-in.</summary>
[Collection("forms")]
public class TtffTests
{
    private readonly Ui ui;

    public TtffTests(Ui ui)
    {
        this.ui = ui;
    }

    private string Text(TtffForm ttff, string label) => ui.Run(() => Nmea.Field<Label>(ttff, label).Text);

    /// <summary>Cold restarts, the count typed, as the user does; returns when the run has ended.</summary>
    private TtffForm Run(Main main, int count, int timeout)
    {
        TtffForm ttff = ui.Run(() => { TtffForm form = new TtffForm(); form.MdiParent = main; form.Show(); return form; });
        ui.Run(() =>
        {
            ttff.SetTimeout(timeout);
            Nmea.Field<RadioButton>(ttff, "radioCold").Checked = true;
            Nmea.Call(ttff, "OnRunCountTextBoxClicked", null, EventArgs.Empty);
            Nmea.Field<TextBox>(ttff, "runCountTextBox").Text = count.ToString();
            Nmea.Call(ttff, "OnStartClicked", null, EventArgs.Empty);
        });
        Ui.WaitFor(() => Main.threadflag == 1 && ui.Run(() => Nmea.Field<Button>(ttff, "startButton").Enabled), 30 + count * timeout);
        return ttff;
    }

    [Fact]
    public void RunOfColdRestartsGivesTheStatisticsOfTheReceiversFixes()
    {
        using (Receiver receiver = new Receiver(20, "--cold", "3"))
        {
            Main main = Live.Connect(ui, receiver.Port, MyEnum.GPSPlatform.ST);
            try
            {
                TtffForm ttff = Run(main, 3, 20);
                // the receiver's fix after each restart
                string[] lines = receiver.Lines;
                double[] fixes = lines.Select((l, i) => l == "RESTART cold" ? lines.Skip(i).First(f => f.StartsWith("FIX ")) : null).Where(f => f != null)
                    .Select(f => double.Parse(f.Substring(4), CultureInfo.InvariantCulture)).ToArray();
                List<double> samples = Nmea.Field<List<double>>(ttff, "ttffValues");
                Assert.Equal(3, receiver.Lines.Count(l => l == "RESTART cold"));
                Assert.Equal(3, fixes.Length);
                Assert.All(samples.Zip(fixes, (ttffValue, fix) => ttffValue - fix), d => Assert.InRange(d, -1, 2));
                Assert.Equal("3", Text(ttff, "SuccessCountLabel"));
                Assert.Equal("0", Text(ttff, "FailureCountLabel"));
                Assert.Equal("100%", Text(ttff, "SuccessRateLabel"));
                Assert.Equal(samples.Min() + "秒", Text(ttff, "MinLabel"));
                Assert.Equal(samples.Max() + "秒", Text(ttff, "MaxLabel"));
                Assert.Equal(Math.Round(samples.Average(), 1) + "秒", Text(ttff, "AverageLabel"));
                string log = Directory.GetFiles(Path.Combine(ui.Folder, "TTFFLog"), "*-Result.txt", SearchOption.AllDirectories).Single();
                Assert.Equal(3, File.ReadAllLines(log).Length);
                ui.Run(ttff.Dispose);
            }
            finally
            {
                Live.Disconnect(ui, main);
                Directory.Delete(Path.Combine(ui.Folder, "TTFFLog"), true);
            }
        }
    }

    [Fact]
    public void ParserKeepsTheSpeedTheCombinedCountAndBothQzssBands()
    {
        Main main = ui.Run(() => { Main form = new Main(); form.Show(); return form; });
        TtffForm ttff = ui.Run(() => { TtffForm form = new TtffForm(); form.MdiParent = main; form.Show(); return form; });
        try
        {
            Nmea.SetField(ttff, "LocationInfo", new Location_Info { satelliteSCID = new Dictionary<string, Sattlelite_Info>() });
            Nmea.Call(ttff, "ParseNmeaLog", Nmea.Sentence("GNRMC,082400.00,A,3150.7815,N,11711.9279,E,12.50,45.0,101226,,,A")
                + Nmea.Sentence("GQGSV,1,1,01,02,40,100,35,1") + Nmea.Sentence("GQGSV,1,1,01,02,40,100,38,6")
                + Nmea.Sentence("GNGSV,1,1,03,01,45,120,40,03,30,200,38,08,60,045,42,1"));
            Location_Info info = Nmea.Field<Location_Info>(ttff, "LocationInfo");
            Assert.Equal(12.5, info.RMC_Location_Speed); // knots
            Assert.Equal(3, Nmea.Field<int[]>(ttff, "visibleSatelliteCounts")[5]);
            Assert.Equal(new[] { 38, 35 }, new[] { info.satelliteSCID["Q2"].satelliteSCID_CNO, info.satelliteSCID["Q2"].satelliteSCID_CNOL5 });
        }
        finally
        {
            ui.Run(ttff.Dispose);
            ui.Run(main.Dispose);
        }
    }

    [Fact]
    public void RunWithoutFixInTheTimeoutCountsAsFailure()
    {
        using (Receiver receiver = new Receiver(21, "--cold", "30"))
        {
            Main main = Live.Connect(ui, receiver.Port, MyEnum.GPSPlatform.BROADCOM);
            try
            {
                TtffForm ttff = Run(main, 1, 2);
                Assert.Contains("RESTART cold", receiver.Lines);
                Assert.Empty(Nmea.Field<List<double>>(ttff, "ttffValues"));
                Assert.Equal("0", Text(ttff, "SuccessCountLabel"));
                Assert.Equal("1", Text(ttff, "FailureCountLabel"));
                Assert.Equal("0%", Text(ttff, "SuccessRateLabel"));
                ui.Run(ttff.Dispose);
            }
            finally
            {
                Live.Disconnect(ui, main);
                Directory.Delete(Path.Combine(ui.Folder, "TTFFLog"), true);
            }
        }
    }
}
