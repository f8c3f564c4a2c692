using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// A message loop on its own thread, as the programs have, for the forms of the tests; the current
/// directory (where CALMEVIK writes its logs) is a fresh temp folder.
/// </summary>
public sealed class Ui : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "calmevik-" + Guid.NewGuid().ToString("N"));
    private readonly Control invoker;

    public Ui()
    {
        Directory.CreateDirectory(Folder);
        Directory.SetCurrentDirectory(Folder);
        ManualResetEventSlim ready = new ManualResetEventSlim();
        Control control = null;
        Thread thread = new Thread(() =>
        {
            control = new Control();
            IntPtr handle = control.Handle;
            ready.Set();
            Application.Run();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.Wait();
        invoker = control;
    }

    public T Run<T>(Func<T> work) => (T)invoker.Invoke(work);

    public void Run(Action work) => invoker.Invoke(work);

    /// <summary>Starts work on the UI thread without waiting for it (it may open a modal box).</summary>
    public void Post(Action work) => invoker.BeginInvoke(work);

    /// <summary>Waits for the program's message box, closes it and returns its text.</summary>
    public string CloseMessageBox(int seconds = 60)
    {
        Form box = null;
        WaitFor(() => (box = Run(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"))) != null, seconds);
        string text = Run(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
        Post(box.Close);
        return text;
    }

    /// <summary>Waits until the condition, checked on the UI thread, holds.</summary>
    public static void WaitFor(Func<bool> condition, int seconds = 15)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
            Thread.Sleep(100);
        }
    }

    public void Dispose() => invoker.Invoke((Action)Application.ExitThread);
}

[CollectionDefinition("forms")]
public class FormsCollection : ICollectionFixture<Ui>
{
}

/// <summary>
/// A pseudo-terminal: the programs open SlavePath as their serial port (Mono needs the LD_PRELOAD
/// library of stubs/receiver for that), the test plays the receiver on the master side.
/// </summary>
public sealed class Pty : IDisposable
{
    [DllImport("libc")] private static extern int posix_openpt(int flags);
    [DllImport("libc")] private static extern int grantpt(int fd);
    [DllImport("libc")] private static extern int unlockpt(int fd);
    [DllImport("libc")] private static extern IntPtr ptsname(int fd);
    [DllImport("libc")] private static extern int open(string path, int flags);
    [DllImport("libc")] private static extern int close(int fd);
    [DllImport("libc")] private static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
    [DllImport("libc")] private static extern IntPtr write(int fd, byte[] buffer, IntPtr count);

    public readonly string SlavePath;
    private readonly int master, slave;

    public Pty()
    {
        master = posix_openpt(2 | 0x100);
        grantpt(master);
        unlockpt(master);
        SlavePath = Marshal.PtrToStringAnsi(ptsname(master));
        // held open so the master side never sees a hang-up when the program closes the port
        slave = open(SlavePath, 2 | 0x100);
    }

    public void Write(string text) => Write(Encoding.ASCII.GetBytes(text));

    public void Write(byte[] data) => write(master, data, (IntPtr)data.Length);

    public int ReadByte()
    {
        byte[] one = new byte[1];
        return (long)read(master, one, (IntPtr)1) == 1 ? one[0] : -1;
    }

    public void Dispose()
    {
        close(slave);
        close(master);
    }
}

/// <summary>
/// The receiver stand-in of stubs/receiver on /dev/ttyUSB&lt;index&gt;, its report lines in a file.
/// </summary>
public sealed class Receiver : IDisposable
{
    public readonly string Port;
    private readonly string output = Path.GetTempFileName();
    private readonly Process process;

    public Receiver(int index, params string[] flags)
    {
        string script = Path.GetDirectoryName(typeof(Receiver).Assembly.Location);
        while (!File.Exists(Path.Combine(script, "stubs", "receiver", "receiver.py")))
            script = Path.GetDirectoryName(script.TrimEnd(Path.DirectorySeparatorChar));
        script = Path.Combine(script, "stubs", "receiver", "receiver.py");
        Port = "/dev/ttyUSB" + index;
        string args = string.Join(" ", flags);
        process = Process.Start(new ProcessStartInfo("sh", "-c \"exec python3 '" + script + "' --index " + index + " " + args + " >'" + output + "' 2>&1\"") { UseShellExecute = false });
        Ui.WaitFor(() => Lines.Any(l => l.StartsWith("READY")), 10);
    }

    /// <summary>What the receiver reported so far.</summary>
    public string[] Lines => File.ReadAllLines(output);

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
        File.Delete(Port);
        File.Delete(output);
    }
}
