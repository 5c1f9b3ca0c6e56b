// Stand-in for the DevExpress chart control, which no registry here serves. It holds what the
// RampGraph control writes and reads back, draws nothing and does no hit-testing: ObjectSelected,
// ObjectHotTracked and Zoom are declared and never raised here.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        Default,
        True,
        False
    }
}

namespace DevExpress.Drawing
{
    public class DXFont
    {
    }
}

namespace DevExpress.XtraCharts
{
    public enum ViewType { Line }

    public enum ScaleType { Numerical }

    public enum ElementSelectionMode { Single }

    public enum DashStyle { Solid, Dash, Dot, DashDotDot }

    public enum ChartZoomEventType { ZoomIn, ZoomInUndo, ScrollingUndo, ZoomOut }

    public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);

    public delegate void ChartZoomEventHandler(object sender, ChartZoomEventArgs e);

    public class ChartControl : Control, ISupportInitialize
    {
        private XYDiagram m_diagram;

        public event HotTrackEventHandler ObjectSelected;
        public event HotTrackEventHandler ObjectHotTracked;
        public event ChartZoomEventHandler Zoom;

        public ChartControl()
        {
            this.Series = new List<Series>();
            this.SeriesTemplate = new Series();
            this.Legend = new Legend();
            this.SmallChartText = new SmallChartText();
            this.LookAndFeel = new Component();
        }

        public XYDiagram Diagram
        {
            get { return this.m_diagram; }
            set
            {
                this.m_diagram = value;
                value.m_chart = this;
            }
        }

        public List<Series> Series { get; private set; }

        public Series[] SeriesSerializable
        {
            get { return this.Series.ToArray(); }
            set { this.Series = new List<Series>(value); }
        }

        public Series SeriesTemplate { get; private set; }

        public Legend Legend { get; private set; }

        public SmallChartText SmallChartText { get; private set; }

        public Component LookAndFeel { get; private set; }

        public bool RuntimeHitTesting { get; set; }

        public ElementSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Empty in this stub. The DevExpress chart defers layout and redraw between BeginInit and
        /// EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Legend
    {
        public DefaultBoolean Visibility { get; set; }

        public bool EquallySpacedItems { get; set; }
    }

    public class SmallChartText
    {
        public string Text { get; set; }
    }

    public class Series : ISupportInitialize, IDisposable
    {
        public Series() : this(string.Empty, ViewType.Line)
        {
        }

        public Series(string name, ViewType viewType)
        {
            this.Name = name;
            this.View = new LineSeriesView();
            this.Label = new PointSeriesLabel();
            this.Points = new List<SeriesPoint>();
            this.LegendText = string.Empty;
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string LegendText { get; set; }

        public PointSeriesLabel Label { get; set; }

        public LineSeriesView View { get; set; }

        public List<SeriesPoint> Points { get; private set; }

        public ScaleType ArgumentScaleType { get; set; }

        public DefaultBoolean LabelsVisibility { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
            this.Points.Clear();
        }
    }

    public class SeriesPoint
    {
        public SeriesPoint(double argument)
        {
            this.NumericalArgument = argument;
        }

        public double NumericalArgument { get; private set; }

        public double[] Values { get; set; }

        public bool IsEmpty { get; set; }
    }

    public class PointSeriesLabel : ISupportInitialize
    {
        public string TextPattern { get; set; }

        public DefaultBoolean LineVisibility { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LineStyle
    {
        public DashStyle DashStyle { get; set; }
    }

    public class LineSeriesView : ISupportInitialize
    {
        public LineSeriesView()
        {
            this.LineStyle = new LineStyle();
        }

        public Color Color { get; set; }

        /// <summary>
        /// The axis the series is plotted against; null stands for the diagram's primary Y axis.
        /// </summary>
        public AxisYBase AxisY { get; set; }

        public LineStyle LineStyle { get; private set; }

        public DefaultBoolean MarkerVisibility { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class Title
    {
        public string Text { get; set; }

        public DefaultBoolean Visibility { get; set; }

        public DevExpress.Drawing.DXFont DXFont { get; set; }
    }

    public class GridLines
    {
        public bool Visible { get; set; }
    }

    public class Tickmarks
    {
        public bool MinorVisible { get; set; }
    }

    public class RangeInfo
    {
        public double MinValue { get; set; }

        public double MaxValue { get; set; }
    }

    /// <summary>
    /// An axis range. While Auto, MinValue and MaxValue span the values plotted against the axis.
    /// </summary>
    public class Range
    {
        private readonly Axis m_axis;
        private double m_min;
        private double m_max;

        internal Range(Axis axis)
        {
            this.m_axis = axis;
            this.Auto = true;
        }

        public bool Auto { get; set; }

        public bool AutoSideMargins { get; set; }

        public double StartSideMargin { get; set; }

        public double EndSideMargin { get; set; }

        public double MinValue
        {
            get { return this.Auto ? this.m_axis.PlottedValues().DefaultIfEmpty().Min() : this.m_min; }
        }

        public double MaxValue
        {
            get { return this.Auto ? this.m_axis.PlottedValues().DefaultIfEmpty().Max() : this.m_max; }
        }

        public void SetMinMaxValues(double minValue, double maxValue)
        {
            this.m_min = minValue;
            this.m_max = maxValue;
            this.Auto = false;
        }
    }

    public class Axis
    {
        internal XYDiagram m_diagram;

        internal Axis(XYDiagram diagram)
        {
            this.m_diagram = diagram;
            this.Title = new Title();
            this.ConstantLines = new ConstantLineCollection();
            this.GridLines = new GridLines();
            this.Tickmarks = new Tickmarks();
            this.WholeRange = new Range(this);
            this.VisualRange = new Range(this);
        }

        public Title Title { get; private set; }

        public DefaultBoolean Visibility { get; set; }

        public ConstantLineCollection ConstantLines { get; private set; }

        public GridLines GridLines { get; private set; }

        public Tickmarks Tickmarks { get; private set; }

        public bool Interlaced { get; set; }

        public string VisibleInPanesSerializable { get; set; }

        public Range WholeRange { get; private set; }

        public Range VisualRange { get; private set; }

        /// <summary>
        /// The arguments of every point (X axis), or the values of the points whose series is
        /// plotted against this axis (Y axes).
        /// </summary>
        internal IEnumerable<double> PlottedValues()
        {
            if (this.m_diagram == null || this.m_diagram.m_chart == null)
            {
                yield break;
            }

            bool isX = this == this.m_diagram.AxisX;
            foreach (Series series in this.m_diagram.m_chart.Series)
            {
                if (!isX && (series.View.AxisY ?? this.m_diagram.AxisY) != this)
                {
                    continue;
                }

                foreach (SeriesPoint point in series.Points.Where(p => !p.IsEmpty))
                {
                    yield return isX ? point.NumericalArgument : point.Values[0];
                }
            }
        }
    }

    public class AxisYBase : Axis
    {
        internal AxisYBase(XYDiagram diagram) : base(diagram)
        {
        }
    }

    public class SecondaryAxisY : AxisYBase, ISupportInitialize
    {
        public SecondaryAxisY() : base(null)
        {
        }

        public int AxisID { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SecondaryAxisYCollection : Collection<SecondaryAxisY>
    {
        private readonly XYDiagram m_diagram;

        internal SecondaryAxisYCollection(XYDiagram diagram)
        {
            this.m_diagram = diagram;
        }

        public void AddRange(SecondaryAxisY[] axes)
        {
            foreach (SecondaryAxisY axis in axes)
            {
                this.Add(axis);
            }
        }

        protected override void InsertItem(int index, SecondaryAxisY item)
        {
            item.m_diagram = this.m_diagram;
            base.InsertItem(index, item);
        }
    }

    public class ConstantLine
    {
        public ConstantLine()
        {
            this.Title = new Title();
            this.LineStyle = new LineStyle();
            this.Visible = true;
        }

        public string Name { get; set; }

        public Title Title { get; private set; }

        public LineStyle LineStyle { get; private set; }

        public double AxisValue { get; set; }

        public string AxisValueSerializable
        {
            get { return this.AxisValue.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            set { this.AxisValue = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); }
        }

        public bool Visible { get; set; }

        public bool ShowInLegend { get; set; }

        public bool ShowBehind { get; set; }
    }

    public class ConstantLineCollection : Collection<ConstantLine>
    {
        public void AddRange(ConstantLine[] lines)
        {
            foreach (ConstantLine line in lines)
            {
                this.Add(line);
            }
        }

        public ConstantLine GetConstantLineByName(string name)
        {
            return this.FirstOrDefault(line => line.Name == name);
        }
    }

    public class DiagramCoordinates
    {
        public double NumericalArgument { get; set; }

        public double NumericalValue { get; set; }
    }

    public class XYDiagram : ISupportInitialize, IDisposable
    {
        internal ChartControl m_chart;

        public XYDiagram()
        {
            this.AxisX = new Axis(this);
            this.AxisY = new AxisYBase(this);
            this.SecondaryAxesY = new SecondaryAxisYCollection(this);
        }

        public Axis AxisX { get; private set; }

        public AxisYBase AxisY { get; private set; }

        public SecondaryAxisYCollection SecondaryAxesY { get; private set; }

        public bool EnableAxisXScrolling { get; set; }

        public bool EnableAxisXZooming { get; set; }

        public bool EnableAxisYScrolling { get; set; }

        public bool EnableAxisYZooming { get; set; }

        /// <summary>
        /// Maps a point of the chart's client area linearly onto the X axis and primary Y axis
        /// ranges (Y grows upwards); null outside that area.
        /// </summary>
        public DiagramCoordinates PointToDiagram(Point point)
        {
            if (this.m_chart == null || !this.m_chart.ClientRectangle.Contains(point))
            {
                return null;
            }

            Size size = this.m_chart.ClientSize;
            Range x = this.AxisX.VisualRange;
            Range y = this.AxisY.VisualRange;
            DiagramCoordinates coordinates = new DiagramCoordinates();
            coordinates.NumericalArgument = x.MinValue + (x.MaxValue - x.MinValue) * point.X / size.Width;
            coordinates.NumericalValue = y.MaxValue - (y.MaxValue - y.MinValue) * point.Y / size.Height;
            return coordinates;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
            this.m_chart = null;
        }
    }

    public class ChartHitInfo
    {
        public Point HitPoint { get; set; }

        public Series Series { get; set; }

        public ConstantLine ConstantLine { get; set; }

        public bool InLegend { get; set; }
    }

    public class HotTrackEventArgs : EventArgs
    {
        public object Object { get; set; }

        public ChartHitInfo HitInfo { get; set; }

        public bool Cancel { get; set; }
    }

    public class ChartZoomEventArgs : EventArgs
    {
        public ChartZoomEventType Type { get; set; }

        public RangeInfo OldXRange { get; set; }

        public RangeInfo OldYRange { get; set; }
    }
}
