/*
 * Records run messages in two places: a RichTextBox and a text file on disk. AppendToLogView packs
 * a message into a LogState and posts its AppendLogEntry to the control's thread with BeginInvoke,
 * while TryWriteLog appends to the file directly. Both take the shared SyncRoot lock, which the
 * static constructor creates, and both choose a line format from the level number, with prefix and
 * separator text taken from GetString.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace RunLogging;

internal class RunLogger
{
    /// <summary>
    /// Shared lock for posting to the view and writing the file; the static constructor creates it,
    /// and that runs before either method can use it.
    /// </summary>
    public static object SyncRoot;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AppendToLogView(RichTextBox logView, string logInfo, int level)
    {
        // The control, message and level are captured in a LogState so the queued handler can read
        // them later on the UI thread.
        LogState state = new LogState();
        state.rich_showRunlog = logView;
        state.LogInfo = logInfo;
        state.Level = level;
        bool lockTaken = false;
        try
        {
            Monitor.Enter(SyncRoot, ref lockTaken);
            // BeginInvoke only queues the handler and returns, so the lock covers the queuing, not
            // the append itself.
            state.rich_showRunlog.BeginInvoke(new EventHandler(state.AppendLogEntry));
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(SyncRoot);
            }
        }
    }

    /// <summary>
    /// Returns true on success, including for a level outside 1 to 4, where nothing is written; any
    /// exception from the casts, directory creation or write is shown in a message box and gives
    /// false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool TryWriteLog(object filePath, object logInfo, int level)
    {
        bool result;
        bool lockTaken = false;
        try
        {
            Monitor.Enter(SyncRoot, ref lockTaken);
            DateTime now = DateTime.Now;
            try
            {
                string path = (string)filePath;
                // A path with no directory part gives an empty directory name, which
                // CreateDirectory rejects, so such a path ends in the catch.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                string text = (string)logInfo;
                // Checked before writing, because level 2 adds a trailing resource string only
                // when the file did not exist yet.
                bool exists = File.Exists(path);
                if (level == 1)
                {
                    Thread.Sleep(1);
                    File.AppendAllText(path, GetString(5948) + now.ToString() + GetString(12612) + text, Encoding.Default);
                }
                else if (level == 2)
                {
                    Thread.Sleep(1);
                    if (exists)
                    {
                        File.AppendAllText(path, GetString(5948) + now.ToString() + GetString(12630) + text, Encoding.Default);
                    }
                    else
                    {
                        File.AppendAllText(path, GetString(5948) + now.ToString() + GetString(12630) + text + GetString(6014), Encoding.Default);
                    }
                }
                else if (level == 3)
                {
                    Thread.Sleep(1);
                    File.AppendAllText(path, GetString(5948) + now.ToString(GetString(5954)) + GetString(11948) + text + GetString(6014), Encoding.Default);
                }
                else if (level == 4)
                {
                    Thread.Sleep(1);
                    // Level 4 writes the text exactly as given, with no timestamp or prefix.
                    File.AppendAllText(path, text, Encoding.Default);
                }
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                result = false;
            }
        }
        finally
        {
            if (lockTaken)
            {
                Monitor.Exit(SyncRoot);
            }
        }
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static RunLogger()
    {
        // Runs the module initializer before the lock object is created.
        InitSupport.ModuleInitializer.Initialize();
        SyncRoot = new object();
    }

    internal static string GetString(int id)
    {
        return ResourceHost.ResourceLookup.GetString(id);
    }

    private sealed class LogState
    {
        public RichTextBox rich_showRunlog;

        public string LogInfo;

        public int Level;

        /// <summary>
        /// Levels 1 to 3 add a timestamped line, 4 adds the raw text and 99 clears the box; any
        /// other level appends nothing, but every call still moves the caret to the end and scrolls
        /// to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AppendLogEntry(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            if (Level == 1)
            {
                rich_showRunlog.AppendText(GetString(5948) + now.ToString() + GetString(12612) + LogInfo + GetString(13746));
            }
            else if (Level == 2)
            {
                rich_showRunlog.AppendText(GetString(5948) + now.ToString() + GetString(13756) + LogInfo + GetString(13746));
            }
            else if (Level == 3)
            {
                rich_showRunlog.AppendText(GetString(5948) + now.ToString(GetString(5954)) + GetString(11948) + LogInfo + GetString(13746));
            }
            else if (Level == 4)
            {
                rich_showRunlog.AppendText(LogInfo + GetString(6014));
            }
            else if (Level == 99)
            {
                rich_showRunlog.Clear();
            }
            rich_showRunlog.Select(rich_showRunlog.TextLength, 0);
            rich_showRunlog.ScrollToCaret();
        }
    }
}
