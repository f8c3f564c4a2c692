/*
 * Adds to the Track form a set of static helpers that each cast an untyped argument to a Windows
 * Forms or charting type and then set a property, attach a handler, or read a value. A cast to the
 * wrong type throws InvalidCastException at the call. LocationUpdate keeps per-fix values in
 * int-keyed dictionaries and binds them to the form's altitude, speed, satellite and DOP charts.
 * Every series uses the RMC UTC strings as its X values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;

#pragma warning disable 1591

namespace CALMEVIK
{
    public partial class Track : Form
    {
        /// <summary>
        /// DataPointCustomProperties is the base of both DataPoint and Series, so this accepts
        /// either one.
        /// </summary>
        internal static void SetPointColor(object point, Color color) => ((DataPointCustomProperties)point).Color = color;

        /// <summary>
        /// The value is cast to string, so anything other than a string or null throws
        /// InvalidCastException.
        /// </summary>
        internal static void SetPointCustomProperties(object point, object properties) => ((DataPointCustomProperties)point).CustomProperties = (string)properties;

        internal static Color GetBlueColor() => Color.Blue;

        internal static void SetCheckBoxChecked(object checkBox, bool value) => ((CheckBox)checkBox).Checked = value;

        internal static void SetCheckBoxState(object checkBox, CheckState state) => ((CheckBox)checkBox).CheckState = state;

        /// <summary>
        /// ButtonBase covers Button, CheckBox and RadioButton alike.
        /// </summary>
        internal static void SetUseVisualStyleBackColor(object button, bool value) => ((ButtonBase)button).UseVisualStyleBackColor = value;

        /// <summary>
        /// Each call adds another subscription, so registering the same handler twice runs it twice
        /// on every change.
        /// </summary>
        internal static void AddCheckedChangedHandler(object checkBox, object handler) => ((CheckBox)checkBox).CheckedChanged += (EventHandler)handler;

        internal static void SetSeriesYValuesPerPoint(object series, int count) => ((Series)series).YValuesPerPoint = count;

        internal static Color GetGreenColor() => Color.Green;

        internal static void SetTimerEnabled(object timer, bool value) => ((System.Windows.Forms.Timer)timer).Enabled = value;

        /// <summary>
        /// The Windows Forms timer takes milliseconds and rejects values below one.
        /// </summary>
        internal static void SetTimerInterval(object timer, int interval) => ((System.Windows.Forms.Timer)timer).Interval = interval;

        internal static void AddTimerTickHandler(object timer, object handler) => ((System.Windows.Forms.Timer)timer).Tick += (EventHandler)handler;

        internal static void SetAutoScaleDimensions(object containerControl, SizeF dimensions) => ((ContainerControl)containerControl).AutoScaleDimensions = dimensions;

        internal static void SetAutoScaleMode(object containerControl, AutoScaleMode mode) => ((ContainerControl)containerControl).AutoScaleMode = mode;

        internal static void SetClientSize(object form, Size size) => ((Form)form).ClientSize = size;

        internal static object GetControls(object control) => ((Control)control).Controls;

        /// <summary>
        /// ResourceManager.GetObject returns null for an unknown name, and SetIcon then accepts
        /// that null without complaint.
        /// </summary>
        internal static object GetResourceObject(object resourceManager, object name) => ((ResourceManager)resourceManager).GetObject((string)name);

        internal static void SetIcon(object form, object icon) => ((Form)form).Icon = (Icon)icon;

        internal static void SetStartPosition(object form, FormStartPosition startPosition) => ((Form)form).StartPosition = startPosition;

        internal static void AddFormClosingHandler(object form, object handler) => ((Form)form).FormClosing += (FormClosingEventHandler)handler;

        internal static void AddLoadHandler(object form, object handler) => ((Form)form).Load += (EventHandler)handler;

        internal static void AddResizeHandler(object control, object handler) => ((Control)control).Resize += (EventHandler)handler;

        /// <summary>
        /// Throws if the component does not implement ISupportInitialize.
        /// </summary>
        internal static void FinishInitialization(object component) => ((ISupportInitialize)component).EndInit();

        internal static void ResumeControlLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);

        internal static void ApplyControlLayout(object control) => ((Control)control).PerformLayout();

        internal static bool IsCheckBoxChecked(object checkBox) => ((CheckBox)checkBox).Checked;

        /// <summary>
        /// Holds one snapshot of series data for the charts of its TrackForm.
        /// </summary>
        private sealed class LocationUpdate
        {
            public Track TrackForm;
            /// <summary>
            /// Points are paired by position across the Values enumerations, so every dictionary
            /// must hold the same number of entries added in the same order.
            /// </summary>
            public Dictionary<int, string> location_RMCUTC;
            public Dictionary<int, double> location_Altitude;
            public Dictionary<int, double> location_Speed;
            public Dictionary<int, double> location_PDOP;
            public Dictionary<int, double> location_HDOP;
            public Dictionary<int, double> location_VDOP;
            public Dictionary<int, double> location_ViewSattleliteNumb;
            public Dictionary<int, double> location_UsedSattleliteNumb;

            /// <summary>
            /// DataBindXY clears a series' existing points before binding, so each call redraws the
            /// charts from these dictionaries alone.
            /// </summary>
            public void BindSeriesData()
            {
                // Each series is found by a name from GetString, and the chart indexer throws if
                // no series has that name.
                TrackForm.altitudeChart.Series[GetString(6750)].Points.DataBindXY(location_RMCUTC.Values, location_Altitude.Values);
                TrackForm.speedChart.Series[GetString(8618)].Points.DataBindXY(location_RMCUTC.Values, location_Speed.Values);
                // Viewed and used satellite counts share one chart and are stored as double to fit
                // the Y values.
                TrackForm.satelliteChart.Series[GetString(8638)].Points.DataBindXY(location_RMCUTC.Values, location_ViewSattleliteNumb.Values);
                TrackForm.satelliteChart.Series[GetString(9186)].Points.DataBindXY(location_RMCUTC.Values, location_UsedSattleliteNumb.Values);
                // PDOP, HDOP and VDOP are drawn as three series on one chart over the same UTC X
                // values.
                TrackForm.dopChart.Series[GetString(280)].Points.DataBindXY(location_RMCUTC.Values, location_PDOP.Values);
                TrackForm.dopChart.Series[GetString(292)].Points.DataBindXY(location_RMCUTC.Values, location_HDOP.Values);
                TrackForm.dopChart.Series[GetString(304)].Points.DataBindXY(location_RMCUTC.Values, location_VDOP.Values);
            }
        }
    }
}

#pragma warning restore 1591
