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
            InitializeSession();
            is_location = true;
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
        internal static string GetString(int e)
        {
            return ResourceHost.ResourceLookup.GetString(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatus()
        {
            SetToolStripItemText(RunNumberLabel, runNumber.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateElapsedTime()
        {
            CurrentTime = GetNow();
            Elapsed = SubtractTimes(CurrentTime, StartTime);
            if (Elapsed.TotalSeconds >= 1.0)
            {
                CurrentTtff = FloorValue(Elapsed.TotalSeconds);
            }
            else
            {
                CurrentTtff = 1;
            }
            CollectSatelliteData();
            LocationInfo.Location_ViewSattleliteNumb = System.Linq.Enumerable.Count(LocationInfo.satelliteSCID);
            SetControlText(CurrentTtffLabel, ConcatStrings(CurrentTtff.ToString(), GetString(7756)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatistics()
        {
            if (StringEquals(LocationInfo.RMC_Location_Status, GetString(5426)))
            {
                SetControlText(CurrentTtffLabel, ConcatStrings(CurrentTtff.ToString(), GetString(7756)));
                double[] samples = ToDoubleArray(ttffValues);
                minTtff = samples.Min();
                maxTtff = samples.Max();
                averageTtff = RoundValue(samples.Average(), 1);
                SetControlText(AverageLabel, ConcatStrings(averageTtff.ToString(), GetString(5912)));
                SetControlText(MinLabel, ConcatStrings(minTtff.ToString(), GetString(5912)));
                SetControlText(MaxLabel, ConcatStrings(maxTtff.ToString(), GetString(5912)));
            }
            SetControlText(FailureCountLabel, failureCount.ToString());
            SetControlText(SuccessCountLabel, successCount.ToString());
            SetControlText(SuccessRateLabel, ConcatStrings(RoundDecimal(MultiplyDecimal(DivideDecimal(ToDecimal(successCount), ToDecimal(successCount + failureCount)), new decimal(100)), 3).ToString(), GetString(7764)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SleepThread(int e)
        {
            Thread.Sleep(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetThreadBackground(object e, bool o) => ((Thread)e).IsBackground = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void StartThread(object e) => ((Thread)e).Start();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSamples(object e) => ((List<double>)e).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlText(object e, object o) => ((Control)e).Text = (String)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlEnabled(object e, bool o) => ((Control)e).Enabled = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetControlText(object e) => ((Control)e).Text;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object InvokeOnControl(object e, object o) => ((Control)e).Invoke((Delegate)o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String ConcatStrings(object e, object o)
        {
            return (String)e + (String)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringEquals(object e, object o)
        {
            return (String)e == (String)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime GetNow()
        {
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TimeSpan SubtractTimes(DateTime e, DateTime o)
        {
            return e - o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RoundUp(double e)
        {
            return Math.Ceiling(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringContains(object e, object o) => ((String)e).Contains((String)o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StringIndexOf(object e, object o) => ((String)e).IndexOf((String)o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int StringLength(object e) => ((String)e).Length;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SubstringOf(object e, int o, int s) => ((String)e).Substring(o, s);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSampleCount(object e) => ((List<double>)e).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConcatObjects(object e)
        {
            return String.Concat((Object[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String ReplaceText(object e, object o, object s) => ((String)e).Replace((String)o, (String)s);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String[] RegexSplit(object e, object o)
        {
            return Regex.Split((String)e, (String)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StartsWithText(object e, object o) => ((String)e).StartsWith((String)o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object RegexMatch(object e, object o)
        {
            return Regex.Match((String)e, (String)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsGroupSuccess(object e) => ((System.Text.RegularExpressions.Group)e).Success;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object ConcatStringArray(object e)
        {
            return String.Concat((String[])e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object SplitText(object e, object o) => ((String)e).Split((Char[])o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool StringNotEquals(object e, object o)
        {
            return (String)e != (String)o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double ParseDouble(object e)
        {
            return Convert.ToDouble((String)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double RoundValue(double e, int o)
        {
            return Math.Round(e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ToInt(object e)
        {
            return Convert.ToInt32((String)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool WriteLog(object e, object o, int s)
        {
            return RunLogging.RunLogger.TryWriteLog(e, o, s);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetCurrentTimeZone()
        {
            return TimeZone.CurrentTimeZone;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime ConvertToLocalTime(object e, DateTime o) => ((System.TimeZone)e).ToLocalTime(o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object FormatText(object e, object o, object s, object @as)
        {
            return String.Format((String)e, o, s, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessage(object e)
        {
            return MessageBox.Show((String)e);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object JoinObjects(object e, object o)
        {
            return String.Concat(e, o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]        
        internal static int GetListCount(object e) => ((List<string>)e).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearStringList(object e) => ((List<string>)e).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearIntList(object e) => ((List<int>)e).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetSatelliteCount(object e) => ((Dictionary<String, Sattlelite_Info>)e).Count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAnalysisValue(object e, object o, object s) => ((NMEA_Analysis)e).setValue((String)o, (Location_Info)s);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearSatellites(object e) => ((Dictionary<String, Sattlelite_Info>)e).Clear();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static String GetCurrentDirectory()
        {
            return System.IO.Directory.GetCurrentDirectory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool DirectoryExists(object e)
        {
            return System.IO.Directory.Exists((String)e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CreateDirectory(object e) => ((System.IO.DirectoryInfo)e).Create();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetExceptionMessage(object e) => ((Exception)e).Message;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ThreadState GetThreadState(object e) => ((Thread)e).ThreadState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AbortThread(object e) => ((Thread)e).Abort();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowFormDialog(object e) => ((Form)e).ShowDialog();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult GetDialogResult(object e) => ((Form)e).DialogResult;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearMemory()
        {
            GarbageCollection.ClearMemory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeObject(object e) => ((IDisposable)e).Dispose();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeForm(object e, bool o) => ((TtffForm)e).Dispose(o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(int token)
        {
            return TokenSupport.MetadataTokenResolver.ResolveTypeHandle(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Type GetTypeFromHandle(RuntimeTypeHandle e)
        {
            return Type.GetTypeFromHandle(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() => true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SuspendControlLayout(object e) => ((Control)e).SuspendLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlFont(object e, object o) => ((Control)e).Font = (Font)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlLocation(object e, Point o) => ((Control)e).Location = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlSize(object e, Size o) => ((Control)e).Size = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlTabIndex(object e, int o) => ((Control)e).TabIndex = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetUseVisualStyleBackColor(object e, bool o) => ((ButtonBase)e).UseVisualStyleBackColor = o;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControlClick(object e, object o) => ((Control)e).Click += (EventHandler)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlAutoSize(object e, bool o) => ((Control)e).AutoSize = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioChecked(object e, bool o) => ((RadioButton)e).Checked = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetRadioTabStop(object e, bool o) => ((RadioButton)e).TabStop = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetControls(object e) => ((Control)e).Controls;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddControl(object e, object o) => ((Control.ControlCollection)e).Add((Control)o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetGroupBoxTabStop(object e, bool o) => ((GroupBox)e).TabStop = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTextBoxClick(object e, object o) => ((TextBoxBase)e).Click += (EventHandler)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlVisible(object e, bool o) => ((Control)e).Visible = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Object GetToolStripItems(object e) => ((ToolStrip)e).Items;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetRadioChecked(object e) => ((RadioButton)e).Checked;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddToolStripItems(object e, object o) => ((ToolStripItemCollection)e).AddRange((ToolStripItem[])o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemName(object e, object o) => ((ToolStripItem)e).Name = (String)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemSize(object e, Size o) => ((ToolStripItem)e).Size = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetToolStripItemText(object e, object o) => ((ToolStripItem)e).Text = (String)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerEnabled(object e, bool o) => ((System.Windows.Forms.Timer)e).Enabled = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTimerInterval(object e, int o) => ((System.Windows.Forms.Timer)e).Interval = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddTimerTick(object e, object o) => ((System.Windows.Forms.Timer)e).Tick += (EventHandler)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleDimensions(object e, SizeF o) => ((ContainerControl)e).AutoScaleDimensions = o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAutoScaleMode(object e, System.Windows.Forms.AutoScaleMode o) => ((ContainerControl)e).AutoScaleMode = o;
    }
}
