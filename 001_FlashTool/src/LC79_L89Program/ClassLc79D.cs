/*
 * Runs a firmware download for one channel by writing a one-line batch file that starts lc79D.exe
 * with port, rate and image name, then running it. DLClassLc79D drives the sequence: it checks the
 * arguments, copies the image into the tool directory, writes the batch file and picks a runner.
 * Through cmd.exe the output handlers add timestamped lines to strOutList, which DLClassLc79D then
 * scans for the success marker; strOutList is cleared at the start of each call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace LC79_L89Program
{
	public class ClassLc79D
	{
		/// <summary>
		/// Filled by the output and error callbacks, which can run on other threads, hence the
		/// locks.
		/// </summary>
		private List<string> strOutList;
		private string strBinPath;
		private string strSucess;
		private string strError;
		private string strCatchError;
		private readonly string cmdFilePath;
		private readonly string lc79dExeFileName;
		public ClassLc79D(string myBinFile)
		{
			this.strOutList = new List<string>();
			this.strSucess = "End to Send SubFile";
			this.strError = "End to Send SubFile With Error";
			this.strCatchError = "DLClassLc79D With Catch Error";
			// Tool directory under the application base; the image is copied here and the batch
			// file is written and run here.
			this.cmdFilePath = AppDomain.CurrentDomain.BaseDirectory + "AppxPrograme/GNSSDownLoad/";
			this.lc79dExeFileName = "lc79D.exe";
			this.strBinPath = myBinFile;
		}
		/// <summary>
		/// True for null, or for text with none of the characters cmd.exe reads as operators,
		/// quoting, variable expansion or line breaks.
		/// </summary>
		private static bool IsSafeCmdArg(string myArg)
		{
			return myArg == null || myArg.IndexOfAny(new char[] { '&', '|', '<', '>', '^', '%', '"', '\r', '\n' }) < 0;
		}
		public bool DLClassLc79D(bool bWin10, string myPortNo, string myPortRate, int iChannelNo, ref List<string> myOutList)
		{
			try
			{
				this.strOutList.Clear();
				if (!IsSafeCmdArg(myPortNo) || !IsSafeCmdArg(myPortRate) || !IsSafeCmdArg(Path.GetFileName(this.strBinPath)))
				{
					myOutList.Add(this.strError);
					return false;
				}
				// The batch line names the image without a path, so it must sit in the tool
				// directory; the copy overwrites any earlier one.
				if (this.strBinPath != this.cmdFilePath + Path.GetFileName(this.strBinPath))
				{
					File.Copy(this.strBinPath, this.cmdFilePath + Path.GetFileName(this.strBinPath), true);
				}
				// For COM3, 115200 and fw.bin this gives @START /wait lc79D.exe PORT=\\.\COM3
				// RATE=115200 FILE=fw.bin.
				string contents = "@START /wait " + this.lc79dExeFileName + " PORT=\\\\.\\" + myPortNo + " RATE=" + myPortRate + " FILE=" + Path.GetFileName(this.strBinPath);
				string path = this.cmdFilePath + "DownloadCMDTemp_Ch" + iChannelNo.ToString() + ".bat";
				StreamWriter streamWriter = new StreamWriter(path, false);
				streamWriter.Write(contents);
				streamWriter.Close();
				if (bWin10)
				{
					this.PorcessCmdExe(this.cmdFilePath, path);
				}
				else
				{
					// Nothing is captured on this path, so true is returned without looking at any
					// tool output.
					this.ProcessExe(this.cmdFilePath, path);
					return true;
				}
				for (int i = 0; i < this.strOutList.Count; i++)
				{
					// The error marker begins with the success marker, so the second test keeps
					// error lines from counting as success.
					if (this.strOutList[i].Contains(this.strSucess) && !this.strOutList[i].Contains(this.strError))
					{
						myOutList.AddRange(this.strOutList.ToArray());
						myOutList.Add(this.strSucess);
						return true;
					}
				}
				myOutList.AddRange(this.strOutList.ToArray());
				myOutList.Add(this.strError);
				return false;
			}
			catch
			{
				myOutList.Add(this.strCatchError);
				return false;
			}
		}
		public void PorcessCmdExe(string myCmdExe, string myBatFile)
		{
			Process process = Process.Start(new ProcessStartInfo
			{
				WorkingDirectory = Path.GetDirectoryName(this.cmdFilePath),
				FileName = "cmd.exe",
				UseShellExecute = false,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				CreateNoWindow = true
			});
			try
			{
				process.OutputDataReceived += new DataReceivedEventHandler(this.process_OutputDataReceived);
				process.ErrorDataReceived += new DataReceivedEventHandler(this.process_ErrorDataReceived);
				// EXIT after the batch call makes cmd.exe end once the batch returns, which lets
				// WaitForExit return.
				process.StandardInput.WriteLine("\"" + myBatFile + "\"");
				process.StandardInput.WriteLine("EXIT");
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
				process.StandardInput.AutoFlush = true;
				// Without a timeout this also waits for the redirected streams to be read to the
				// end, so strOutList is complete when it is scanned.
				process.WaitForExit();
				process.Close();
			}
			finally
			{
				if (process != null)
				{
					process.Dispose();
				}
			}
		}
		public void ProcessExe(string myCmdExe, string myFileName)
		{
			Process process = new Process();
			process.StartInfo.WorkingDirectory = Path.GetDirectoryName(myCmdExe);
			process.StartInfo.FileName = myFileName;
			process.StartInfo.Arguments = "";
			process.Start();
			process.WaitForExit();
			process.Close();
		}
		private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (null != e.Data)
			{
				lock (this.strOutList)
				{
					// Each line gets a [yyyy-MM-dd HH:mm:ss] prefix and a CRLF ending.
					this.strOutList.Add(DateTime.Now.ToString("'['yyyy'-'MM'-'dd' 'HH':'mm':'ss']'") + e.Data + "\r\n");
				}
			}
		}
		private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (null != e.Data)
			{
				lock (this.strOutList)
				{
					this.strOutList.Add(DateTime.Now.ToString("'['yyyy'-'MM'-'dd' 'HH':'mm':'ss']'") + e.Data + "\r\n");
				}
			}
		}
	}
}
