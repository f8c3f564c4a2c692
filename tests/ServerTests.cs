using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using LC79_L89Program;
using Xunit;

/// <summary>
/// The factory-server stand-ins of stubs/servers/ (QPW on 8015, SQL Server, FTP), started on 127.0.0.1
/// with settings and data in a temp folder, and killed at the end.
/// </summary>
public class FactoryServers : IDisposable
{
    public readonly string Root = Path.Combine(Path.GetTempPath(), "flashtool-servers-" + Guid.NewGuid().ToString("N"));
    public readonly byte[] Firmware = Guid.NewGuid().ToByteArray().Concat(Enumerable.Range(0, 5000).Select(i => (byte)(i * 7))).ToArray();
    public readonly string Settings, WrongSqlSettings;
    private readonly string serverDir;
    private readonly List<Process> processes = new List<Process>();
    private Process qpw;

    public FactoryServers()
    {
        serverDir = Path.GetDirectoryName(typeof(FactoryServers).Assembly.Location);
        while (!File.Exists(Path.Combine(serverDir, "stubs", "servers", "qpw_server.py")))
            serverDir = Path.GetDirectoryName(serverDir.TrimEnd(Path.DirectorySeparatorChar));
        serverDir = Path.Combine(serverDir, "stubs", "servers");
        string folder = Path.Combine(Root, "ftp", "Firmware", "l89c_al_p33");
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, "L89C_TEST.bin"), Firmware);
        Settings = WriteSettings("servers.ini", "sqlpass1");
        WrongSqlSettings = WriteSettings("wrong-sql.ini", "wrongpass");
        try
        {
            Start("tds_server.py", 14331, "--config", Settings, "--db", Path.Combine(Root, "factory.db"));
            Start("ftp_server.py", 2122, "--config", Settings, "--root", Path.Combine(Root, "ftp"));
            StartQpw(Settings);
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    private string WriteSettings(string name, string sqlPassword)
    {
        string path = Path.Combine(Root, name);
        File.WriteAllText(path, "[Sql]\nip = 127.0.0.1\nport = 14331\naccount = flashtool\npassword = " + sqlPassword + "\n"
            + "[Log]\nip = 127.0.0.1:2122\nport = 2122\naccount = flashtool\npassword = ftppass1\n"
            + "[Ftp]\nip = 127.0.0.1:2122\nport = 2122\naccount = flashtool\npassword = ftppass1\n");
        return path;
    }

    /// <summary>
    /// (Re)starts the QPW stand-in with the given settings file
    /// </summary>
    public void StartQpw(string settings)
    {
        if (qpw != null)
        {
            qpw.Kill();
            qpw.WaitForExit();
        }
        qpw = Start("qpw_server.py", 8015, "--config", settings);
    }

    // Output goes to a file: reading pipes would hold pool threads that QPWClient's ConnectAsync needs
    private Process Start(string script, int port, params string[] args)
    {
        if (Answers(port))
            throw new InvalidOperationException("port " + port + " is taken: stop the stand-ins started by hand");
        string output = Path.Combine(Root, script + ".log");
        string command = string.Join(" ", new[] { "python3", Path.Combine(serverDir, script) }.Concat(args).Select(a => "'" + a + "'"));
        Process process = Process.Start(new ProcessStartInfo("sh", "-c \"exec " + command + " >'" + output + "' 2>&1\"") { UseShellExecute = false });
        processes.Add(process);
        for (int i = 0; i < 100 && !process.HasExited; i++)
        {
            if (Answers(port))
                return process;
            Thread.Sleep(100);
        }
        throw new InvalidOperationException(script + " did not answer on port " + port + ":\n" + File.ReadAllText(output));
    }

    private static bool Answers(int port)
    {
        try
        {
            using (TcpClient client = new TcpClient())
                client.Connect("127.0.0.1", port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        foreach (Process process in processes.Where(p => !p.HasExited))
        {
            process.Kill();
            process.WaitForExit();
        }
        Directory.Delete(Root, true);
    }
}

public class ServerTests : IClassFixture<FactoryServers>
{
    private const LangageType lang = LangageType.lang_Ch;
    private readonly FactoryServers servers;

    public ServerTests(FactoryServers servers)
    {
        this.servers = servers;
    }

    // A log line without its "yyyy-MM-dd HH:mm:ss: " time
    private static string Text(string line) => line.Length > 21 ? line.Substring(21) : "";

    private static string Text(LogInfoType type) => Text(ClassLogInfo.LogInfoToString(type, lang));

    [Fact]
    public void ConnectChoosesTheFactoryFolderThenDownloadsFirmware()
    {
        List<string> log = new List<string>();
        Assert.True(ClassServer.Get_SQL_Dynanic_Info("127.0.0.1", ref log, lang), string.Join("\n", log));
        Assert.Equal(new[] { Text(LogInfoType.Log_ServerGetSqlInfoSucess), Text(LogInfoType.Log_GetFactInfoSucess),
            Text(LogInfoType.Log_ServerConnSqlSucess), Text(LogInfoType.Log_ServerSqlSelectInfoSucess), Text(LogInfoType.Log_ServerGetLogInfoSucess),
            Text(LogInfoType.Log_ServerGetFtpInfoSucess) }, log.Select(Text));

        // the file lies only in the factory's folder Firmware/l89c_al_p33/
        List<string> files = new List<string>();
        string folder = Path.Combine(servers.Root, "download") + Path.DirectorySeparatorChar;
        Assert.True(ClassServer.DownLoad_FtpFile("L89C_TEST", folder, ref files, ref log, lang));
        Assert.Equal(folder + "L89C_TEST.bin", Assert.Single(files));
        Assert.Equal(servers.Firmware, File.ReadAllBytes(files[0]));
        Assert.Contains(Text(LogInfoType.Log_ServerFtpDownLoadSucess), log.Select(Text));
    }

    [Fact]
    public void InsertedRunRecordIsReadBack()
    {
        List<string> log = new List<string>();
        Assert.True(ClassServer.Get_SQL_Dynanic_Info("127.0.0.1", ref log, lang), string.Join("\n", log));
        string imei = Guid.NewGuid().ToString("N");
        string[] values = { "2024-05-06 07:08:09", "L89C_TEST.bin", "SetDownLoadServer", "/dev/ttyUSB0", "115200", imei, "0",
            "done", "", "PASS", "", "Log/20240506.txt", "", "LC79/L89" };
        Assert.True(ClassServer.Insert_ServerSQL(ServerSqlNameType.Conn_SqlImei, ServerSqlTbType.Conn_QLogSqlAbstract_Log,
            string.Join(",", values.Select(v => "'" + v + "'")), ref log, lang));

        DataTable table = new DataTable();
        Assert.True(ClassServer.Select_ServerSQL(ServerSqlNameType.Conn_SqlImei, ServerSqlTbType.Conn_QLogSqlAbstract_Log,
            "where IMEI = '" + imei + "'", ref table, ref log, lang));
        Assert.Equal("IMEI", table.Columns[5].ColumnName);
        Assert.Equal(values, Assert.Single(table.Rows.Cast<DataRow>()).ItemArray.Select(v => v.ToString()));
    }

    [Fact]
    public void WrongSqlPasswordLogsTheSqlFailure()
    {
        servers.StartQpw(servers.WrongSqlSettings);
        try
        {
            List<string> log = new List<string>();
            ClassServer.Get_SQL_Dynanic_Info("127.0.0.1", ref log, lang);
            Assert.Contains(Text(LogInfoType.Log_ServerConnSqlFail), log.Select(Text));
            Assert.DoesNotContain(Text(LogInfoType.Log_ServerConnSqlSucess), log.Select(Text));
        }
        finally
        {
            servers.StartQpw(servers.Settings);
        }
    }
}
