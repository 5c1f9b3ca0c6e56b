using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.Analytical.UIShared.Tests
{
    /// <summary>
    /// A host's curve owner: RegraphRequest hands the graph back to the test's drawing.
    /// </summary>
    internal class TestClient : IGraphClient
    {
        private readonly Action m_draw;
        private readonly List<string> m_log;

        public TestClient(string name, Action draw, List<string> log = null)
        {
            this.DisplayName = name;
            this.m_draw = draw;
            this.m_log = log;
        }

        public string DisplayName { get; private set; }

        public bool IsSticky { get; set; }

        /// <summary>
        /// The host's clients are the same client when their names are.
        /// </summary>
        public override bool Equals(object obj)
        {
            TestClient other = obj as TestClient;
            return other != null && other.DisplayName == this.DisplayName;
        }

        public override int GetHashCode()
        {
            return this.DisplayName.GetHashCode();
        }

        public void RegraphRequest()
        {
            if (this.m_log != null)
            {
                this.m_log.Add(this.DisplayName);
            }
            this.m_draw();
        }
    }

    public class RampGraphTests
    {
        /// <summary>
        /// Ramps are given in psi and plotted in kPa, so 10 psi is 68.94757 kPa.
        /// </summary>
        private const double KPaPerPsi = 6.894757;

        private readonly RampGraph m_graph = new RampGraph();

        private ChartControl Chart
        {
            get { return this.m_graph.Controls.OfType<ChartControl>().Single(); }
        }

        private XYDiagram Plot
        {
            get { return this.Chart.Diagram; }
        }

        private Series Curve(int index)
        {
            return this.Chart.Series[index];
        }

        /// <summary>
        /// 50 held 2 min, 10/min to 200 held 5 min, then the terminating line: a 22 min run.
        /// </summary>
        private static RampProgram OvenProgram()
        {
            RampProgram program = new RampProgram();
            program.InitialValue = 50;
            program.InitialHoldTime = 2;
            program.PostRunValue = 320;
            program.Ramp = new RampLine[]
            {
                new RampLine { Rate = 10, Next = 200, HoldTime = 5 },
                new RampLine { Rate = 0 },
                new RampLine { Rate = 5, Next = 400, HoldTime = 1 }
            };
            return program;
        }

        private static (double, double)[] Xy(Series series)
        {
            return series.Points.Select(p => (p.NumericalArgument, p.Values[0])).ToArray();
        }

        private TestClient RegisterOven(double postRun = 2)
        {
            // A post run of 2 min puts the curve's end at 22 + 2 = 24 min.
            TestClient oven = new TestClient("Oven", () => this.m_graph.SetOvenRamp(OvenProgram(), postRun));
            this.m_graph.RegisterOven(oven);
            return oven;
        }

        private TestClient RegisterPressure(string name, RampProgram program = null)
        {
            // An empty ramp holds the initial value flat to the oven's run end.
            RampProgram pressure = program ?? new RampProgram { InitialValue = 10, Ramp = new RampLine[0] };
            TestClient client = new TestClient(name, () => this.m_graph.SetOtherRamp(pressure, UnitsTypes.Pressure));
            this.m_graph.Register(client);
            return client;
        }

        private ToolStripMenuItem OpenMenu(string item)
        {
            ContextMenuStrip menu = this.m_graph.ContextMenuStrip;
            // The menu is shown and closed before an item is taken, so the item is read in the
            // state it has once the menu has opened.
            menu.Show(this.m_graph, Point.Empty);
            menu.Close();
            return (ToolStripMenuItem)menu.Items[item];
        }

        private void Select(HotTrackEventArgs e)
        {
            // The chart reports only while a mouse button is down: Mono's X11 driver keeps that
            // state in XplatUIX11.MouseState.
            FieldInfo mouse = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11")
                .GetField("MouseState", BindingFlags.Static | BindingFlags.NonPublic);
            // The static field is process-wide. The assembly turns off test parallelization for
            // this reason, and finally puts the button back up so no later test sees it held.
            mouse.SetValue(null, MouseButtons.Left);
            try
            {
                this.Handler<HotTrackEventHandler>("ObjectSelected")(this.Chart, e);
            }
            finally
            {
                mouse.SetValue(null, MouseButtons.None);
            }
        }

        private T Handler<T>(string chartEvent) where T : class
        {
            // A field-like event keeps its delegate in a private field of the same name, so this
            // is the handler the graph subscribed. It is null if none is subscribed.
            return typeof(ChartControl).GetField(chartEvent, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Chart) as T;
        }

        private void DoubleClickChart()
        {
            // The stub chart raises no mouse events, so the double-click is driven directly.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(this.Chart, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void CreatedControlShowsOptionsLabelAtLowerLeftThatOpensTheMenu()
        {
            Assert.Equal("Run Time (min)", this.Plot.AxisX.Title.Text);
            Assert.Equal("Post Run", this.Plot.AxisX.ConstantLines[0].Name);
            Assert.All(this.Plot.SecondaryAxesY, axis => Assert.Equal(DefaultBoolean.False, axis.Visibility));

            using (Form form = new Form())
            {
                form.Controls.Add(this.m_graph);
                form.Show();
                Label options = (Label)this.m_graph.Controls["btnOptions"];
                // The label sits 3 px from the left edge and 4 px above the chart's bottom.
                Assert.Equal(3, options.Left);
                Assert.Equal(this.Chart.Bottom - options.Height - 4, options.Top);

                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(options, new object[] { EventArgs.Empty });
                Assert.True(this.m_graph.ContextMenuStrip.Visible);
                this.m_graph.ContextMenuStrip.Close();
            }
        }

        [Fact]
        public void OvenProgramFollowsTheRampAndStepsToPostRun()
        {
            TestClient oven = this.RegisterOven();

            Assert.True(oven.IsSticky);
            Assert.Same(oven, this.Curve(0).Tag);
            Assert.Equal(Color.Red, this.Curve(0).View.Color);
            // After 22 min at 200 there is a vertical step to the 320 post-run value at the same
            // time, then 2 min at 320.
            Assert.Equal(
                new[] { (0.0, 50.0), (2.0, 50.0), (17.0, 200.0), (22.0, 200.0), (22.0, 320.0), (24.0, 320.0) },
                Xy(this.Curve(0)));
            ConstantLine postRun = this.Plot.AxisX.ConstantLines[0];
            Assert.True(postRun.Visible);
            Assert.Equal(22, postRun.AxisValue);

            // With no post run, the curve stops at the end of the ramp and the Post Run line is
            // hidden.
            this.m_graph.SetOvenRamp(OvenProgram(), 0);
            Assert.Equal(22, Xy(this.Curve(0)).Last().Item1);
            Assert.Equal(200, Xy(this.Curve(0)).Last().Item2);
            Assert.False(postRun.Visible);
        }

        [Fact]
        public void OtherClientRampGoesOnItsUnitsAxisAndIsReplacedByTheNextClient()
        {
            this.RegisterOven();
            RampProgram pressure = new RampProgram { InitialValue = 10, Ramp = new RampLine[0] };
            TestClient inlet = this.RegisterPressure("Inlet", pressure);

            Series curve = this.Curve(1);
            Assert.Same(inlet, curve.Tag);
            Assert.Same(this.Plot.SecondaryAxesY[0], curve.View.AxisY);
            Assert.Equal(DefaultBoolean.True, curve.View.AxisY.Visibility);
            Assert.Equal("kPa", curve.View.AxisY.Title.Text);
            Assert.Equal("Inlet: kPa", curve.LegendText);
            // CurveColors is "Red,NoSuchColor,Blue,Green": the unknown name is skipped.
            Assert.Equal(Color.Blue, curve.View.Color);
            // The value is checked to 6 decimal places because the kPa conversion is inexact.
            Assert.Equal(10 * KPaPerPsi, curve.Points[0].Values[0], 6);

            // Set again, with the velocity setting on (blocks of three), the curve is refreshed.
            pressure.InitialValue = 20;
            this.m_graph.Redraw(inlet);
            Assert.Equal(20 * KPaPerPsi, this.Curve(1).Points[0].Values[0], 6);

            TestClient column = new TestClient("Column", () => this.m_graph.SetOtherRamp(OvenProgram(), UnitsTypes.Temperature));
            this.m_graph.Register(column);
            // The column is not sticky-exempt from replacement: it takes the inlet's place, and as
            // a temperature it goes on the primary Y axis.
            Assert.Equal(2, this.Chart.Series.Count);
            Assert.Same(column, this.Curve(1).Tag);
            Assert.Same(this.Plot.AxisY, this.Curve(1).View.AxisY);
        }

        [Fact]
        public void PneumaticsDrawPressureFlowAndVelocityAndRefillTheirBlock()
        {
            this.RegisterOven();
            Pneumatics[] program =
            {
                new Pneumatics { time = 0, Pin = 10, Flow = 1.5, Velocity = 30 },
                new Pneumatics { time = 22, Pin = 20, Flow = 1.5, Velocity = 25 }
            };
            TestClient inlet = new TestClient("Inlet", () => this.m_graph.SetOtherRamp(program, true));
            this.m_graph.Register(inlet);

            // One pneumatics block is three curves: pressure (dashed), flow (solid) and velocity
            // (dotted). Together with the oven that makes 4.
            Assert.Equal(4, this.Chart.Series.Count);
            Assert.Equal(DashStyle.Dash, this.Curve(1).View.LineStyle.DashStyle);
            Assert.Equal(DashStyle.Solid, this.Curve(2).View.LineStyle.DashStyle);
            Assert.Equal(DashStyle.Dot, this.Curve(3).View.LineStyle.DashStyle);
            Assert.Equal(new[] { (0.0, 10 * KPaPerPsi), (22.0, 20 * KPaPerPsi) }, Xy(this.Curve(1)));
            Assert.Equal(new[] { (0.0, 1.5), (22.0, 1.5) }, Xy(this.Curve(2)));
            Assert.Equal(new[] { (0.0, 30.0), (22.0, 25.0) }, Xy(this.Curve(3)));
            Assert.Equal("Inlet: cm/s", this.Curve(3).LegendText);

            program[1].Velocity = 20;
            this.m_graph.Redraw(inlet);
            // The block is redrawn in place, not added a second time.
            Assert.Equal(4, this.Chart.Series.Count);
            Assert.Equal(20, this.Curve(3).Points[1].Values[0]);
        }

        [Fact]
        public void SingleRampClientTurnsIntoAPneumaticsBlockAndBack()
        {
            this.RegisterOven();
            bool pneumatics = false;
            Pneumatics[] program = { new Pneumatics { time = 0, Pin = 10, Flow = 2, Velocity = 30 } };
            TestClient inlet = new TestClient("Inlet", delegate
            {
                if (pneumatics)
                {
                    this.m_graph.SetOtherRamp(program, false);
                }
                else
                {
                    this.m_graph.SetOtherRamp(new RampProgram { InitialValue = 10 }, UnitsTypes.Pressure);
                }
            });
            this.m_graph.Register(inlet);
            Assert.Equal(2, this.Chart.Series.Count);

            pneumatics = true;
            this.m_graph.Redraw(inlet);
            // Switching to pneumatics replaces the single curve with a block of three. Flow is the
            // second of them, so it is curve 2.
            Assert.Equal(4, this.Chart.Series.Count);
            Assert.Equal(2, this.Curve(2).Points[0].Values[0]);
            Assert.Equal(DashStyle.Dash, this.Curve(2).View.LineStyle.DashStyle);

            pneumatics = false;
            this.m_graph.Redraw(inlet);
            // Switching back leaves one pressure curve on the first secondary axis.
            Assert.Equal(2, this.Chart.Series.Count);
            Assert.Same(this.Plot.SecondaryAxesY[0], this.Curve(1).View.AxisY);
        }

        [Fact]
        public void RedrawAllAsksTheOvenFirstThenEachClient()
        {
            List<string> log = new List<string>();
            TestClient inlet = new TestClient("Inlet", () => { }, log);
            this.m_graph.Register(inlet);
            this.m_graph.RedrawAll();
            // With no oven registered, RedrawAll asks no client to draw.
            Assert.Empty(log);

            this.m_graph.RegisterOven(new TestClient("Oven", () => { }, log));
            log.Clear();
            this.m_graph.RedrawAll();
            Assert.Equal(new[] { "Oven", "Inlet" }, log);
            this.m_graph.Redraw(inlet);
            // Redrawing one client asks the oven again first.
            Assert.Equal(new[] { "Oven", "Inlet", "Inlet" }, log);
        }

        [Fact]
        public void EventLinesAreAddedAndUpdated()
        {
            Assert.True(this.m_graph.AddEvent("Valve", "Valve 1 on", 5));
            ConstantLine line = this.Plot.AxisX.ConstantLines[1];
            Assert.Equal(DashStyle.DashDotDot, line.LineStyle.DashStyle);
            Assert.Equal(5, line.AxisValue);
            Assert.Equal("Valve", line.Title.Text);

            // The update renames the line, moves it from 5 to 7 and shows the new name in the info
            // label.
            Assert.True(this.m_graph.UpdateEvent("Valve 1 on", 5, "Valve off", "Valve 1 off", 7));
            Assert.Equal(7, line.AxisValue);
            Assert.Equal("Valve off", line.Title.Text);
            Label info = (Label)this.m_graph.Controls["lblInfo"];
            Assert.Equal(line.Name, info.Text);
            Assert.StartsWith("Valve 1 off", line.Name);
            // The old description is gone after the rename, so a second update finds nothing and
            // returns false.
            Assert.False(this.m_graph.UpdateEvent("Valve 1 on", 5, "Valve", "Valve 1 on", 5));
        }

        [Fact]
        public void AddEventTogglesAndAnEmptyDescriptionClearsAll()
        {
            this.m_graph.AddEvent("A", "a", 1);
            // A null text adds no line: Post Run and A make the count of 2.
            Assert.False(this.m_graph.AddEvent(null, "b", 2));
            Assert.Equal(2, this.Plot.AxisX.ConstantLines.Count);

            // The same description at the same time toggles the line off.
            Assert.False(this.m_graph.AddEvent("A", "a", 1));
            Assert.Single(this.Plot.AxisX.ConstantLines);

            this.m_graph.AddEvent("A", "a", 1);
            this.m_graph.AddEvent("A", "a", 2);
            // An empty description clears every event line and keeps Post Run.
            this.m_graph.AddEvent(null, string.Empty, 0);
            Assert.Equal("Post Run", this.Plot.AxisX.ConstantLines.Single().Name);
        }

        [Fact]
        public void OptionsMenuTogglesLegendClearsEventsAndRaisesHelp()
        {
            ToolStripMenuItem legend = this.OpenMenu("mnuShowLegend");
            DefaultBoolean before = this.Chart.Legend.Visibility;
            legend.PerformClick();
            // The comparison is on True alone, since Default may be the starting state.
            Assert.NotEqual(before == DefaultBoolean.True, this.Chart.Legend.Visibility == DefaultBoolean.True);
            this.OpenMenu("mnuShowLegend").PerformClick();
            Assert.Equal(before == DefaultBoolean.True, this.Chart.Legend.Visibility == DefaultBoolean.True);

            this.m_graph.AddEvent("A", "a", 1);
            this.m_graph.AddEvent("B", "b", 2);
            ToolStripMenuItem clear = this.OpenMenu("mnuClearRTEs");
            Assert.True(clear.Enabled);
            clear.PerformClick();
            Assert.Equal("Post Run", this.Plot.AxisX.ConstantLines.Single().Name);

            int helps = 0;
            this.m_graph.ShowHelp += (s, e) => helps++;
            this.OpenMenu("mnuGraphHelp").PerformClick();
            Assert.Equal(1, helps);
        }

        [Fact]
        public void OnlyOvenRemovesTheOtherClientsAndBringsThemBackSticky()
        {
            this.RegisterOven();
            TestClient inlet = this.RegisterPressure("Inlet");
            ToolStripMenuItem always = this.OpenMenu("mnuAlwaysDisplay");
            Assert.Equal("Always display Inlet", always.Text);
            always.PerformClick();
            Assert.True(inlet.IsSticky);
            // A trailing asterisk in the legend marks a sticky client.
            Assert.Equal("Inlet: kPa*", this.Curve(1).LegendText);
            TestClient aux = this.RegisterPressure("Aux");

            ToolStripMenuItem only = this.OpenMenu("mnuOnlyOven");
            Assert.Equal("Only Oven", only.Text);
            only.PerformClick();
            // Only the oven's curve is left.
            Assert.Single(this.Chart.Series);

            only = this.OpenMenu("mnuOnlyOven");
            Assert.True(only.Checked);
            only.PerformClick();
            // Unchecking brings the clients back in registration order, with stickiness kept.
            Assert.Equal(new object[] { inlet, aux }, this.Chart.Series.Skip(1).Select(s => s.Tag));
            Assert.True(inlet.IsSticky);
            Assert.Equal("Inlet: kPa*", this.Curve(1).LegendText);
        }

        [Fact]
        public void RegisterKeepsStickyClientsAndDropsTheOthers()
        {
            this.RegisterOven();
            TestClient inlet = this.RegisterPressure("Inlet");
            inlet.IsSticky = true;
            TestClient aux = this.RegisterPressure("Aux");
            // The sticky inlet survives Aux's registration. Aux itself does not become sticky.
            Assert.Equal(new object[] { inlet, aux }, this.Chart.Series.Skip(1).Select(s => s.Tag));
            Assert.False(aux.IsSticky);

            // The same client again, as a new instance: it takes over the curve and the stickiness.
            TestClient again = this.RegisterPressure("Inlet");
            Assert.Same(again, this.Curve(1).Tag);
            Assert.Single(this.Chart.Series.Skip(1));
            Assert.True(again.IsSticky);
        }

        [Fact]
        public void OtherRampIsClippedAtTheOvenRunEnd()
        {
            this.RegisterOven(0);
            this.RegisterPressure("Inlet", new RampProgram { InitialValue = 10, Ramp = new[] { new RampLine { Rate = 1, Next = 40 } } });
            // At 1 psi/min from 10, 40 would be reached at 30 min. The run ends at 22 with no post
            // run, so the curve stops at 10 + 22 = 32 psi.
            Assert.Equal(new[] { (0.0, 10 * KPaPerPsi), (22.0, 32 * KPaPerPsi) }, Xy(this.Curve(1)));

            this.RegisterPressure("Aux");
            // The non-sticky inlet is replaced by Aux, a flat 10 psi to 22 min.
            Assert.Equal(new[] { (0.0, 10 * KPaPerPsi), (22.0, 10 * KPaPerPsi) }, Xy(this.Curve(1)));
        }

        [Fact]
        public void MouseOverACurveOrEventLineReportsIt()
        {
            this.RegisterOven();
            this.RegisterPressure("Inlet");
            this.m_graph.AddEvent("Valve", "Valve 1 on", 5);
            Size size = this.Chart.ClientSize;

            // Halfway across the 0..24 min run, at the top of the temperature range: the top of the
            // pressure range, 10 psi.
            HotTrackEventArgs e = new HotTrackEventArgs();
            e.Object = this.Curve(1);
            e.HitInfo = new ChartHitInfo { HitPoint = new Point(size.Width / 2, 0), Series = this.Curve(1) };
            this.Select(e);
            Label info = (Label)this.m_graph.Controls["lblInfo"];
            Assert.True(info.Visible);
            // 68.948 is 10 psi in kPa, and 12 is half of the 24 min span.
            Assert.StartsWith("Inlet: [68.948 kPa, 12", info.Text);
            Assert.EndsWith(" Run Time (min)]", info.Text);
            // Cancel stays false, so the chart's own selection goes ahead.
            Assert.False(e.Cancel);
            // Selecting a point also copies its coordinates to the clipboard.
            Assert.StartsWith("12", Clipboard.GetText());

            ConstantLine line = this.Plot.AxisX.ConstantLines[1];
            this.Select(new HotTrackEventArgs { Object = line, HitInfo = new ChartHitInfo { ConstantLine = line } });
            Assert.Equal(line.Name, info.Text);
        }

        [Fact]
        public void DoubleClickStepsBackThroughZoomsThenResets()
        {
            ChartZoomEventHandler zoom = this.Handler<ChartZoomEventHandler>("Zoom");
            for (int level = 1; level <= 3; level++)
            {
                zoom(this.Chart, new ChartZoomEventArgs
                {
                    Type = ChartZoomEventType.ZoomIn,
                    OldXRange = new RangeInfo { MinValue = level, MaxValue = 10 * level },
                    OldYRange = new RangeInfo { MinValue = -level, MaxValue = 100 * level }
                });
            }
            // The undo drops the third zoom, so the first double-click restores the range saved by
            // the second zoom: X up to 20, Y from -2.
            zoom(this.Chart, new ChartZoomEventArgs { Type = ChartZoomEventType.ZoomInUndo });

            this.DoubleClickChart();
            Assert.False(this.Plot.AxisX.VisualRange.Auto);
            Assert.Equal(20, this.Plot.AxisX.VisualRange.MaxValue);
            Assert.Equal(-2, this.Plot.AxisY.VisualRange.MinValue);

            // The next step back is to the state before the first zoom, so both axes return to
            // automatic ranges.
            this.DoubleClickChart();
            Assert.True(this.Plot.AxisX.VisualRange.Auto);
            Assert.True(this.Plot.AxisY.VisualRange.Auto);
        }

        [Fact]
        public void DisposeReleasesTheChart()
        {
            ChartControl chart = this.Chart;
            this.m_graph.Dispose();
            // Disposing the graph also disposes the chart it holds.
            Assert.True(chart.IsDisposed);
            Assert.True(this.m_graph.IsDisposed);
        }
    }
}
