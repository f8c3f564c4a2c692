extern alias Calmevik;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calmevik::CALMEVIK;
using Xunit;

public static class Nmea
{
    /// <summary>Adds "$", the checksum and CRLF to a sentence body.</summary>
    public static string Sentence(string body)
    {
        int sum = body.Aggregate(0, (s, c) => s ^ c);
        return "$" + body + "*" + sum.ToString("X2") + "\r\n";
    }

    /// <summary>One second of a receiver with a fix: RMC, GGA, GSA, GSV (GPS), VTG.</summary>
    public static string Burst(string time, string alt = "45.3")
    {
        return Sentence("GNRMC," + time + ",A,3150.7815,N,11711.9279,E,0.25,45.0,101226,,,A")
            + Sentence("GNGGA," + time + ",3150.7815,N,11711.9279,E,1,08,0.9," + alt + ",M,-3.2,M,,")
            + Sentence("GNGSA,A,3,01,03,08,,,,,,,,,,1.6,0.9,1.3,1")
            + Sentence("GPGSV,2,1,05,01,45,120,40,03,30,200,38,08,60,045,42,11,10,300,25,1")
            + Sentence("GPGSV,2,2,05,14,05,090,20,1")
            + Sentence("GNVTG,45.0,T,,M,0.25,N,0.46,K,A");
    }

    public static T Field<T>(object target, string name) => (T)Field(target, name);

    public static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Call(object target, string name, params object[] args)
    {
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
    }
}

/// <summary>Main connected to a port as its own connect path does it (ConnectSerialPort), and disconnected.</summary>
public static class Live
{
    public static Main Connect(Ui ui, string port, MyEnum.GPSPlatform platform = MyEnum.GPSPlatform.UDF)
    {
        Main main = ui.Run(() => { Main form = new Main(); form.Show(); return form; });
        Main.portname = port;
        Main.baudrate = 9600;
        Main.platForm = platform;
        Main.endAnalyInfo = string.Empty; // static: the tail an earlier test's connection left
        ui.Run(() => Nmea.Call(main, "ConnectSerialPort"));
        Assert.True(Main.myserialport.Port_IsOpen);
        return main;
    }

    public static void Disconnect(Ui ui, Main main)
    {
        ui.Run(() => Nmea.Call(main, "OnConnectMenuItemClicked", null, EventArgs.Empty));
        Assert.Null(Main.myserialport);
        Assert.False(Main.is_location);
        ui.Run(main.Dispose);
        // the live thread and the port's reading thread end within their sleeps
        Ui.WaitFor(() => !Main.LocationThread.IsAlive);
        System.Threading.Thread.Sleep(600);
    }
}

[Collection("forms")]
public class NmeaParseTests
{
    private static Location_Info Parse(Main main, string text)
    {
        Nmea.SetField(main, "locationInfo", new Location_Info { satelliteSCID = new Dictionary<string, Sattlelite_Info>() });
        Nmea.Call(main, "ParseNmeaSentence", text);
        return (Location_Info)Nmea.Field(main, "locationInfo");
    }

    [Fact]
    public void BurstFillsLocationInfo()
    {
        Location_Info info = Parse(new Main(), Nmea.Burst("082400.00"));
        Assert.Equal("A", info.RMC_Location_Status);
        Assert.Equal("082400.00", info.RMC_Location_UTC);
        Assert.Equal("2026-12-10", info.RMC_UTC_Date);
        Assert.Equal(0.25, info.RMC_Location_Speed); // knots, as the RMC gives it and NMEA_Analysis shows it (节)
        Assert.Equal("3150.7815", info.GGA_Location_Longitude_Numb);
        Assert.Equal("11711.9279", info.GGA_Location_Latitude_Numb);
        Assert.Equal(45.3, info.GGA_Location_Altitude);
        Assert.Equal(new[] { 1.6, 0.9, 1.3 }, new[] { info.GSA_Location_PDOP, info.GSA_Location_HDOP, info.GSA_Location_VDOP });
        Assert.Equal(3, info.Location_UsedSattleliteNumb);
        Assert.Equal(new[] { "G1", "G3", "G8", "G11", "G14" }, info.satelliteSCID.Keys.ToArray());
        Assert.Equal(42, info.satelliteSCID["G8"].satelliteSCID_CNO);
        Assert.Equal(0.46, info.VTG_Ground_Rate_Kilometer);
    }

    [Fact]
    public void QzssCountAndBothGalileoBandsAreKept()
    {
        Main main = new Main();
        Location_Info info = Parse(main, Nmea.Sentence("GQGSV,1,1,02,02,40,100,35,07,30,200,33,1")
            + Nmea.Sentence("GAGSV,1,1,01,05,50,120,30,1") + Nmea.Sentence("GAGSV,1,1,01,05,50,120,41,6"));
        Assert.Equal(2, Nmea.Field<int[]>(main, "satellitesInViewBySystem")[5]);
        Assert.Equal(new[] { 41, 30 }, new[] { info.satelliteSCID["GA5"].satelliteSCID_CNO, info.satelliteSCID["GA5"].satelliteSCID_CNOL5 });
    }

    [Fact]
    public void CutLastSentenceIsKeptForTheNextRead()
    {
        Main main = new Main();
        string burst = Nmea.Burst("082401.00");
        string cut = burst.Substring(0, burst.Length - 20);
        Location_Info info = Parse(main, cut);
        Assert.Equal(cut.Substring(cut.LastIndexOf('$')), Main.endAnalyInfo);
        Assert.Equal(3, info.Location_UsedSattleliteNumb);
        Assert.Equal(-1, info.VTG_Ground_Rate_Kilometer);
    }
}
