// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships empty shells that throw):
// only the members CALMEVIK calls; it keeps the points and paints them plainly.
// The enumerations, with the values of the real library.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>How a series is drawn. Only the kinds CALMEVIK uses.</summary>
    public enum SeriesChartType
    {
        Line = 3,
        Spline = 4,
        Column = 10,
    }

    /// <summary>Side of the chart a legend sits on.</summary>
    public enum Docking
    {
        Right = 1,
        Bottom = 2,
    }

    /// <summary>Type of a series' X or Y values (stored only).</summary>
    public enum ChartValueType
    {
        Auto = 0,
    }
}
