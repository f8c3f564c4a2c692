/*
 * Holds the choice lists and current values for the setting groups. comSetInfo stores fixed lists
 * (serial ports, baud rates, parity, data bits, stop bits, commands, and rates with a USB entry),
 * and baseSetItemsIndex maps a group and item position to one of them. iniFileSectionArray gives
 * each item's section name, and setFileSectionArray holds its value at the same position. Storing
 * a value in the channel group rebuilds iChannelSelectList.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;

namespace LC79_L89Program
{
	public class SetInfoClass
	{
		/// <summary>
		/// Lists chosen through baseSetItemsIndex entries; entry 0 is the serial port list, read
		/// again on demand.
		/// </summary>
		private string[][] comSetInfo;
		private string[][] iniFileSectionArray;
		private string[][] setFileSectionArray;
		/// <summary>
		/// Per group, the comSetInfo list for each item position; -1, or a position past the end,
		/// means the item has no list.
		/// </summary>
		private int[][] baseSetItemsIndex;
		/// <summary>
		/// Item count per group, taken from the section name arrays: 8, 7 and 7.
		/// </summary>
		public int[] iEachGraoupNum;
		/// <summary>
		/// 1-based positions of the non-empty values among the first setChannelNum entries of the
		/// channel group.
		/// </summary>
		public List<int> iChannelSelectList;
		public int setChannelNum;
		public DLOrUpgrateType DlOrUgTp;
		public string DlOrUgToolName;
		public SetInfoClass()
		{
			comSetInfo = new string[7][];
			iniFileSectionArray = new string[Enum.GetNames(typeof(SetGroupType)).Length][];
			setFileSectionArray = new string[Enum.GetNames(typeof(SetGroupType)).Length][];
			baseSetItemsIndex = new int[Enum.GetNames(typeof(SetGroupType)).Length][];
			iEachGraoupNum = new int[Enum.GetNames(typeof(SetGroupType)).Length];
			iChannelSelectList = new List<int>();
			this.setChannelNum = 4;
			this.DlOrUgTp = DLOrUpgrateType.SetDownLoadServer;
			this.DlOrUgToolName = "DlOrUg";
			this.comSetInfo[0] = SerialPort.GetPortNames();
			this.comSetInfo[1] = new string[]
			{
				"9600",
				"115200",
				"230400",
				"345600",
				"380400",
				"460800",
				"500000",
				"576000",
				"921600"
			};
			this.comSetInfo[2] = new string[]
			{
				"None",
				"Even",
				"Odd"
			};
			this.comSetInfo[3] = new string[]
			{
				"5",
				"6",
				"7",
				"8",
				"9"
			};
			this.comSetInfo[4] = new string[]
			{
				"1",
				"1.5",
				"2",
				"5",
				"10"
			};
			this.comSetInfo[5] = new string[]
			{
				"Batch Convert",
				"Read Work Or Last Bin",
				"DOS_BurnID",
				"Load AppxBoot Bin",
				"SetNVMAttribute",
				"ReadNVMAttribute",
				"AttributeToRam",
				"AttributeToNVM",
				"StartDownload",
				"EraseRam",
				"Set Select Sectors",
				"Select Default Param",
				"ReBoot",
				"FlashCheck",
				"Load Bin",
				"Save Bin"
			};
			this.comSetInfo[6] = new string[]
			{
				"USB_HighSpeed(460800)",
				"9600",
				"115200",
				"230400",
				"345600",
				"380400",
				"460800",
				"500000",
				"576000",
				"921600"
			};
			this.iniFileSectionArray[0] = new string[]
			{
				"Flash_Loca File",
				"DownLoad_Locat",
				"Net Set",
				"Options",
				"Net Status",
				"CFS_COMM_ADRS",
				"Range          [ ToInternalFlash ]",
				"Range          [ (hex)FromAdr,  ToAdr ]"
			};
			this.iniFileSectionArray[1] = new string[]
			{
				"Select InputComPortNname",
				"Select InputComPortBandRate",
				"Select InputComPortParity",
				"Select InputComPortDataBit",
				"Select InputComPortStopBit",
				"Select CommandSelect",
				"Select ALF FilePath"
			};
			this.iniFileSectionArray[2] = new string[]
			{
				"FORM",
				"TO",
				"At the address",
				"To the address",
				"CheckSum",
				"File Path",
				"Select SelectSectorsMethod"
			};
			// Values are parallel to the section names and start out null.
			this.setFileSectionArray[0] = new string[this.iniFileSectionArray[0].Length];
			this.setFileSectionArray[1] = new string[this.iniFileSectionArray[1].Length];
			this.setFileSectionArray[2] = new string[this.iniFileSectionArray[2].Length];
			// Group 0 items 0 to 4 use the lists at 1, 6, 2, 3 and 4; its last three items have no
			// list.
			this.baseSetItemsIndex[0] = new int[]
			{
				1,
				6,
				2,
				3,
				4,
				-1,
				-1,
				-1
			};
			this.baseSetItemsIndex[1] = new int[]
			{
				0
			};
			this.baseSetItemsIndex[2] = new int[]
			{
				5
			};
			this.iEachGraoupNum[0] = this.iniFileSectionArray[0].Length;
			this.iEachGraoupNum[1] = this.iniFileSectionArray[1].Length;
			this.iEachGraoupNum[2] = this.iniFileSectionArray[2].Length;
		}
		public string[] GetComboxItems(SetGroupType mySetListIndex, int iSetItemIndex)
		{
			// For group 0, item 1 returns comSetInfo[6]; item 5 returns null because its entry is
			// -1, and item 9 returns null because the group has only 8 entries.
			if (this.baseSetItemsIndex[(int)mySetListIndex].Length > iSetItemIndex && this.baseSetItemsIndex[(int)mySetListIndex][iSetItemIndex] >= 0)
			{
				if (mySetListIndex == SetGroupType.SetList_Channel && iSetItemIndex == 0)
				{
					// Port names are read again here so ports added after construction are listed.
					this.comSetInfo[0] = SerialPort.GetPortNames();
				}
				return this.comSetInfo[this.baseSetItemsIndex[(int)mySetListIndex][iSetItemIndex]];
			}
			return null;
		}
		public string GetINISectionStr(SetGroupType mySetListIndex, int iSetItemIndex)
		{
			if (this.iniFileSectionArray[(int)mySetListIndex].Length > iSetItemIndex)
			{
				return this.iniFileSectionArray[(int)mySetListIndex][iSetItemIndex];
			}
			return null;
		}
		public bool SetSectionValStr(SetGroupType mySetListIndex, int iSetItemIndex, string strVal)
		{
			if (this.setFileSectionArray[(int)mySetListIndex].Length > iSetItemIndex)
			{
				this.setFileSectionArray[(int)mySetListIndex][iSetItemIndex] = strVal;
				if (mySetListIndex == SetGroupType.SetList_Channel)
				{
					// A new list replaces the old one, so a reference taken earlier keeps the
					// previous selection.
					this.iChannelSelectList = new List<int>();
					// Values COM3, empty, COM5 and null in the first four slots give [1, 3].
					for (int i = 0; i < this.setFileSectionArray[(int)mySetListIndex].Length && i < this.setChannelNum; i++)
					{
						if (!string.IsNullOrEmpty(this.setFileSectionArray[(int)mySetListIndex][i]))
						{
							this.iChannelSelectList.Add(i + 1);
						}
					}
				}
				return true;
			}
			return false;
		}
		public string GetSectionValStr(SetGroupType mySetListIndex, int iSetItemIndex)
		{
			// Null comes back both for a position past the end and for an item never set.
			if (this.setFileSectionArray[(int)mySetListIndex].Length > iSetItemIndex)
			{
				return this.setFileSectionArray[(int)mySetListIndex][iSetItemIndex];
			}
			return null;
		}
	}
}
