/*
 * Starts the Windows Forms application and turns every exception into an error dialog. UI-thread
 * exceptions go to OnThreadException and exceptions on other threads go to OnUnhandledException.
 * Anything that escapes Application.Run is shown in the same style, and then the process exits.
 * Each message is built from resource text and begins with a header that carries the current local
 * time.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace App.Startup
{
	internal static class Program
	{
		[STAThread]
		private static void Main()
		{
			try
			{
				// This must be set before any form is created, so that UI-thread exceptions raise
				// ThreadException instead of ending the process.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
				Application.ThreadException += OnThreadException;
				// This covers exceptions thrown on non-UI threads, such as background workers,
				// which ThreadException never sees.
				AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new CALMEVIK.Main());
			}
			catch (Exception e)
			{
				string text = string.Empty;
				// The header is resource text, then the current local time, then more resource
				// text; it is put in front of the format string below.
				string header = string.Concat(ResourceHost.ResourceLookup.GetString(7770), DateTime.Now.ToString(), ResourceHost.ResourceLookup.GetString(6014));
				if (e != null)
				{
					// The combined format string takes three arguments: the exception type name,
					// the message and the stack trace.
					text = string.Format(string.Concat(header, ResourceHost.ResourceLookup.GetString(7836)), e.GetType().Name, e.Message, e.StackTrace);
				}
				else
				{
					text = string.Format(ResourceHost.ResourceLookup.GetString(7972), e);
				}
				MessageBox.Show(text, ResourceHost.ResourceLookup.GetString(8032), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				// The process exits with whatever Environment.ExitCode holds once the dialog is
				// dismissed.
				Environment.Exit(Environment.ExitCode);
			}
		}

		private static void OnThreadException(object sender, ThreadExceptionEventArgs ea)
		{
			string text = string.Empty;
			string header = string.Concat(ResourceHost.ResourceLookup.GetString(7770), DateTime.Now.ToString(), ResourceHost.ResourceLookup.GetString(6014));
			Exception ex = ea.Exception;
			if (ex == null)
			{
				text = string.Format(ResourceHost.ResourceLookup.GetString(7972), ea);
			}
			else
			{
				text = string.Format(string.Concat(header, ResourceHost.ResourceLookup.GetString(7836)), ex.GetType().Name, ex.Message, ex.StackTrace);
			}
			MessageBox.Show(text, ResourceHost.ResourceLookup.GetString(8224), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs ea)
		{
			string text = string.Empty;
			// ExceptionObject is typed as object, so a thrown value that is not an Exception takes
			// the null branch and the whole event args are formatted instead.
			Exception ex = ea.ExceptionObject as Exception;
			string header = string.Concat(ResourceHost.ResourceLookup.GetString(8306), DateTime.Now.ToString(), ResourceHost.ResourceLookup.GetString(6014));
			if (ex == null)
			{
				text = string.Format(ResourceHost.ResourceLookup.GetString(8518), ea);
			}
			else
			{
				// Unlike the other two handlers, this format gets only the message and the stack
				// trace, not the type name.
				text = string.Format(string.Concat(header, ResourceHost.ResourceLookup.GetString(8398)), ex.Message, ex.StackTrace);
			}
			MessageBox.Show(text, ResourceHost.ResourceLookup.GetString(8224), MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}
}
