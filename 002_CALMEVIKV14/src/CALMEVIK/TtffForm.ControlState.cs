using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CALMEVIK
{
	public partial class TtffForm : Form
	{
		private sealed class ButtonEnableState
		{
			public Button btn;

			public bool enabled;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Apply()
			{
				SetControlEnabled(btn, enabled);
			}
		}

		private sealed class OptionsEnabledState
		{
			public TtffForm owner;

			public bool enabled;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Apply()
			{
				SetControlEnabled(owner.radioRuns10, enabled);
				SetControlEnabled(owner.runCountTextBox, enabled);
				SetControlEnabled(owner.radioRuns20, enabled);
				SetControlEnabled(owner.radioRuns50, enabled);
				SetControlEnabled(owner.radioRuns100, enabled);
				SetControlEnabled(owner.radioRuns1000, enabled);
				SetControlEnabled(owner.radioCold, enabled);
				SetControlEnabled(owner.radioWarm, enabled);
				SetControlEnabled(owner.radioHot, enabled);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetClientSize(object form, Size size)
		{
			((Form)form).ClientSize = size;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetResourceObject(object resourceManager, object name)
		{
			return ((System.Resources.ResourceManager)resourceManager).GetObject((string)name);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetIcon(object form, object icon)
		{
			((Form)form).Icon = (Icon)icon;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddFormClosingHandler(object form, object handler)
		{
			((Form)form).FormClosing += (FormClosingEventHandler)handler;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void AddLoadHandler(object form, object handler)
		{
			((Form)form).Load += (EventHandler)handler;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void PerformLayoutOnControl(object control)
		{
			((Control)control).PerformLayout();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void ResumeLayoutOnControl(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double FloorValue(double value)
		{
			return System.Math.Floor(value);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static double[] ToDoubleArray(object list)
		{
			return ((List<double>)list).ToArray();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal ToDecimal(int value)
		{
			return (decimal)value;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal DivideDecimal(decimal left, decimal right)
		{
			return left / right;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal MultiplyDecimal(decimal left, decimal right)
		{
			return left * right;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static decimal RoundDecimal(decimal value, int decimals)
		{
			return System.Math.Round(value, decimals);
		}
	}
}
