/*
 * Adds chart behaviour to the Track form: checkbox handlers show or hide named series on the
 * satellite chart and the DOP chart, and a set of static one-line helpers wraps Windows Forms and
 * chart calls. Each toggle looks up its series by a name from the resource table. It then passes
 * that series and a color to SetPointColor: transparent when the checkbox is cleared, a fixed
 * color when it is checked. The helpers take loosely typed object arguments and cast them inside,
 * so a wrong argument type fails at run time with InvalidCastException instead of at compile time.
 */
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
		/// <summary>
		/// Chooses the color for the visible-satellites series on satelliteChart from
		/// visibleSatellitesCheckBox. Unchecked gives transparent, which leaves the points drawn
		/// but unseen; checked gives red. The series comes from the Series collection indexed by
		/// name, so the resource string must match a series name added to satelliteChart.
		/// </summary>
		private void ToggleVisibleSatellitesSeries()
		{
			// IsActive returns true, so this guard always passes and the color is always applied.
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

		/// <summary>
		/// Same pattern as the visible-satellites toggle on the same chart, driven by
		/// usedSatellitesCheckBox, with blue as the shown color. Red and blue keep the two
		/// satellite series apart when both are visible.
		/// </summary>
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

		/// <summary>
		/// Toggles the PDOP series on dopChart: transparent when pdopCheckBox is cleared, red when
		/// checked. PDOP, HDOP and VDOP share dopChart and are told apart by their
		/// resource-supplied series names and their shown colors of red, blue and green.
		/// </summary>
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

		/// <summary>
		/// Toggles the HDOP series on dopChart from hdopCheckBox, using blue when it is shown.
		/// </summary>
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

		/// <summary>
		/// Toggles the VDOP series on dopChart from vdopCheckBox, using green when it is shown.
		/// </summary>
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

		/// <summary>
		/// Runs ModuleInitializer.Initialize. NoInlining, used on every helper here, keeps each
		/// helper a separate method rather than letting the JIT merge it into its caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunStartup()
		{
			InitSupport.ModuleInitializer.Initialize();
		}

		/// <summary>
		/// Returns true on every call, because 1 != 0 is a constant true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsActive()
		{
			return 1 != 0;
		}

		/// <summary>
		/// Returns false on every call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsDisabled()
		{
			return false;
		}

		/// <summary>
		/// Looks up a string by integer id through ResourceLookup. The toggles above use it to get
		/// their series names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetString(int id)
		{
			return ResourceHost.ResourceLookup.GetString(id);
		}

		/// <summary>
		/// Returns the chart's SeriesCollection as object. Callers cast it back to SeriesCollection
		/// before they index it by name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetSeries(object chart)
		{
			return ((Chart)chart).Series;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPoints(object series)
		{
			return ((Series)series).Points;
		}

		/// <summary>
		/// Binds a point collection with DataBindXY. xValues must be an IEnumerable, and yValues
		/// must be an array of IEnumerable with one entry for each Y value per point. A
		/// single-value series therefore passes a one-element array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindDataXY(object points, object xValues, object yValues)
		{
			((DataPointCollection)points).DataBindXY((System.Collections.IEnumerable)xValues, (System.Collections.IEnumerable[])yValues);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void HideControl(object control)
		{
			((Control)control).Hide();
		}

		/// <summary>
		/// Sets Cancel on a CancelEventArgs, such as the one a FormClosing handler receives.
		/// Passing true stops the pending action.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetCancel(object args, bool cancel)
		{
			((CancelEventArgs)args).Cancel = cancel;
		}

		/// <summary>
		/// Returns the control's width in pixels. GetHeight below does the same for height.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetWidth(object control)
		{
			return ((Control)control).Width;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetHeight(object control)
		{
			return ((Control)control).Height;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetWidth(object control, int value)
		{
			((Control)control).Width = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetHeight(object control, int value)
		{
			((Control)control).Height = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLocation(object control, Point location)
		{
			((Control)control).Location = location;
		}

		/// <summary>
		/// Runs the delegate on the thread that owns the control's handle and blocks until it
		/// returns. It hands back the delegate's return value, or null for a void delegate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object InvokeDelegate(object control, object method)
		{
			return ((Control)control).Invoke((Delegate)method);
		}

		/// <summary>
		/// Calls GarbageCollection.ClearMemory with no arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ReleaseMemory()
		{
			GarbageCollection.ClearMemory();
		}

		/// <summary>
		/// Disposes any IDisposable passed in. An object that does not implement the interface
		/// throws InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Calls the protected Dispose(bool) of the Track instance. Passing true also releases
		/// managed components.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeForm(object form, bool disposing)
		{
			((Track)form).Dispose(disposing);
		}

		/// <summary>
		/// Maps an integer metadata token to a RuntimeTypeHandle through MetadataTokenResolver.
		/// ResolveType can then turn that handle into a Type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return TokenSupport.MetadataTokenResolver.ResolveTypeHandle(token);
		}

		/// <summary>
		/// Turns a RuntimeTypeHandle into its Type. A default handle yields null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type ResolveType(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		/// <summary>
		/// Calls BeginInit on an ISupportInitialize component, such as a chart. It should be paired
		/// with a later EndInit, or the component stays in its initialising state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BeginInitialize(object component)
		{
			((ISupportInitialize)component).BeginInit();
		}

		/// <summary>
		/// Suspends layout on the control. Layout stays suspended until ResumeLayout is called, so
		/// changes to size and location made in between are applied in one pass.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAnchor(object control, AnchorStyles anchor)
		{
			((Control)control).Anchor = anchor;
		}

		/// <summary>
		/// Returns the fully transparent color that the toggles use to hide a series.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetTransparentColor()
		{
			return Color.Transparent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBackColor(object control, Color color)
		{
			((Control)control).BackColor = color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWhiteSmokeColor()
		{
			return Color.WhiteSmoke;
		}

		/// <summary>
		/// Sets the color of the chart's outer border line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderlineColor(object chart, Color color)
		{
			((Chart)chart).BorderlineColor = color;
		}

		/// <summary>
		/// Returns the X axis of a ChartArea. GetMajorGrid, GetMinorGrid and SetGridLineColor can
		/// then be chained on it to color grid lines.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisX(object chartArea)
		{
			return ((ChartArea)chartArea).AxisX;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMajorGrid(object axis)
		{
			return ((Axis)axis).MajorGrid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetGridLineColor(object grid, Color color)
		{
			((Grid)grid).LineColor = color;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetMinorGrid(object axis)
		{
			return ((Axis)axis).MinorGrid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAxisY(object chartArea)
		{
			return ((ChartArea)chartArea).AxisY;
		}

		/// <summary>
		/// Turns automatic label fitting on or off for an axis. When it is on, the chart may change
		/// label font size or angle to fit the labels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLabelAutoFit(object axis, bool value)
		{
			((Axis)axis).IsLabelAutoFit = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartAreaBackColor(object chartArea, Color color)
		{
			((ChartArea)chartArea).BackColor = color;
		}

		/// <summary>
		/// Names a chart element such as a ChartArea, Series or Legend. The name argument must be a
		/// string. Series refer to areas and legends by these names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetElementName(object element, object name)
		{
			((ChartNamedElement)element).Name = (string)name;
		}

		/// <summary>
		/// Returns a ChartArea's ElementPosition. Its X, Y, Width and Height are percentages of the
		/// chart, not pixels; a Width of 50, for example, is half the chart's width.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAreaPosition(object chartArea)
		{
			return ((ChartArea)chartArea).Position;
		}

		/// <summary>
		/// Sets Auto on an ElementPosition. When Auto is true, the chart places the element itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoPosition(object elementPosition, bool value)
		{
			((ElementPosition)elementPosition).Auto = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionHeight(object elementPosition, float value)
		{
			((ElementPosition)elementPosition).Height = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionWidth(object elementPosition, float value)
		{
			((ElementPosition)elementPosition).Width = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChartAreas(object chart)
		{
			return ((Chart)chart).ChartAreas;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendAlignment(object legend, StringAlignment alignment)
		{
			((Legend)legend).Alignment = alignment;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendDocking(object legend, Docking docking)
		{
			((Legend)legend).Docking = docking;
		}

		/// <summary>
		/// Returns the legend's ElementPosition, which SetPositionX, SetPositionY and the size
		/// setters then adjust in percent units.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLegendPosition(object legend)
		{
			return ((Legend)legend).Position;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionX(object elementPosition, float value)
		{
			((ElementPosition)elementPosition).X = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPositionY(object elementPosition, float value)
		{
			((ElementPosition)elementPosition).Y = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetLegends(object chart)
		{
			return ((Chart)chart).Legends;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMargin(object control, Padding padding)
		{
			((Control)control).Margin = padding;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetPadding(object control, Padding padding)
		{
			((Control)control).Padding = padding;
		}

		/// <summary>
		/// Builds an opaque color with alpha fixed at 255. Each component must be between 0 and
		/// 255, otherwise Color.FromArgb throws ArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color CreateColor(int red, int green, int blue)
		{
			return Color.FromArgb(red, green, blue);
		}

		/// <summary>
		/// Casts to DataPointCustomProperties, the base of both Series and DataPoint, so this
		/// helper colors the border of either one.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetBorderColor(object point, Color color)
		{
			((DataPointCustomProperties)point).BorderColor = color;
		}

		/// <summary>
		/// Assigns a series to a chart area by name. The name must match an area in the chart's
		/// ChartAreas collection.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesChartArea(object series, object chartAreaName)
		{
			((Series)series).ChartArea = (string)chartAreaName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesChartType(object series, SeriesChartType chartType)
		{
			((Series)series).ChartType = chartType;
		}

		/// <summary>
		/// Hides or shows a series or point in the legend. Like SetBorderColor, it accepts either a
		/// series or a point.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVisibleInLegend(object point, bool value)
		{
			((DataPointCustomProperties)point).IsVisibleInLegend = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSeriesLegend(object series, object legendName)
		{
			((Series)series).Legend = (string)legendName;
		}

		/// <summary>
		/// Sets how X values are interpreted, for example as numbers or as date-time values, which
		/// changes how the X axis labels them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetXValueType(object series, ChartValueType valueType)
		{
			((Series)series).XValueType = valueType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetChartSize(object chart, Size size)
		{
			((Chart)chart).Size = size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabIndex(object control, int tabIndex)
		{
			((Control)control).TabIndex = tabIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetText(object control, object text)
		{
			((Control)control).Text = (string)text;
		}

		/// <summary>
		/// Adds a control to a ControlCollection, which makes the collection's owner its parent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object controls, object control)
		{
			((Control.ControlCollection)controls).Add((Control)control);
		}

		/// <summary>
		/// Selects a tab by index. An index below -1 or past the last tab throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetSelectedTabIndex(object tabControl, int index)
		{
			((TabControl)tabControl).SelectedIndex = index;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetControlSize(object control, Size size)
		{
			((Control)control).Size = size;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageLocation(object tabPage, Point location)
		{
			((TabPage)tabPage).Location = location;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabPageIndex(object tabPage, int tabIndex)
		{
			((TabPage)tabPage).TabIndex = tabIndex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetVisualStyleBackColor(object tabPage, bool value)
		{
			((TabPage)tabPage).UseVisualStyleBackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoSize(object control, bool value)
		{
			((Control)control).AutoSize = value;
		}

		/// <summary>
		/// Sets text alignment on a Label. It throws InvalidCastException for any other control
		/// type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTextAlign(object label, ContentAlignment alignment)
		{
			((Label)label).TextAlign = alignment;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFont(object control, object font)
		{
			((Control)control).Font = (Font)font;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetCornflowerBlueColor()
		{
			return Color.CornflowerBlue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetForeColor(object control, Color color)
		{
			((Control)control).ForeColor = color;
		}

		/// <summary>
		/// Turns automatic text fitting on or off for the legend. When it is on, the legend may
		/// shrink its font to fit its items.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetLegendTextAutoFit(object legend, bool value)
		{
			((Legend)legend).IsTextAutoFit = value;
		}

		/// <summary>
		/// Returns red, the color used to show the visible-satellites and PDOP series.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetRedColor()
		{
			return Color.Red;
		}
	}
}
