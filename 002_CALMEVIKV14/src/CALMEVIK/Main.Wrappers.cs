/*
 * Static helpers on the Main form that take loosely typed object arguments, cast each to its
 * concrete type and forward to a single call on it. They keep no shared state, and NoInlining
 * keeps each one a separate call. A wrong argument type throws InvalidCastException at the cast.
 */
using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;



using System.Drawing.Printing;
using System.Runtime.CompilerServices;

namespace CALMEVIK
{
    public partial class Main : Form
    {
        #region 初始化

        public delegate void MyValueChanged(object sender, EventArgs e);

        #endregion

        #region SerialPort

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsSerialPortOpen(object serialPort)
        {
            // A null argument throws NullReferenceException when IsOpen is read.
            return ((SerialPort)serialPort).IsOpen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyPortSettings(object bias, object serialPort, object value, int baudrate)
        {
            ((BIAS)bias).SetValue((MySerialPort)serialPort, (string)value, baudrate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetTtffValues(object ttff, object value, int baudRate)
        {
            ((TtffForm)ttff).setValue((string)value, baudRate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyTimeout(object ttff, int timeout)
        {
            ((TtffForm)ttff).SetTimeout(timeout);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ReleaseMemory()
        {
            GarbageCollection.ClearMemory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Blocks until the box closes and returns the button the user clicked, so callers can
            // branch on it.
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// When the args come from a cancellable event such as form closing, setting Cancel to true
        /// stops that action.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancelFlag(object args, bool cancel)
        {
            ((CancelEventArgs)args).Cancel = cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ExitApplication(int exitCode)
        {
            // Ends the process at once with the given exit code, so no code after this call runs.
            Environment.Exit(exitCode);
        }

        #endregion

    }
}
