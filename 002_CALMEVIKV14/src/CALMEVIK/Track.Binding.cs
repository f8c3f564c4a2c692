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
        internal static void SetPointColor(object e, Color o) => ((DataPointCustomProperties)e).Color = o;

        internal static void SetPointCustomProperties(object e, object o) => ((DataPointCustomProperties)e).CustomProperties = (string)o;

        internal static Color GetBlueColor() => Color.Blue;

        internal static void SetCheckBoxChecked(object e, bool o) => ((CheckBox)e).Checked = o;

        internal static void SetCheckBoxState(object e, CheckState o) => ((CheckBox)e).CheckState = o;

        internal static void SetUseVisualStyleBackColor(object e, bool o) => ((ButtonBase)e).UseVisualStyleBackColor = o;

        internal static void AddCheckedChangedHandler(object e, object o) => ((CheckBox)e).CheckedChanged += (EventHandler)o;

        internal static void SetSeriesYValuesPerPoint(object e, int o) => ((Series)e).YValuesPerPoint = o;

        internal static Color GetGreenColor() => Color.Green;

        internal static void SetTimerEnabled(object e, bool o) => ((System.Windows.Forms.Timer)e).Enabled = o;

        internal static void SetTimerInterval(object e, int o) => ((System.Windows.Forms.Timer)e).Interval = o;

        internal static void AddTimerTickHandler(object e, object o) => ((System.Windows.Forms.Timer)e).Tick += (EventHandler)o;

        internal static void SetAutoScaleDimensions(object e, SizeF o) => ((ContainerControl)e).AutoScaleDimensions = o;

        internal static void SetAutoScaleMode(object e, AutoScaleMode o) => ((ContainerControl)e).AutoScaleMode = o;

        internal static void SetClientSize(object e, Size o) => ((Form)e).ClientSize = o;

        internal static object GetControls(object e) => ((Control)e).Controls;

        internal static object GetResourceObject(object e, object o) => ((ResourceManager)e).GetObject((string)o);

        internal static void SetIcon(object e, object o) => ((Form)e).Icon = (Icon)o;

        internal static void SetStartPosition(object e, FormStartPosition o) => ((Form)e).StartPosition = o;

        internal static void AddFormClosingHandler(object e, object o) => ((Form)e).FormClosing += (FormClosingEventHandler)o;

        internal static void AddLoadHandler(object e, object o) => ((Form)e).Load += (EventHandler)o;

        internal static void AddResizeHandler(object e, object o) => ((Control)e).Resize += (EventHandler)o;

        internal static void FinishInitialization(object e) => ((ISupportInitialize)e).EndInit();

        internal static void ResumeControlLayout(object e, bool o) => ((Control)e).ResumeLayout(o);

        internal static void ApplyControlLayout(object e) => ((Control)e).PerformLayout();

        internal static bool IsCheckBoxChecked(object e) => ((CheckBox)e).Checked;

        private sealed class LocationUpdate
        {
            public Track TrackForm;
            public Dictionary<int, string> location_RMCUTC;
            public Dictionary<int, double> location_Altitude;
            public Dictionary<int, double> location_Speed;
            public Dictionary<int, double> location_PDOP;
            public Dictionary<int, double> location_HDOP;
            public Dictionary<int, double> location_VDOP;
            public Dictionary<int, double> location_ViewSattleliteNumb;
            public Dictionary<int, double> location_UsedSattleliteNumb;

            public void BindSeriesData()
            {
                TrackForm.altitudeChart.Series[GetString(6750)].Points.DataBindXY(location_RMCUTC.Values, location_Altitude.Values);
                TrackForm.speedChart.Series[GetString(8618)].Points.DataBindXY(location_RMCUTC.Values, location_Speed.Values);
                TrackForm.satelliteChart.Series[GetString(8638)].Points.DataBindXY(location_RMCUTC.Values, location_ViewSattleliteNumb.Values);
                TrackForm.satelliteChart.Series[GetString(9186)].Points.DataBindXY(location_RMCUTC.Values, location_UsedSattleliteNumb.Values);
                TrackForm.dopChart.Series[GetString(280)].Points.DataBindXY(location_RMCUTC.Values, location_PDOP.Values);
                TrackForm.dopChart.Series[GetString(292)].Points.DataBindXY(location_RMCUTC.Values, location_HDOP.Values);
                TrackForm.dopChart.Series[GetString(304)].Points.DataBindXY(location_RMCUTC.Values, location_VDOP.Values);
            }
        }
    }
}

#pragma warning restore 1591
