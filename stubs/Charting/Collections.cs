// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships empty shells that throw):
// only the members CALMEVIK calls; it keeps the points and paints them plainly.
// The chart's collections of named elements: series, chart areas, legends.
using System.Collections.ObjectModel;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Elements of a chart, reachable by index or by name. An element added without a
    /// name gets the next free one ("Series1", "ChartArea1", ...); names must be unique.</summary>
    public abstract class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart chart;
        private readonly string namePrefix;

        internal ChartNamedElementCollection(Chart chart, string namePrefix)
        {
            this.chart = chart;
            this.namePrefix = namePrefix;
        }

        public T this[string name]
        {
            get
            {
                var item = FindByName(name);
                if (item == null)
                    throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the '" + GetType().Name + "'.", nameof(name));
                return item;
            }
        }

        /// <summary>The element of that name, or null.</summary>
        internal T FindByName(string name)
        {
            foreach (var item in this)
                if (item.Name == name)
                    return item;
            return null;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            if (string.IsNullOrEmpty(item.Name))
            {
                int n = 1;
                while (FindByName(namePrefix + n) != null)
                    n++;
                item.Name = namePrefix + n;
            }
            if (FindByName(item.Name) != null)
                throw new ArgumentException("A chart element with the name '" + item.Name + "' already exists in the '" + GetType().Name + "'.", nameof(item));
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.InvalidateChart();
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart, "Series") { }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart, "ChartArea") { }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart, "Legend") { }
    }
}
