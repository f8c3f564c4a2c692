using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LC79_L89Program;
using Xunit;

/// <summary>FlashTool's Start (Form1.StartRun) and the lc79D downloader against the stand-ins.</summary>
[Collection("forms")]
public class FlashTests
{
    private readonly Ui ui;
    private readonly string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");

    public FlashTests(Ui ui)
    {
        this.ui = ui;
        File.WriteAllBytes(image, Enumerable.Range(0, 40960).Select(i => (byte)(i * 7 + i / 300)).ToArray());
    }

    /// <summary>SetUpgrate on the port, NMEA rate "自动选择", erase NVM on, as the user sets the window.</summary>
    private List<string> Upgrade(string port)
    {
        Form1 form = ui.Run(() =>
        {
            Form1 window = new Form1();
            window.Show();
            window.comboPort.SelectedItem = port;
            window.comboMode.SelectedItem = DLOrUpgrateType.SetUpgrate.ToString();
            window.checkEraseNVM.Checked = true;
            window.textBin.Text = image;
            window.ReadSettings();
            return window;
        });
        List<string> log = new List<string>();
        form.StartRun(log);
        ui.Run(form.Dispose);
        return log;
    }

    [Fact]
    public void SerialUpgradeRunsEveryStep()
    {
        using (Receiver receiver = new Receiver(50))
        {
            List<string> log = Upgrade(receiver.Port);
            uint crc = 0;
            int size = 0;
            ClassLc79DUg.GetUpgrateFirmCRC(image, ref size, ref crc);
            Assert.Contains("UPGRADE size=40960 crc=0x" + crc.ToString("X8") + " eraseNVM=1 eraseLTO=0 baud=1 ok", receiver.Lines);
            Assert.EndsWith("下载固件完成", log.Last());
            string record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", DateTime.Now.ToString("yyyyMMdd") + ".txt");
            Assert.Contains(log.Last(), File.ReadAllText(record));
        }
    }

    [Fact]
    public void UpgradeOfAnUnreadableImageStopsBeforeTheReceiverIsTouched()
    {
        File.Delete(image);
        using (Receiver receiver = new Receiver(53))
        {
            Form1 form = ui.Run(() =>
            {
                Form1 window = new Form1();
                window.Show();
                window.comboPort.SelectedItem = receiver.Port;
                window.comboMode.SelectedItem = DLOrUpgrateType.SetUpgrate.ToString();
                window.textBin.Text = image;
                window.buttonStart.PerformClick();
                return window;
            });
            Ui.WaitFor(() => ui.Run(() => form.buttonStart.Enabled), 60);
            Assert.Contains("获取升级固件的CRC失败", ui.Run(() => form.textLog.Text));
            Assert.DoesNotContain(receiver.Lines, line => line.StartsWith("CMD"));
            ui.Run(form.Dispose);
        }
    }

    [Fact]
    public void ReceiverThatStopsAnsweringMidImageEndsInTheBlockTimeout()
    {
        using (Receiver receiver = new Receiver(51, "--stall-after", "20000"))
        {
            List<string> log = Upgrade(receiver.Port);
            Assert.Contains("下载固件多次超时", log.Last());
            Assert.DoesNotContain(log, line => line.EndsWith("下载固件完成"));
        }
    }

    [Fact]
    public void DownloaderOutputDecidesTheResult()
    {
        // the downloader's folder as ClassLc79D names it (FlashTool's build makes it beside FlashTool.exe)
        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "AppxPrograme/GNSSDownLoad/");
        ClassLc79D downloader = new ClassLc79D(image);
        using (Receiver receiver = new Receiver(52))
        {
            List<string> log = new List<string>();
            Assert.True(downloader.DLClassLc79D(true, receiver.Port, "115200", 1, ref log));
            Assert.Equal("End to Send SubFile", log.Last());
            // the same folder of a program installed in a path with a space
            string spaced = Path.Combine(Path.GetTempPath(), "Flash Tool " + Guid.NewGuid().ToString("N"), "AppxPrograme", "GNSSDownLoad") + "/";
            Directory.CreateDirectory(spaced);
            ClassLc79D installed = new ClassLc79D(image);
            typeof(ClassLc79D).GetField("cmdFilePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(installed, spaced);
            List<string> spacedLog = new List<string>();
            Assert.True(installed.DLClassLc79D(true, receiver.Port, "115200", 1, ref spacedLog));
        }
        // the same downloader again: its earlier success does not count for this run
        List<string> failed = new List<string>();
        Assert.False(downloader.DLClassLc79D(true, "/dev/ttyUSB59", "115200", 1, ref failed));
        Assert.Equal("End to Send SubFile With Error", failed.Last());
    }
}
