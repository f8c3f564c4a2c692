/*
 * Sets up the TTFF form's static state and provides thin static helpers; a few instance methods
 * refresh the run-number, elapsed-TTFF and statistics displays. Each helper casts its object
 * arguments to one concrete framework type and makes one call or property access, so a wrong-typed
 * argument fails with an InvalidCastException inside the helper. The instance methods send every
 * label write, string join and comparison through these helpers. UpdateElapsedTime measures from
 * StartTime and stores the result in CurrentTtff, and UpdateStatistics reads ttffValues and the
 * success and failure counters as they stand when it is called.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
namespace CALMEVIK
{
    public partial class TtffForm : Form
    {
        /// <summary>
        /// 初始化
        /// </summary>
        static TtffForm()
        {
            // The static constructor runs once, before the type is first used; InitializeSession
            // is called before any of the static fields below are assigned.
            InitializeSession();
            is_location = true;
            // Starting the text fields as empty strings rather than null means later concatenation
            // and comparison begin from a known empty value.
            NMEA_Info = String.Empty;
            endAnalyInfo = String.Empty;
            TTFFRunFileName = String.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeSession()
        {
            InitSupport.ModuleInitializer.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetString(int id)
        {
            return ResourceHost.ResourceLookup.GetString(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatus()
        {
            // Writes the current runNumber into the status-strip label as text.
            SetToolStripItemText(RunNumberLabel, runNumber.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateElapsedTime()
        {
            // CurrentTime and Elapsed are stored in fields rather than locals, so they keep the
            // values from the latest call after this method returns.
            CurrentTime = GetNow();
            Elapsed = SubtractTimes(CurrentTime, StartTime);
            // Any elapsed time under one second sets CurrentTtff to 1. For example, 0.4 s gives 1,
            // while 12.7 s passes 12.7 to FloorValue.
            if (Elapsed.TotalSeconds >= 1.0)
            {
                CurrentTtff = FloorValue(Elapsed.TotalSeconds);
            }
            else
            {
                CurrentTtff = 1;
            }
            // The satellite count is taken only after CollectSatelliteData has run, so it reflects
            // whatever that call has just left in satelliteSCID.
            CollectSatelliteData();
            LocationInfo.Location_ViewSattleliteNumb = System.Linq.Enumerable.Count(LocationInfo.satelliteSCID);
            // The label text is the TTFF number followed by the resource string with id 7756.
            SetControlText(CurrentTtffLabel, ConcatStrings(CurrentTtff.ToString(), GetString(7756)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatistics()
        {
            // Min, max and average are refreshed only when the RMC status string equals resource
            // string 5426; otherwise those labels keep their previous text, while the count and
            // rate labels below are still rewritten.
            if (StringEquals(LocationInfo.RMC_Location_Status, GetString(5426)))
            {
                SetControlText(CurrentTtffLabel, ConcatStrings(CurrentTtff.ToString(), GetString(7756)));
                // Min, Max and Average throw on an empty sequence, so ttffValues must hold at
                // least one sample whenever this branch is taken.
                double[] samples = ToDoubleArray(ttffValues);
                minTtff = samples.Min();
                maxTtff = samples.Max();
                // Math.Round to one digit, e.g. samples 30, 32 and 35 give a minimum of 30, a
                // maximum of 35 and an average of 32.333…, shown as 32.3.
                averageTtff = RoundValue(samples.Average(), 1);
                SetControlText(AverageLabel, ConcatStrings(averageTtff.ToString(), GetString(5912)));
                SetControlText(MinLabel, ConcatStrings(minTtff.ToString(), GetString(5912)));
                SetControlText(MaxLabel, ConcatStrings(maxTtff.ToString(), GetString(5912)));
            }
            SetControlText(FailureCountLabel, failureCount.ToString());
            SetControlText(SuccessCountLabel, successCount.ToString());
            // The success rate is built from ToDecimal of the success count, divided through
            // DivideDecimal by ToDecimal of the combined success and failure count, then passed to
            // MultiplyDecimal with 100 and to RoundDecimal with 3 digits, before the resource
            // string with id 7764 is appended.
            SetControlText(SuccessRateLabel, ConcatStrings(RoundDecimal(MultiplyDecimal(DivideDecimal(ToDecimal(successCount), ToDecimal(successCount + failureCount)), new decimal(100)), 3).ToString(), GetString(7764)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int milliseconds)
        {
            // Blocks the calling thread for the given time; on the UI thread, no window messages
            // are processed until it returns.
            Thread.Sleep(milliseconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetThreadBackground(object thread, bool isBackground) => ((Thread)thread).IsBackground = isBackground;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object thread) => ((Thread)thread).Start();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSamples(object list) => ((List<double>)list).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object control, object text) => ((Control)control).Text = (String)text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object control, bool value) => ((Control)control).Enabled = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetControlText(object control) => ((Control)control).Text;

        /// <summary>
        /// Control.Invoke runs the delegate synchronously on the thread that owns the control's
        /// handle and returns its result, which lets worker threads update the UI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InvokeOnControl(object control, object method) => ((Control)control).Invoke((Delegate)method);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String ConcatStrings(object first, object second)
        {
            // With string +, a null operand counts as empty, so this never returns null.
            return (String)first + (String)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object first, object second)
        {
            // String == compares contents ordinally, and two nulls compare equal.
            return (String)first == (String)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            // Local time, so differences taken from it include any clock or daylight-saving change
            // during the run.
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan SubtractTimes(DateTime time, DateTime start)
        {
            return time - start;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RoundUp(double value)
        {
            // Rounds toward positive infinity, e.g. 2.1 gives 3 and -2.1 gives -2.
            return Math.Ceiling(value);
        }

        /// <summary>
        /// Contains compares ordinally, while IndexOf below uses the current culture, so the two
        /// can disagree for some strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object text, object value) => ((String)text).Contains((String)value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StringIndexOf(object text, object value) => ((String)text).IndexOf((String)value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StringLength(object text) => ((String)text).Length;

        /// <summary>
        /// Throws ArgumentOutOfRangeException if startIndex plus length runs past the end of the
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SubstringOf(object text, int startIndex, int length) => ((String)text).Substring(startIndex, length);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleCount(object list) => ((List<double>)list).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConcatObjects(object values)
        {
            // Null elements of the array are joined as empty strings.
            return String.Concat((Object[])values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String ReplaceText(object text, object oldValue, object newValue) => ((String)text).Replace((String)oldValue, (String)newValue);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String[] RegexSplit(object input, object pattern)
        {
            // The pattern is a regular expression, not plain text; any captured groups in it are
            // also returned as elements of the result.
            return Regex.Split((String)input, (String)pattern);
        }

        /// <summary>
        /// StartsWith with a string argument uses a culture-sensitive comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWithText(object text, object value) => ((String)text).StartsWith((String)value);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object RegexMatch(object input, object pattern)
        {
            // Regex.Match never returns null; on no match, it returns a Match whose Success is
            // false, which IsGroupSuccess can test because Match derives from Group.
            return Regex.Match((String)input, (String)pattern);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsGroupSuccess(object group) => ((System.Text.RegularExpressions.Group)group).Success;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConcatStringArray(object values)
        {
            return String.Concat((String[])values);
        }

        /// <summary>
        /// Splits on any one of the given characters, and adjacent separators produce empty
        /// entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SplitText(object text, object separators) => ((String)text).Split((Char[])separators);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object first, object second)
        {
            return (String)first != (String)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ParseDouble(object text)
        {
            return Convert.ToDouble((String)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RoundValue(double value, int digits)
        {
            // Math.Round with digits uses to-even rounding at exact midpoints.
            return Math.Round(value, digits);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt(object text)
        {
            // Returns 0 for null and throws FormatException or OverflowException for text that is
            // not a valid 32-bit integer.
            return Convert.ToInt32((String)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WriteLog(object fileName, object content, int level)
        {
            // Passes the file name, content and level through and returns whatever bool
            // TryWriteLog reports.
            return RunLogging.RunLogger.TryWriteLog(fileName, content, level);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetCurrentTimeZone()
        {
            return TimeZone.CurrentTimeZone;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ConvertToLocalTime(object timeZone, DateTime time) => ((System.TimeZone)timeZone).ToLocalTime(time);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FormatText(object format, object arg0, object arg1, object arg2)
        {
            return String.Format((String)format, arg0, arg1, arg2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object text)
        {
            // Blocks until the user closes the message box.
            return MessageBox.Show((String)text);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object JoinObjects(object first, object second)
        {
            // The object overload of String.Concat converts each argument with ToString and treats
            // null as empty.
            return String.Concat(first, second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        
        internal static int GetListCount(object list) => ((List<string>)list).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearStringList(object list) => ((List<string>)list).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIntList(object list) => ((List<int>)list).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSatelliteCount(object satellites) => ((Dictionary<String, Sattlelite_Info>)satellites).Count;

        /// <summary>
        /// Passes the text and the Location_Info target to the NMEA_Analysis instance's setValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnalysisValue(object analysis, object text, object locationInfo) => ((NMEA_Analysis)analysis).setValue((String)text, (Location_Info)locationInfo);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSatellites(object satellites) => ((Dictionary<String, Sattlelite_Info>)satellites).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String GetCurrentDirectory()
        {
            return System.IO.Directory.GetCurrentDirectory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object path)
        {
            return System.IO.Directory.Exists((String)path);
        }

        /// <summary>
        /// DirectoryInfo.Create does nothing if the directory already exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDirectory(object directory) => ((System.IO.DirectoryInfo)directory).Create();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetExceptionMessage(object exception) => ((Exception)exception).Message;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ThreadState GetThreadState(object thread) => ((Thread)thread).ThreadState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AbortThread(object thread) => ((Thread)thread).Abort();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object form) => ((Form)form).ShowDialog();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult GetDialogResult(object form) => ((Form)form).DialogResult;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearMemory()
        {
            GarbageCollection.ClearMemory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object disposable) => ((IDisposable)disposable).Dispose();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object form, bool disposing) => ((TtffForm)form).Dispose(disposing);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            // Returns whatever RuntimeTypeHandle the metadata token resolver gives for the token,
            // which GetTypeFromHandle then turns into a Type.
            return TokenSupport.MetadataTokenResolver.ResolveTypeHandle(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
        {
            return Type.GetTypeFromHandle(handle);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object control) => ((Control)control).SuspendLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object control, object font) => ((Control)control).Font = (Font)font;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object control, Point location) => ((Control)control).Location = location;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object control, Size size) => ((Control)control).Size = size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object control, int tabIndex) => ((Control)control).TabIndex = tabIndex;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object button, bool value) => ((ButtonBase)button).UseVisualStyleBackColor = value;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClick(object control, object handler) => ((Control)control).Click += (EventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object control, bool value) => ((Control)control).AutoSize = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioChecked(object radioButton, bool value) => ((RadioButton)radioButton).Checked = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioTabStop(object radioButton, bool value) => ((RadioButton)radioButton).TabStop = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetControls(object control) => ((Control)control).Controls;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object controls, object control) => ((Control.ControlCollection)controls).Add((Control)control);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object groupBox, bool value) => ((GroupBox)groupBox).TabStop = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTextBoxClick(object textBox, object handler) => ((TextBoxBase)textBox).Click += (EventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object control, bool value) => ((Control)control).Visible = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetToolStripItems(object toolStrip) => ((ToolStrip)toolStrip).Items;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetRadioChecked(object radioButton) => ((RadioButton)radioButton).Checked;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(object collection, object items) => ((ToolStripItemCollection)collection).AddRange((ToolStripItem[])items);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object toolStripItem, object name) => ((ToolStripItem)toolStripItem).Name = (String)name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemSize(object toolStripItem, Size size) => ((ToolStripItem)toolStripItem).Size = size;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemText(object toolStripItem, object text) => ((ToolStripItem)toolStripItem).Text = (String)text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerEnabled(object timer, bool value) => ((System.Windows.Forms.Timer)timer).Enabled = value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerInterval(object timer, int interval) => ((System.Windows.Forms.Timer)timer).Interval = interval;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTimerTick(object timer, object handler) => ((System.Windows.Forms.Timer)timer).Tick += (EventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object containerControl, SizeF dimensions) => ((ContainerControl)containerControl).AutoScaleDimensions = dimensions;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object containerControl, System.Windows.Forms.AutoScaleMode mode) => ((ContainerControl)containerControl).AutoScaleMode = mode;
    }
}
