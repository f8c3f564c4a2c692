// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships empty shells that throw):
// only the members CALMEVIK calls; it keeps the points and paints them plainly.
// Series, data points and the collection that really keeps the points.
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Looks shared by a series and its points.</summary>
    public class DataPointCustomProperties : ChartNamedElement
    {
        private Color color = Color.Empty;

        /// <summary>Color of the series, or of one point; empty means the series' (or the palette's) color.</summary>
        public virtual Color Color
        {
            get => color;
            set { color = value; Invalidate(); }
        }

        /// <summary>Stored only.</summary>
        public Color BorderColor { get; set; } = Color.Empty;

        /// <summary>Stored only.</summary>
        public string CustomProperties { get; set; } = string.Empty;

        /// <summary>Whether the series gets an entry in its legend.</summary>
        public bool IsVisibleInLegend { get; set; } = true;
    }

    /// <summary>A series of data points, drawn in one chart area.</summary>
    public class Series : DataPointCustomProperties
    {
        private SeriesChartType chartType = SeriesChartType.Column;
        private int yValuesPerPoint = 1;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public DataPointCollection Points { get; }

        /// <summary>Name of the chart area the series is drawn in; empty or unknown means the first one.</summary>
        public string ChartArea { get; set; } = string.Empty;

        /// <summary>Name of the legend that lists the series; empty means the first one.</summary>
        public string Legend { get; set; } = string.Empty;

        public SeriesChartType ChartType
        {
            get => chartType;
            set { chartType = value; Invalidate(); }
        }

        /// <summary>Stored only.</summary>
        public ChartValueType XValueType { get; set; } = ChartValueType.Auto;

        /// <summary>Number of Y values each point keeps (1 to 32).</summary>
        public int YValuesPerPoint
        {
            get => yValuesPerPoint;
            set
            {
                if (value < 1 || value > 32)
                    throw new ArgumentOutOfRangeException(nameof(value), "YValuesPerPoint must be between 1 and 32.");
                yValuesPerPoint = value;
            }
        }
    }

    /// <summary>One point of a series: an X value and its Y values.</summary>
    public class DataPoint : DataPointCustomProperties
    {
        private Color color = Color.Empty;

        internal DataPoint(Series series)
        {
            Series = series;
            YValues = new double[series.YValuesPerPoint];
        }

        internal Series Series { get; set; }

        /// <summary>Text set for a non-numeric X value; the point is then placed by its index.</summary>
        internal string AxisLabel { get; set; } = string.Empty;

        public double XValue { get; set; }

        public double[] YValues { get; set; }

        /// <summary>The point's own color, or else its series' color.</summary>
        public override Color Color
        {
            get => color.IsEmpty && Series != null ? Series.Color : color;
            set { color = value; Series?.Invalidate(); }
        }
    }

    /// <summary>The points of a series.</summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>Adds a point and returns its index. A string X value becomes the point's label
        /// (X value 0, placed by index); Y values may be numbers, dates or numeric strings.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            var point = new DataPoint(series);
            SetValues(point, xValue, yValue);
            Add(point);
            return Count - 1;
        }

        /// <summary>Replaces the points by pairs taken from the X values and each list of Y values.</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            if (yValues == null || yValues.Length == 0)
                throw new ArgumentNullException(nameof(yValues));
            if (yValues.Length > series.YValuesPerPoint)
                throw new ArgumentOutOfRangeException(nameof(yValues), "More Y values than the series' YValuesPerPoint.");
            if (xValue is string)
                throw new ArgumentException("X values cannot be bound to a string.", nameof(xValue));

            var xs = xValue?.GetEnumerator();
            var ys = new IEnumerator[yValues.Length];
            for (int i = 0; i < ys.Length; i++)
            {
                if (yValues[i] == null || yValues[i] is string)
                    throw new ArgumentException("Y values must be a list of values.", nameof(yValues));
                ys[i] = yValues[i].GetEnumerator();
            }

            var points = new Collection<DataPoint>();
            while (true)
            {
                bool hasY = true;
                foreach (var y in ys)
                    hasY &= y.MoveNext();
                bool hasX = xs != null && xs.MoveNext();
                if (!hasY && !hasX)
                    break;
                if (!hasY || (xs != null && !hasX))
                    throw new ArgumentOutOfRangeException(nameof(xValue), "The number of X values and Y values differ.");

                var yObjects = new object[ys.Length];
                for (int i = 0; i < ys.Length; i++)
                    yObjects[i] = ys[i].Current;
                var point = new DataPoint(series);
                SetValues(point, hasX ? xs.Current : null, yObjects);
                points.Add(point);
            }

            Items.Clear();
            foreach (var point in points)
                Items.Add(point);
            series.Invalidate();
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            item.Series = series;
            base.InsertItem(index, item);
            series.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Invalidate();
        }

        private static void SetValues(DataPoint point, object xValue, object[] yValues)
        {
            if (yValues == null || yValues.Length == 0)
                throw new ArgumentNullException(nameof(yValues));
            if (yValues.Length > point.YValues.Length)
                throw new ArgumentOutOfRangeException(nameof(yValues), "More Y values than the series' YValuesPerPoint.");

            if (xValue is string label)
                point.AxisLabel = label;
            else
                point.XValue = ToDouble(xValue);

            for (int i = 0; i < yValues.Length; i++)
            {
                if (yValues[i] is string text)
                {
                    if (!double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out double y) &&
                        !double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out y))
                        throw new ArgumentException("The Y value '" + text + "' is not a number.");
                    point.YValues[i] = y;
                }
                else
                {
                    point.YValues[i] = ToDouble(yValues[i]);
                }
            }
        }

        private static double ToDouble(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _:
                    return 0.0;
                case DateTime time:
                    return time.ToOADate();
                case IConvertible number:
                    return number.ToDouble(CultureInfo.InvariantCulture);
                default:
                    throw new ArgumentException("Data points do not take values of type " + value.GetType() + ".");
            }
        }
    }
}
