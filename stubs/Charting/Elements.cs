// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono ships empty shells that throw):
// only the members CALMEVIK calls; it keeps the points and paints them plainly.
// The chart's named elements (chart areas and legends) and their parts: axes, grids, positions.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>An element of a chart that has a name (chart area, series, legend).</summary>
    public abstract class ChartNamedElement
    {
        private string name = string.Empty;

        /// <summary>The chart whose collection holds this element, if any.</summary>
        internal Chart Chart { get; set; }

        public virtual string Name
        {
            get => name;
            set
            {
                name = value ?? string.Empty;
                Invalidate();
            }
        }

        internal void Invalidate() => Chart?.InvalidateChart();
    }

    /// <summary>A rectangular plotting area with an X and a Y axis.</summary>
    public class ChartArea : ChartNamedElement
    {
        private Color backColor = Color.Empty;

        public ChartArea()
        {
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            Position = new ElementPosition(this);
        }

        public Axis AxisX { get; }

        public Axis AxisY { get; }

        /// <summary>Place of the area in percent of the chart; automatic by default.</summary>
        public ElementPosition Position { get; }

        public Color BackColor
        {
            get => backColor;
            set { backColor = value; Invalidate(); }
        }
    }

    /// <summary>An axis of a chart area.</summary>
    public class Axis
    {
        internal Axis(ChartNamedElement owner)
        {
            MajorGrid = new Grid(owner, true);
            MinorGrid = new Grid(owner, false);
        }

        public Grid MajorGrid { get; }

        public Grid MinorGrid { get; }

        /// <summary>Stored only.</summary>
        public bool IsLabelAutoFit { get; set; } = true;
    }

    /// <summary>Grid lines of an axis.</summary>
    public class Grid
    {
        private readonly ChartNamedElement owner;
        private bool enabled;
        private Color lineColor = Color.Black;

        internal Grid(ChartNamedElement owner, bool enabled)
        {
            this.owner = owner;
            this.enabled = enabled;
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; owner.Invalidate(); }
        }

        public Color LineColor
        {
            get => lineColor;
            set { lineColor = value; owner.Invalidate(); }
        }
    }

    /// <summary>Position and size of an element, in percent of the chart.</summary>
    public class ElementPosition
    {
        private readonly ChartNamedElement owner;
        private bool auto = true;
        private float x, y, width, height;

        internal ElementPosition(ChartNamedElement owner)
        {
            this.owner = owner;
        }

        /// <summary>True while the chart places the element itself; setting X, Y, Width or Height clears it.</summary>
        public bool Auto
        {
            get => auto;
            set { auto = value; owner.Invalidate(); }
        }

        public float X
        {
            get => x;
            set { x = value; Auto = false; }
        }

        public float Y
        {
            get => y;
            set { y = value; Auto = false; }
        }

        public float Width
        {
            get => width;
            set { width = value; Auto = false; }
        }

        public float Height
        {
            get => height;
            set { height = value; Auto = false; }
        }
    }

    /// <summary>A legend: one colored box and name for each series shown in it.</summary>
    public class Legend : ChartNamedElement
    {
        private StringAlignment alignment = StringAlignment.Near;
        private Docking docking = Docking.Right;
        private Color backColor = Color.Empty;

        public Legend()
        {
            Position = new ElementPosition(this);
        }

        /// <summary>Where along its docking side the legend sits.</summary>
        public StringAlignment Alignment
        {
            get => alignment;
            set { alignment = value; Invalidate(); }
        }

        public Docking Docking
        {
            get => docking;
            set { docking = value; Invalidate(); }
        }

        /// <summary>Stored only: the legend is always drawn along its docking side.</summary>
        public ElementPosition Position { get; }

        public Color BackColor
        {
            get => backColor;
            set { backColor = value; Invalidate(); }
        }

        /// <summary>Stored only.</summary>
        public bool IsTextAutoFit { get; set; } = true;
    }
}
