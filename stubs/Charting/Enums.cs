// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships empty shells that throw):
// only the members CALMEVIK calls; it keeps the points and paints them plainly.
// The enumerations, with the values of the real library.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>How a series is drawn. Only the kinds CALMEVIK uses.</summary>
    public enum SeriesChartType
    {
        Point = 0,
        Line = 3,
        Spline = 4,
        FastLine = 6,
        Column = 10,
    }

    /// <summary>Side of the chart a legend sits on.</summary>
    public enum Docking
    {
        Top = 0,
        Right = 1,
        Bottom = 2,
        Left = 3,
    }

    /// <summary>Type of a series' X or Y values (stored only).</summary>
    public enum ChartValueType
    {
        Auto = 0,
        Double = 1,
        Single = 2,
        Int32 = 3,
        Int64 = 4,
        UInt32 = 5,
        UInt64 = 6,
        String = 7,
        DateTime = 8,
        Date = 9,
        Time = 10,
        DateTimeOffset = 11,
    }
}
