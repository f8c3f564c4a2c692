using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;

namespace CALMEVIK
{
	public partial class Track : Form
	{
		private void ToggleVisibleSatellitesSeries()
		{
			if (Track.IsActive())
			{
				if (!this.visibleSatellitesCheckBox.Checked)
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.satelliteChart))[Track.GetString(8638)], Track.GetTransparentColor());
				}
				else
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.satelliteChart))[Track.GetString(8638)], Track.GetRedColor());
				}
			}
		}

		private void ToggleUsedSatellitesSeries()
		{
			if (Track.IsActive())
			{
				if (!this.usedSatellitesCheckBox.Checked)
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.satelliteChart))[Track.GetString(9186)], Track.GetTransparentColor());
				}
				else
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.satelliteChart))[Track.GetString(9186)], Track.GetBlueColor());
				}
			}
		}

		private void TogglePdopSeries()
		{
			if (Track.IsActive())
			{
				if (!this.pdopCheckBox.Checked)
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.dopChart))[Track.GetString(280)], Track.GetTransparentColor());
				}
				else
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.dopChart))[Track.GetString(280)], Track.GetRedColor());
				}
			}
		}

		private void ToggleHdopSeries()
		{
			if (Track.IsActive())
			{
				if (!this.hdopCheckBox.Checked)
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.dopChart))[Track.GetString(292)], Track.GetTransparentColor());
				}
				else
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.dopChart))[Track.GetString(292)], Track.GetBlueColor());
				}
			}
		}

		private void ToggleVdopSeries()
		{
			if (Track.IsActive())
			{
				if (!this.vdopCheckBox.Checked)
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.dopChart))[Track.GetString(304)], Track.GetTransparentColor());
				}
				else
				{
					Track.SetPointColor(((SeriesCollection)Track.GetSeries(this.dopChart))[Track.GetString(304)], Track.GetGreenColor());
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunStartup()
		{
			InitSupport.ModuleInitializer.Initialize();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsActive()
		{
			return 1 != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDisabled()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetString(int e)
		{
			return ResourceHost.ResourceLookup.GetString(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSeries(object e)
		{
			return ((Chart)e).Series;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPoints(object e)
		{
			return ((Series)e).Points;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindDataXY(object e, object o, object s)
		{
			((DataPointCollection)e).DataBindXY((System.Collections.IEnumerable)o, (System.Collections.IEnumerable[])s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HideControl(object e)
		{
			((Control)e).Hide();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCancel(object e, bool o)
		{
			((CancelEventArgs)e).Cancel = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetWidth(object e)
		{
			return ((Control)e).Width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetHeight(object e)
		{
			return ((Control)e).Height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetWidth(object e, int o)
		{
			((Control)e).Width = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHeight(object e, int o)
		{
			((Control)e).Height = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLocation(object e, Point o)
		{
			((Control)e).Location = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeDelegate(object e, object o)
		{
			return ((Control)e).Invoke((Delegate)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReleaseMemory()
		{
			GarbageCollection.ClearMemory();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object e)
		{
			((IDisposable)e).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeForm(object e, bool o)
		{
			((Track)e).Dispose(o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return TokenSupport.MetadataTokenResolver.ResolveTypeHandle(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type ResolveType(RuntimeTypeHandle e)
		{
			return Type.GetTypeFromHandle(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInitialize(object e)
		{
			((ISupportInitialize)e).BeginInit();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object e)
		{
			((Control)e).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAnchor(object e, AnchorStyles o)
		{
			((Control)e).Anchor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetTransparentColor()
		{
			return Color.Transparent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object e, Color o)
		{
			((Control)e).BackColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWhiteSmokeColor()
		{
			return Color.WhiteSmoke;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderlineColor(object e, Color o)
		{
			((Chart)e).BorderlineColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisX(object e)
		{
			return ((ChartArea)e).AxisX;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMajorGrid(object e)
		{
			return ((Axis)e).MajorGrid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridLineColor(object e, Color o)
		{
			((Grid)e).LineColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMinorGrid(object e)
		{
			return ((Axis)e).MinorGrid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisY(object e)
		{
			return ((ChartArea)e).AxisY;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelAutoFit(object e, bool o)
		{
			((Axis)e).IsLabelAutoFit = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBackColor(object e, Color o)
		{
			((ChartArea)e).BackColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementName(object e, object o)
		{
			((ChartNamedElement)e).Name = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAreaPosition(object e)
		{
			return ((ChartArea)e).Position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoPosition(object e, bool o)
		{
			((ElementPosition)e).Auto = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionHeight(object e, float o)
		{
			((ElementPosition)e).Height = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionWidth(object e, float o)
		{
			((ElementPosition)e).Width = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreas(object e)
		{
			return ((Chart)e).ChartAreas;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendAlignment(object e, StringAlignment o)
		{
			((Legend)e).Alignment = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendDocking(object e, Docking o)
		{
			((Legend)e).Docking = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLegendPosition(object e)
		{
			return ((Legend)e).Position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionX(object e, float o)
		{
			((ElementPosition)e).X = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionY(object e, float o)
		{
			((ElementPosition)e).Y = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLegends(object e)
		{
			return ((Chart)e).Legends;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMargin(object e, Padding o)
		{
			((Control)e).Margin = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object e, object o)
		{
			((Control)e).Name = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPadding(object e, Padding o)
		{
			((Control)e).Padding = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color CreateColor(int e, int o, int s)
		{
			return Color.FromArgb(e, o, s);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderColor(object e, Color o)
		{
			((DataPointCustomProperties)e).BorderColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesChartArea(object e, object o)
		{
			((Series)e).ChartArea = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesChartType(object e, SeriesChartType o)
		{
			((Series)e).ChartType = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVisibleInLegend(object e, bool o)
		{
			((DataPointCustomProperties)e).IsVisibleInLegend = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesLegend(object e, object o)
		{
			((Series)e).Legend = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetXValueType(object e, ChartValueType o)
		{
			((Series)e).XValueType = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartSize(object e, Size o)
		{
			((Chart)e).Size = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object e, int o)
		{
			((Control)e).TabIndex = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object e, object o)
		{
			((Control)e).Text = (string)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object e, object o)
		{
			((Control.ControlCollection)e).Add((Control)o);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedTabIndex(object e, int o)
		{
			((TabControl)e).SelectedIndex = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlSize(object e, Size o)
		{
			((Control)e).Size = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageLocation(object e, Point o)
		{
			((TabPage)e).Location = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageIndex(object e, int o)
		{
			((TabPage)e).TabIndex = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVisualStyleBackColor(object e, bool o)
		{
			((TabPage)e).UseVisualStyleBackColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object e, bool o)
		{
			((Control)e).AutoSize = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextAlign(object e, ContentAlignment o)
		{
			((Label)e).TextAlign = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFont(object e, object o)
		{
			((Control)e).Font = (Font)o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetCornflowerBlueColor()
		{
			return Color.CornflowerBlue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetForeColor(object e, Color o)
		{
			((Control)e).ForeColor = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendTextAutoFit(object e, bool o)
		{
			((Legend)e).IsTextAutoFit = o;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetRedColor()
		{
			return Color.Red;
		}
	}
}
