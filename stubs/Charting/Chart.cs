// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships empty shells that throw):
// only the members CALMEVIK calls; it keeps the points and paints them plainly.
// The Chart control: keeps its chart areas, series and legends, and paints each series' points as
// lines or columns, scaled to the points.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        // Colors given to series that have none (the real chart's default palette, BrightPastel).
        private static readonly Color[] Palette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
            Color.FromArgb(0, 92, 219), Color.FromArgb(243, 210, 136), Color.FromArgb(80, 99, 129),
            Color.FromArgb(241, 185, 168), Color.FromArgb(224, 131, 10), Color.FromArgb(120, 147, 190),
        };

        private bool initializing;

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Series = new SeriesCollection(this);
            ChartAreas = new ChartAreaCollection(this);
            Legends = new LegendCollection(this);
        }

        public SeriesCollection Series { get; }

        public ChartAreaCollection ChartAreas { get; }

        public LegendCollection Legends { get; }

        /// <summary>Stored only (the real chart draws no border unless a border style is also set).</summary>
        public Color BorderlineColor { get; set; } = Color.White;

        protected override Size DefaultSize => new Size(300, 300);

        public void BeginInit() => initializing = true;

        public void EndInit()
        {
            initializing = false;
            InvalidateChart();
        }

        /// <summary>Repaints soon; safe from any thread.</summary>
        internal void InvalidateChart()
        {
            if (initializing || IsDisposed || !IsHandleCreated)
                return;
            if (InvokeRequired)
            {
                try { BeginInvoke((MethodInvoker)Invalidate); }
                catch (InvalidOperationException) { }
            }
            else
            {
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle rest = ClientRectangle;
            foreach (var legend in Legends)
                rest = PaintLegend(g, legend, rest);

            int autoCount = 0, autoIndex = 0;
            foreach (var area in ChartAreas)
                if (area.Position.Auto)
                    autoCount++;
            foreach (var area in ChartAreas)
            {
                RectangleF r;
                if (area.Position.Auto)
                {
                    float h = (float)rest.Height / autoCount;
                    r = new RectangleF(rest.X, rest.Y + h * autoIndex++, rest.Width, h);
                }
                else
                {
                    // In percent of the space the legends leave (so a legend never covers the axes).
                    var p = area.Position;
                    r = new RectangleF(rest.X + rest.Width * p.X / 100f, rest.Y + rest.Height * p.Y / 100f,
                                       rest.Width * p.Width / 100f, rest.Height * p.Height / 100f);
                }
                PaintArea(g, area, r);
            }
        }

        private ChartArea AreaOf(Series series) =>
            ChartAreas.FindByName(series.ChartArea) ?? (ChartAreas.Count > 0 ? ChartAreas[0] : null);

        private Legend LegendOf(Series series) =>
            Legends.FindByName(series.Legend) ?? (Legends.Count > 0 ? Legends[0] : null);

        private Color ColorOf(Series series) =>
            series.Color.IsEmpty ? Palette[Series.IndexOf(series) % Palette.Length] : series.Color;

        private Color ColorOf(Series series, DataPoint point) =>
            point.Color.IsEmpty ? ColorOf(series) : point.Color;

        // A series whose X values are all 0 (e.g. bound to strings) is placed by index: 1, 2, 3...
        private static bool IsIndexed(Series series)
        {
            foreach (var point in series.Points)
                if (point.XValue != 0)
                    return false;
            return true;
        }

        private static double XOf(Series series, bool indexed, int i) =>
            indexed ? i + 1 : series.Points[i].XValue;

        private Rectangle PaintLegend(Graphics g, Legend legend, Rectangle rest)
        {
            var items = new List<Series>();
            foreach (var series in Series)
                if (series.IsVisibleInLegend && LegendOf(series) == legend)
                    items.Add(series);
            if (items.Count == 0)
                return rest;

            int box = Math.Max(6, Font.Height - 4);
            var widths = new int[items.Count];
            int total = 0, widest = 0;
            for (int i = 0; i < items.Count; i++)
            {
                widths[i] = box + 4 + (int)Math.Ceiling(g.MeasureString(items[i].Name, Font).Width) + 8;
                total += widths[i];
                widest = Math.Max(widest, widths[i]);
            }

            int rowHeight = Font.Height + 4;
            bool horizontal = legend.Docking == Docking.Bottom;
            Rectangle band, box0;
            if (horizontal)
            {
                int h = rowHeight + 4;
                band = new Rectangle(rest.X, rest.Bottom - h, rest.Width, h);
                int x = Align(legend.Alignment, band.X, band.Width, total);
                box0 = new Rectangle(x, band.Y + 2, total, rowHeight);
                rest = new Rectangle(rest.X, rest.Y, rest.Width, rest.Height - h);
            }
            else
            {
                int w = widest + 8;
                band = new Rectangle(rest.Right - w, rest.Y, w, rest.Height);
                int y = Align(legend.Alignment, band.Y, band.Height, rowHeight * items.Count);
                box0 = new Rectangle(band.X + 4, y, widest, rowHeight * items.Count);
                rest = new Rectangle(rest.X, rest.Y, rest.Width - w, rest.Height);
            }

            if (!legend.BackColor.IsEmpty && legend.BackColor.A > 0)
                using (var back = new SolidBrush(legend.BackColor))
                    g.FillRectangle(back, box0);

            int cx = box0.X, cy = box0.Y;
            for (int i = 0; i < items.Count; i++)
            {
                using (var brush = new SolidBrush(ColorOf(items[i])))
                    g.FillRectangle(brush, cx + 2, cy + (rowHeight - box) / 2, box, box);
                using (var text = new SolidBrush(ForeColor))
                    g.DrawString(items[i].Name, Font, text, cx + box + 6, cy + 2);
                if (horizontal)
                    cx += widths[i];
                else
                    cy += rowHeight;
            }
            return rest;
        }

        private static int Align(StringAlignment alignment, int start, int length, int size)
        {
            switch (alignment)
            {
                case StringAlignment.Center: return start + (length - size) / 2;
                case StringAlignment.Far: return start + length - size - 4;
                default: return start + 4;
            }
        }

        private void PaintArea(Graphics g, ChartArea area, RectangleF r)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            if (!area.BackColor.IsEmpty && area.BackColor.A > 0)
                using (var back = new SolidBrush(area.BackColor))
                    g.FillRectangle(back, r);

            var plot = new RectangleF(r.X + 48, r.Y + 10, r.Width - 60, r.Height - 32);
            if (plot.Width < 4 || plot.Height < 4)
                return;

            // The series of this area and the range of their points.
            var list = new List<Series>();
            foreach (var series in Series)
                if (AreaOf(series) == area)
                    list.Add(series);
            double xMin = double.MaxValue, xMax = double.MinValue, yMin = double.MaxValue, yMax = double.MinValue;
            bool anyColumn = false, allIndexed = true;
            Series labelSource = null;
            foreach (var series in list)
            {
                bool indexed = IsIndexed(series);
                allIndexed &= indexed || series.Points.Count == 0;
                if (indexed && labelSource == null && series.Points.Count > 0)
                    labelSource = series;
                anyColumn |= series.ChartType == SeriesChartType.Column;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    double x = XOf(series, indexed, i), y = series.Points[i].YValues[0];
                    xMin = Math.Min(xMin, x);
                    xMax = Math.Max(xMax, x);
                    if (!double.IsNaN(y) && !double.IsInfinity(y))
                    {
                        yMin = Math.Min(yMin, y);
                        yMax = Math.Max(yMax, y);
                    }
                }
            }
            if (xMin > xMax) { xMin = 0; xMax = 1; }
            if (yMin > yMax) { yMin = 0; yMax = 1; }
            if (anyColumn) { xMin -= 0.5; xMax += 0.5; yMin = Math.Min(yMin, 0); yMax = Math.Max(yMax, 0); }
            if (xMax == xMin) { xMin -= 1; xMax += 1; }
            if (yMax == yMin) { yMin -= 1; yMax += 1; }
            double yStep = NiceStep((yMax - yMin) / 5);
            yMin = Math.Floor(yMin / yStep) * yStep;
            yMax = Math.Ceiling(yMax / yStep) * yStep;
            if (!(xMax > xMin) || !(yMax > yMin))
                return;

            float PX(double x) => (float)(plot.X + (x - xMin) / (xMax - xMin) * plot.Width);
            float PY(double y) => (float)(plot.Bottom - (y - yMin) / (yMax - yMin) * plot.Height);

            // Grid lines and labels of the Y axis.
            using (var text = new SolidBrush(ForeColor))
            {
                yStep = NiceStep((yMax - yMin) / 5);
                double firstY = Math.Ceiling(yMin / yStep) * yStep;
                for (int k = 0; k <= 100; k++)
                {
                    double y = firstY + k * yStep;
                    if (y > yMax + yStep * 1e-9)
                        break;
                    float py = PY(y);
                    if (area.AxisY.MajorGrid.Enabled)
                        using (var pen = new Pen(area.AxisY.MajorGrid.LineColor))
                            g.DrawLine(pen, plot.X, py, plot.Right, py);
                    if (area.AxisY.MinorGrid.Enabled && y + yStep / 2 < yMax)
                        using (var pen = new Pen(area.AxisY.MinorGrid.LineColor))
                            g.DrawLine(pen, plot.X, PY(y + yStep / 2), plot.Right, PY(y + yStep / 2));
                    string label = Format(y);
                    var size = g.MeasureString(label, Font);
                    g.DrawString(label, Font, text, plot.X - size.Width - 3, py - size.Height / 2);
                }

                // Grid lines and labels of the X axis: the points' labels (or indexes) for an
                // indexed area, round numbers otherwise.
                double xStep = allIndexed ? 1 : NiceStep((xMax - xMin) / 5);
                double first = Math.Ceiling(xMin / xStep) * xStep;
                if (allIndexed)
                {
                    int count = (int)Math.Floor(xMax - first) + 1;
                    float widest = g.MeasureString("00:00:00", Font).Width + 6;
                    xStep *= Math.Max(1, Math.Ceiling(count * widest / plot.Width));
                }
                for (int k = 0; k <= 100; k++)
                {
                    double x = first + k * xStep;
                    if (x > xMax + xStep * 1e-9)
                        break;
                    float px = PX(x);
                    if (area.AxisX.MajorGrid.Enabled)
                        using (var pen = new Pen(area.AxisX.MajorGrid.LineColor))
                            g.DrawLine(pen, px, plot.Y, px, plot.Bottom);
                    if (area.AxisX.MinorGrid.Enabled && x + xStep / 2 < xMax)
                        using (var pen = new Pen(area.AxisX.MinorGrid.LineColor))
                            g.DrawLine(pen, PX(x + xStep / 2), plot.Y, PX(x + xStep / 2), plot.Bottom);
                    string label = Format(x);
                    int index = (int)Math.Round(x) - 1;
                    if (allIndexed && labelSource != null && index >= 0 && index < labelSource.Points.Count &&
                        labelSource.Points[index].AxisLabel.Length > 0)
                        label = labelSource.Points[index].AxisLabel;
                    var size = g.MeasureString(label, Font);
                    g.DrawString(label, Font, text, px - size.Width / 2, plot.Bottom + 3);
                }
            }
            g.DrawLine(Pens.Black, plot.X, plot.Y, plot.X, plot.Bottom);
            g.DrawLine(Pens.Black, plot.X, plot.Bottom, plot.Right, plot.Bottom);

            // The series.
            GraphicsState state = g.Save();
            g.SetClip(plot);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            int columns = 0, column = 0;
            foreach (var series in list)
                if (series.ChartType == SeriesChartType.Column)
                    columns++;
            foreach (var series in list)
            {
                bool indexed = IsIndexed(series);
                var points = new List<PointF>();
                var kept = new List<DataPoint>();
                for (int i = 0; i < series.Points.Count; i++)
                {
                    double y = series.Points[i].YValues[0];
                    if (double.IsNaN(y) || double.IsInfinity(y))
                        continue;
                    points.Add(new PointF(PX(XOf(series, indexed, i)), PY(y)));
                    kept.Add(series.Points[i]);
                }

                switch (series.ChartType)
                {
                    case SeriesChartType.Column:
                        float unit = (float)(plot.Width / (xMax - xMin) * Spacing(series, indexed));
                        float barWidth = Math.Max(1, unit * 0.8f / columns);
                        float zero = PY(Math.Max(yMin, Math.Min(yMax, 0)));
                        for (int i = 0; i < points.Count; i++)
                        {
                            float left = points[i].X - unit * 0.4f + column * barWidth;
                            float top = Math.Min(points[i].Y, zero);
                            using (var brush = new SolidBrush(ColorOf(series, kept[i])))
                                g.FillRectangle(brush, left, top, barWidth, Math.Max(1, Math.Abs(zero - points[i].Y)));
                        }
                        column++;
                        break;
                    case SeriesChartType.Spline:
                        if (points.Count > 1)
                            using (var pen = new Pen(ColorOf(series), 2))
                                g.DrawCurve(pen, points.ToArray(), 0.5f);
                        break;
                    default: // Line: each segment in the color of the point it ends at.
                        for (int i = 1; i < points.Count; i++)
                            using (var pen = new Pen(ColorOf(series, kept[i]), 2))
                                g.DrawLine(pen, points[i - 1], points[i]);
                        break;
                }

            }
            g.Restore(state);
        }

        // Smallest distance between two X values of a series (1 for an indexed one): the width a column may take.
        private static double Spacing(Series series, bool indexed)
        {
            if (indexed)
                return 1;
            var xs = new List<double>();
            foreach (var point in series.Points)
                xs.Add(point.XValue);
            xs.Sort();
            double spacing = double.MaxValue;
            for (int i = 1; i < xs.Count; i++)
                if (xs[i] > xs[i - 1])
                    spacing = Math.Min(spacing, xs[i] - xs[i - 1]);
            return spacing == double.MaxValue ? 1 : spacing;
        }

        // A round step (1, 2 or 5 times a power of ten) near the given one.
        private static double NiceStep(double rough)
        {
            if (!(rough > 0) || double.IsInfinity(rough))
                return 1;
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double m = rough / power;
            return (m <= 1 ? 1 : m <= 2 ? 2 : m <= 5 ? 5 : 10) * power;
        }

        private static string Format(double value) =>
            Math.Round(value, 9).ToString("G6", CultureInfo.CurrentCulture);
    }
}
