/*
 * Draws an oven temperature program and other clients' setpoint curves against run time on one
 * chart, and keeps track of which clients' curves stay on screen. Series 0 is treated as the oven
 * curve; every other series carries in its Tag the IGraphClient that owns it, as either one ramp
 * curve or a block of m_maxCurves consecutive pressure/flow (and optionally velocity) curves.
 * Register and Redraw make a client current in m_client before calling its RegraphRequest, and the
 * curve-building methods tag and match series through m_client. SetOvenRamp sets the run and
 * post-run times that RampToPointArray uses to end every curve, so it should run before other
 * ramps are drawn. Run-time events are extra constant lines on the X axis after the post-run line
 * at index 0, and Ctrl clicks toggle stickiness or remove curves and events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared
{
    public partial class RampGraph : UserControl
    {
        /// <summary>
        /// Prefix added once to the options label text when the control becomes visible; the
        /// StartsWith(" ") check stops it being added again on later shows.
        /// </summary>
        private static readonly string OptionsPadding = new string(' ', 5);

        /// <summary>
        /// Raised by the help menu item; with no subscriber a message box is shown instead.
        /// </summary>
        public event EventHandler<EventArgs> ShowHelp;

        /// <summary>
        /// Palette for new curves, chosen by series count modulo its length in AddNewCurve;
        /// LoadCurveColors may replace it from configuration, and RegisterOven forces the oven
        /// curve to red on its own.
        /// </summary>
        private Color[] m_curveColors = new Color[] { Color.Red, Color.Black, Color.Green, Color.Blue, Color.Cyan,
            Color.DarkOrange, Color.Violet, Color.Chartreuse, Color.DarkGray, Color.DarkKhaki };
        /// <summary>
        /// End time for every curve built by RampToPointArray; SetOvenRamp replaces it with the
        /// oven program's total time, or MaxRunTime when that is zero or less.
        /// </summary>
        private double m_GCRuntime = RampProgram.MaxRunTime;
        /// <summary>
        /// Post-run length set by SetOvenRamp; while it is 0 the post-run line is hidden and curves
        /// get no post-run segment.
        /// </summary>
        private double m_GCPostrun;
        /// <summary>
        /// Visual ranges saved in pairs, X pushed before Y on each zoom-in, so chart_DoubleClick
        /// pops Y first and then X.
        /// </summary>
        private Stack<DevExpress.XtraCharts.RangeInfo> zoomHistory = new Stack<DevExpress.XtraCharts.RangeInfo>();
        private DevExpress.XtraCharts.XYDiagram plot;

        /// <summary>
        /// The current client: the one last passed to Redraw, whose Tag goes on series made by
        /// CreateNewSeries and which SetOtherRamp matches against existing series.
        /// </summary>
        private IGraphClient m_client;
        /// <summary>
        /// Clients with curves on the chart, not counting the oven client; Register drops the
        /// non-sticky ones when another client registers.
        /// </summary>
        private List<IGraphClient> clients;
        /// <summary>
        /// Clients saved while only the oven curve is shown; a non-null value marks that mode and
        /// lets the oven-only menu item restore them.
        /// </summary>
        private IGraphClient[] m_prevClients;
        /// <summary>
        /// Owner of series 0; while it is null, Redraw and RedrawAll do nothing.
        /// </summary>
        private IGraphClient m_ovenClient;
        private bool m_wantRTEs = true;
        /// <summary>
        /// Pneumatic curves per client: 2 (pressure, flow) or 3 with velocity, set from
        /// configuration at the end of the constructor.
        /// </summary>
        private int m_maxCurves = 2;

        public RampGraph()
        {
            // Must run first; every later step reads the chart, diagram, series and menu items it
            // builds.
            InitializeComponent();

            // To suppress the 'Averages' text
            chart.SmallChartText.Text = "<>";

            // Runs before any curve is added, so AddNewCurve always picks from the final palette.
            LoadCurveColors();

            // Kept above the chart and hidden until SetInfoText shows it.
            lblInfo.BringToFront();
            lblInfo.Visible = false;

            clients = new List<IGraphClient>();
            chart.RuntimeHitTesting = false;
            chart.SelectionMode = DevExpress.XtraCharts.ElementSelectionMode.Single;
            // Selection, not hot tracking, drives ReportHotTrack; chart_ObjectSelected only
            // reports while a mouse button is down.
            chart.ObjectSelected += new DevExpress.XtraCharts.HotTrackEventHandler(chart_ObjectSelected);
            chart.Zoom += new DevExpress.XtraCharts.ChartZoomEventHandler(chart_Zoom);
            chart.DoubleClick += new EventHandler(chart_DoubleClick);
            chart.ObjectHotTracked += new DevExpress.XtraCharts.HotTrackEventHandler(chart_ObjectHotTracked);

            // Needed before SetPlotVisibility, which indexes the diagram's three secondary Y axes;
            // they start hidden until a curve uses them.
            plot = chart.Diagram as DevExpress.XtraCharts.XYDiagram;
            SetPlotVisibility();

            // Localized texts replace the designer texts; the post-run line's name is then set to
            // its title so a click on it shows that title in lblInfo.
            plot.AxisX.ConstantLines[0].Title.Text = i18N.POST_RUN;
            plot.AxisX.Title.Text = i18N.Run_Time_min;

            DevExpress.XtraCharts.ConstantLine postRunLine = plot.AxisX.ConstantLines[0];
            postRunLine.Name = postRunLine.Title.Text;
            postRunLine.ShowInLegend = false;

            // Registering UI Events
            contextGraphMenu.Opening += new CancelEventHandler(contextGraphMenu_Opening);
            mnuShowLegend.Click += new EventHandler(mnuShowLegend_Click);
            mnuAlwaysDisplay.Click += new EventHandler(mnuAlwaysDisplay_Click);
            // The designer text is kept in Tag as a format template; contextGraphMenu_Opening
            // fills its {0} with a client's display name each time, so the template survives
            // earlier formatting.
            mnuAlwaysDisplay.Tag = mnuAlwaysDisplay.Text;
            mnuOnlyOven.Click += new EventHandler(mnuOnlyOven_Click);
            mnuOnlyOven.Tag = mnuOnlyOven.Text;
            mnuClearRTEs.Click += new EventHandler(mnuClearRTEs_Click);
            mnuGraphHelp.Click += new EventHandler(mnuGraphHelp_Click);
            // Ideally we would place the button inside the chart control...

            btnOptions.Click += new EventHandler(btnShowMenu_Click);

            // CR020_1338 To fix the location of option button according to the graph point's
            // dimension. This change fix the button's problem when user decreases his/her
            // application zoom factor.
            this.VisibleChanged += delegate(Object s, EventArgs e)
            {
                // Runs on every show: places the options label 3 pixels from the chart's left and
                // 4 above its bottom, in front of the chart, and anchors it bottom-left so later
                // resizes keep it in that corner.
                if (this.Visible)
                {
                    // Add extra space for visual improvements
                    if (!btnOptions.Text.StartsWith(" "))
                    {
                        btnOptions.Text = OptionsPadding + btnOptions.Text;
                    }

                    btnOptions.BringToFront();
                    btnOptions.Left = 3;
                    btnOptions.Top = chart.Bottom - btnOptions.Height - 4;
                    btnOptions.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                }
            };

            // By default show two axis.
            // For 34678A RGA module, a third should show.
            bool showColumnVelocity = Utility.GetConfigSetting<bool>("ShowColumnVelocity", false);
            // Decides whether SetOtherRamp(Pneumatics[]) adds a velocity curve beside pressure and
            // flow.
            m_maxCurves = showColumnVelocity ? 3 : 2;
        }

        /// <summary>
        /// Sets the pressure, flow and velocity axes together; with no argument it hides all three,
        /// and Register then re-shows the axes of series from index 1 up.
        /// </summary>
        private void SetPlotVisibility(DevExpress.Utils.DefaultBoolean vis = DevExpress.Utils.DefaultBoolean.False)
        {
            plot.SecondaryAxesY[0].Visibility = vis;
            plot.SecondaryAxesY[1].Visibility = vis;
            plot.SecondaryAxesY[2].Visibility = vis;
        }

        /// <summary>
        /// Hides UserControl.Dispose instead of overriding it, so the extra LookAndFeel disposal
        /// runs only when called through a RampGraph reference; Dispose(bool) in the designer part
        /// releases the first series and the diagram.
        /// </summary>
        public new void Dispose()
        {
            chart.LookAndFeel.Dispose();
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Reads a comma-separated list of color names; for example "Red, Blue, Bogus" yields Red
        /// and Blue, and an empty setting keeps the default palette.
        /// </summary>
        private void LoadCurveColors()
        {
            string colors = Utility.GetConfigSetting<string>("CurveColors", string.Empty);
            if (string.IsNullOrEmpty(colors))
            {
                return;
            }

            // User has customized the colors used
            string[] names = colors.Split(new char[] { ',' });
            List<Color> list = new List<Color>();
            foreach (string name in names)
            {
                Color color = Color.FromName(name.Trim());
                // Color.FromName gives a color with ARGB value 0 for a name it does not know, so
                // such entries are skipped.
                if (color.ToArgb() != 0)
                {
                    list.Add(color);
                }
            }

            // When no name was accepted the default palette stays, so m_curveColors never becomes
            // empty for the modulo in AddNewCurve.
            if (list.Count > 0)
            {
                m_curveColors = list.ToArray();
            }
        }

        /// <summary>
        /// Determines whether Runtime Events (RTEs) will be displayed within the graph (red vertical dashed lines).
        /// </summary>
        public bool WantRTEs
        {
            get { return m_wantRTEs; }
            set { m_wantRTEs = value; }
        }

        private void btnShowMenu_Click(object sender, EventArgs e)
        {
            // Opens the context menu just below the options label, the control that raised the
            // click.
            contextGraphMenu.Show(sender as Control, 0, btnOptions.Height);
        }

        private void mnuGraphHelp_Click(object sender, EventArgs e)
        {
            // Copying the delegate to a local means the null test and the call see the same
            // subscriber list.
            EventHandler<EventArgs> show = ShowHelp;
            if (show != null)
            {
                show(this, e);
            }
            else
            {
                MessageBox.Show("Help has not been provided by the client software.", "WelleLix");
            }
        }

        /// <summary>
        /// Rebuilds item state from the current fields each time the menu opens, since clients,
        /// events and legend can change between openings.
        /// </summary>
        private void contextGraphMenu_Opening(object sender, CancelEventArgs e)
        {
            // Visible/Hide
            this.mnuAlwaysDisplay.Visible = (this.m_client != null);

            // Enable
            this.mnuOnlyOven.Enabled = this.m_client != null || this.m_prevClients != null;
            // Checked means oven-only mode: no current client but a saved list to restore;
            // mnuOnlyOven_Click reads this to choose between restoring and entering the mode.
            this.mnuOnlyOven.Checked = this.m_client == null && this.m_prevClients != null;
            if (this.m_ovenClient != null)
            {
                mnuOnlyOven.Text = string.Format((string)mnuOnlyOven.Tag, m_ovenClient.DisplayName);
            }

            if (m_client != null)
            {
                mnuAlwaysDisplay.Text = string.Format((string)mnuAlwaysDisplay.Tag, m_client.DisplayName);
                mnuAlwaysDisplay.Checked = m_client.IsSticky;
            }

            // Index 0 is the post-run line, so clearing is offered only when at least one event
            // line exists beyond it.
            this.mnuClearRTEs.Enabled = plot.AxisX.ConstantLines.Count > 1;
            this.mnuClearRTEs.Visible = this.m_wantRTEs;

            this.mnuShowLegend.Checked = chart.Legend.Visibility == DevExpress.Utils.DefaultBoolean.True;
        }

        private void mnuShowLegend_Click(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked before Click fires, so the new state is applied directly.
            this.chart.Legend.Visibility = mnuShowLegend.Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }

        private void mnuAlwaysDisplay_Click(object sender, EventArgs e)
        {
            // Without a current client the item is hidden, but the check keeps a late click from
            // using a null client.
            if (m_client == null)
            {
                // No client is current, so there is nothing to make sticky.
                return;
            }

            // Checked already holds the new state; the legend star is then brought in line with
            // it.
            this.m_client.IsSticky = mnuAlwaysDisplay.Checked;
            SetLegendStickyIndicator(m_client);
        }

        private void mnuOnlyOven_Click(object sender, EventArgs e)
        {
            // Checked was set when the menu opened: true means oven-only mode is active and this
            // click restores the saved clients.
            if (mnuOnlyOven.Checked)
            {
                if (m_prevClients == null)
                {
                    return;
                }

                for (int cnt = 0; cnt < m_prevClients.Length; cnt++)
                {
                    // Register resets the sticky flag of clients it does not find, and the list is
                    // empty here, so each saved flag is read first and reapplied with its legend
                    // star afterwards.
                    bool isSticky = m_prevClients[cnt].IsSticky;
                    Register(m_prevClients[cnt]);
                    if (isSticky)
                    {
                        m_prevClients[cnt].IsSticky = true;
                        SetLegendStickyIndicator(m_prevClients[cnt]);
                    }
                }
                // Clearing the saved list ends oven-only mode.
                m_prevClients = null;
            }
            else
            {
                // Snapshot taken before RemoveOtherClients empties the list, so the clients can be
                // restored later.
                m_prevClients = clients.ToArray();
                RemoveOtherClients();
            }
        }

        private void RemoveOtherClients()
        {
            // Walks backwards so RemoveAt never shifts entries not yet visited.
            for (int cnt = clients.Count - 1; cnt >= 0; cnt--)
            {
                DeleteCurves(clients[cnt]);
                clients.RemoveAt(cnt);
            }
            // With no current client the menu hides "always display" and reports oven-only mode as
            // checked.
            m_client = null;
            SetPlotVisibility();
        }

        private void mnuClearRTEs_Click(object sender, EventArgs e)
        {
            // Keeps only the post-run line at index 0, dropping every event line AddEvent added.
            DevExpress.XtraCharts.ConstantLine oven = plot.AxisX.ConstantLines[0];
            plot.AxisX.ConstantLines.Clear();
            plot.AxisX.ConstantLines.Add(oven);
        }

        private void chart_ObjectHotTracked(object sender, DevExpress.XtraCharts.HotTrackEventArgs e)
        {
            // Net effect of the three steps: hot tracking stays enabled only when the object is a
            // Series or a ConstantLine and is cancelled for everything else.
            e.Cancel = true;
            if (e.Cancel)
            {
                e.Cancel = !(e.Object is DevExpress.XtraCharts.Series);
            }
            if (e.Cancel)
            {
                e.Cancel = !(e.Object is DevExpress.XtraCharts.ConstantLine);
            }
        }

        private void chart_Zoom(object sender, DevExpress.XtraCharts.ChartZoomEventArgs e)
        {
            switch (e.Type)
            {
                case DevExpress.XtraCharts.ChartZoomEventType.ZoomIn:
                    // Gesture 1: Drag->Scale
                    zoomHistory.Push(e.OldXRange);
                    zoomHistory.Push(e.OldYRange);
                    break;
                case DevExpress.XtraCharts.ChartZoomEventType.ZoomInUndo:
                case DevExpress.XtraCharts.ChartZoomEventType.ScrollingUndo:
                    // When the chart undoes a zoom or scroll itself, the newest pair is dropped so
                    // the history matches what is shown.
                    if (zoomHistory.Count >= 2)
                    {
                        zoomHistory.Pop();
                        zoomHistory.Pop();
                    }
                    break;
                default:
                    break;
            }
        }

        private void chart_DoubleClick(object sender, EventArgs e)
        {
            // Shift+Ctrl double-click is a diagnostic: it shows one line per curve in a message
            // box and toggles the legend.
            if (Control.ModifierKeys == (Keys.Shift | Keys.Control))
            {
                var msg = this.ShowCurves();
                this.ShowClients();
                chart.Legend.Visibility = chart.Legend.Visibility == DevExpress.Utils.DefaultBoolean.True ?
                    DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True;
                MessageBox.Show(msg);
                return;
            }

            // Restores the previous zoom level, popping Y then X in reverse of how chart_Zoom
            // pushed them.
            if (zoomHistory.Count >= 2)
            {
                // Gesture 1: Drag->Scale
                DevExpress.XtraCharts.RangeInfo old = zoomHistory.Pop();
                this.plot.AxisY.VisualRange.SetMinMaxValues(old.MinValue, old.MaxValue);
                old = zoomHistory.Pop();
                this.plot.AxisX.VisualRange.SetMinMaxValues(old.MinValue, old.MaxValue);
            }

            // Gesture 2: Double-Click->Reset-to-Default-Zoom-Level
            if (zoomHistory.Count < 2)
            {
                this.plot.AxisX.VisualRange.Auto = true;
                this.plot.AxisY.VisualRange.Auto = true;
                for (int cnt = 0; cnt < this.plot.SecondaryAxesY.Count; cnt++)
                {
                    this.plot.SecondaryAxesY[cnt].VisualRange.Auto = true;
                }
            }

            chart.Refresh();
        }

        public void RegisterOven(IGraphClient ovenClient)
        {
            // The oven client owns series 0, the designer-built series, through its Tag.
            m_ovenClient = ovenClient;
            if (chart.Series.Count > 0)
            {
                chart.Series[0].Tag = ovenClient;

                // Ensure the oven curve color is red (fix issue #29421).
                ((DevExpress.XtraCharts.LineSeriesView)chart.Series[0].View).Color = Color.Red;
            }
            if (ovenClient == null)
            {
                // With no oven, the menu handler runs and enters or leaves oven-only mode
                // according to the item's current Checked state.
                mnuOnlyOven_Click(this, EventArgs.Empty);
            }
            else
            {
                // The oven curve is kept sticky; RedrawAll then regraphs the oven followed by
                // every other client.
                m_ovenClient.IsSticky = true;
                RedrawAll();
            }
        }

        /// <summary>
        /// Makes newClient the current client, keeps only sticky clients besides it, and asks it to
        /// regraph; a client equal to one already listed replaces that entry.
        /// </summary>
        public void Register(IGraphClient newClient)
        {
            // Cannot Register a non-existing client.
            // curve will not be cleared!!
            if (newClient == null)
            {
                return;
            }

            // All secondary axes are hidden first and re-shown below only for series still on the
            // chart.
            SetPlotVisibility();

            bool seen = false;
            // Walks backwards so RemoveAt is safe; a matching entry passes its sticky flag to the
            // new instance and all its series are retagged, so later Equals tests and tags refer
            // to the same object.
            for (int cnt = clients.Count - 1; cnt >= 0; cnt--)
            {
                if (newClient.Equals(clients[cnt]))
                {
                    // Re-registering a sticky curve
                    newClient.IsSticky = clients[cnt].IsSticky;
                    foreach (DevExpress.XtraCharts.Series series in this.chart.Series)
                    {
                        if (newClient.Equals(series.Tag))
                        {
                            series.Tag = newClient;
                        }
                    }
                    clients[cnt] = newClient;
                    seen = true;
                }
                else if (!clients[cnt].IsSticky)
                {
                    // removing a nonsticky client
                    DeleteCurves(clients[cnt]);
                    // Non-sticky clients other than the new one lose their curves and entry.
                    clients.RemoveAt(cnt);
                }
            }

            // Showing the Y-axis of each additional curve.
            // Change request 006-6355
            for (int index = 1; index < this.chart.Series.Count; index++)
            {
                (this.chart.Series[index].View as DevExpress.XtraCharts.LineSeriesView).AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            }

            // A client not already listed starts non-sticky; a re-registered one keeps the flag
            // copied above.
            if (!seen) // adding a new client
            {
                clients.Add(newClient);
                newClient.IsSticky = false;
            }

            // Redraw makes newClient current before calling its RegraphRequest.
            Redraw(newClient);
        }

        /// <summary>
        /// Scans from the last series down to index 1, so series 0 (the oven) is never removed and
        /// each removal shifts only entries already checked.
        /// </summary>
        private void DeleteCurves(IGraphClient client)
        {
            int cnt = chart.Series.Count;
            while (--cnt > 0)
            {
                if (client.Equals(chart.Series[cnt].Tag))
                {
                    chart.Series.RemoveAt(cnt);
                }
            }
        }

        /// <summary>
        /// One line per series with index, owner name, Y-axis title and first point value, shown by
        /// the Shift+Ctrl double-click.
        /// </summary>
        private string ShowCurves()
        {
            // debug only
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < this.chart.Series.Count; i++)
            {
                var series = chart.Series[i];
                var tag = series.Tag as IGraphClient;
                var name = tag == null ?
                    string.Empty :
                    tag.DisplayName;
                var axis = (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY;
                builder.AppendLine(string.Format("#{0} {3}: {1:G5} {2}", i, axis.Title.Text, series.Points[0].Values[0], name));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Lists each client's name and sticky flag, oven client first.
        /// </summary>
        private string ShowClients()
        {
            StringBuilder builder = new StringBuilder();
            if (this.m_ovenClient != null)
            {
                builder.AppendLine(this.ShowClient(this.m_ovenClient));
            }

            for (int i = 0; i < this.clients.Count; i++)
            {
                builder.AppendLine(this.ShowClient(this.clients[i]));
            }

            return builder.ToString();
        }

        private string ShowClient(IGraphClient client)
        {
            return string.Format("{0}: {1}", client.DisplayName, client.IsSticky);
        }

        /// <summary>
        /// Regraphs the oven first, then each listed client by index; since Redraw(int) sets
        /// m_client each time, the last client in the list ends up current.
        /// </summary>
        public void RedrawAll()
        {
            if (m_ovenClient == null)
            {
                return;
            }

            // redraw oven first
            this.m_ovenClient.RegraphRequest();
            for (int cnt = 0; cnt < clients.Count; cnt++)
            {
                this.Redraw(cnt);
            }
        }

        /// <summary>
        /// Clients not in the list are ignored.
        /// </summary>
        public void Redraw(IGraphClient client)
        {
            int index = clients.IndexOf(client);
            if (index < 0)
            {
                return;
            }

            Redraw(index);
        }

        /// <summary>
        /// Sets m_client before RegraphRequest so any curve built while it is current, via
        /// CreateNewSeries or SetOtherRamp, is tagged with and matched against this client.
        /// </summary>
        private void Redraw(int index)
        {
            if (m_ovenClient == null) // must have oven!
            {
                return;
            }

            this.m_client = this.clients[index];
            this.m_client.RegraphRequest();
        }

        /// <summary>
        /// Maps a value to the same relative position in another axis's visible range; for example
        /// 25 on a 0..100 axis gives ratio 0.25, which becomes 2.5 on a 0..10 axis.
        /// </summary>
        private double ConvertAxisValue(double value, DevExpress.XtraCharts.Axis fromAxis, DevExpress.XtraCharts.Axis toAxis)
        {
            double ratio = ((double)fromAxis.VisualRange.MinValue - value) / ((double)fromAxis.VisualRange.MinValue - (double)fromAxis.VisualRange.MaxValue);
            return ((double)toAxis.VisualRange.MinValue) + (ratio * ((double)toAxis.VisualRange.MaxValue - (double)toAxis.VisualRange.MinValue));
        }

        /// <summary>
        /// Legend reads "name: units", plus "*" when sticky; units come from the axis title that
        /// ProcessUnitsType set, so the axis must be assigned first.
        /// </summary>
        private void SetLegendText(DevExpress.XtraCharts.Series series, IGraphClient client)
        {
            var axis = (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY;
            series.LegendText = string.Format("{0}: {1}{2}",
                client.DisplayName,
                axis.Title.Text,
                client.IsSticky ? "*" : string.Empty);
        }

        /// <summary>
        /// Adds or removes the trailing "*" on the client's series; the oven client is skipped
        /// because its legend text is built only by SetOvenRamp.
        /// </summary>
        private void SetLegendStickyIndicator(IGraphClient client)
        {
            if (client.Equals(m_ovenClient))
            {
                return;
            }

            bool isSticky = client.IsSticky;
            foreach (DevExpress.XtraCharts.Series series in this.chart.Series)
            {
                if (client.Equals(series.Tag))
                {
                    // Returns at the first series of this client whose star already matches the
                    // flag, without looking at later series of the same client.
                    bool oldState = series.LegendText.EndsWith("*");
                    // restore the state when value are the same
                    if (isSticky == oldState)
                    {
                        return;
                    }

                    if (isSticky)
                    {
                        series.LegendText += "*";
                    }
                    else
                    {
                        series.LegendText = series.LegendText.TrimEnd(new char[] { '*' });
                    }
                }
            }
        }

        /// <summary>
        /// On a click, copies the X value under the pointer to the clipboard and hides the info
        /// label, then handles a hit series or constant line by the modifier keys held.
        /// </summary>
        private void ReportHotTrack(DevExpress.XtraCharts.HotTrackEventArgs e)
        {
            // Report what we find beneath the mouse if:  
            // <Shift> - toggles 'Sticky' attribute of the curve below the point (or all curves if mouse is over the legend)  
            // <Ctrl> - when sticky, will display a marker at the point beneath the mouse  
            // <Shift><Ctrl> - removes the curve below the point (or, when legend, all 'unstuck' curves)  
            // RTEs: show run time as well.  

            DevExpress.XtraCharts.ChartHitInfo info = e.HitInfo;
            DevExpress.XtraCharts.DiagramCoordinates pos = plot.PointToDiagram(info.HitPoint);
            if (pos != null)
            {
                // Puts the numerical value into the clipboard so the user can copy/paste
                Clipboard.SetText(pos.NumericalArgument.ToString("G3"));
            }

            this.lblInfo.Visible = false;
            DevExpress.XtraCharts.Series series = info.Series as DevExpress.XtraCharts.Series;
            if (series != null) // Hit Series
            {
                IGraphClient client = series.Tag as IGraphClient;
                if (client == null)
                {
                    return;
                }

                // True only for Ctrl alone; Ctrl with Shift does not count.
                bool ctrlhit = Control.ModifierKeys == Keys.Control;
                // Ctrl-click on a curve removes its client; if that client was current, the last
                // remaining client becomes current, or none when the list is empty.
                if (ctrlhit && !info.InLegend) // Remove the client from the graph display
                {
                    for (int cnt = 0; cnt < clients.Count; cnt++)
                    {
                        if (client.Equals(clients[cnt]))
                        {
                            client.IsSticky = false;
                            DeleteCurves(client);
                            clients.RemoveAt(cnt);
                            if (!client.Equals(this.m_client))
                            {
                                return;
                            }

                            this.m_client = (clients.Count > 0) ? clients[clients.Count - 1] : null;

                            return;
                        }
                    }
                }

                // XOR with ctrlhit flips the sticky flag only when Ctrl alone is held, which here
                // means a legend entry or a client not in the list.
                client.IsSticky ^= ctrlhit;
                if (Control.ModifierKeys == Keys.Control)
                {
                    this.SetLegendStickyIndicator(client);
                }

                // Builds a line like "name: [value units, argument axis-title]" with "*" when
                // sticky and shows it in lblInfo.
                if (pos != null)
                {
                    // Because this is a XY Diagram the point values are sorted
                    var axis = (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY;
                    double value;
                    if (info.InLegend)
                    {
                        // The series values are transformed via legend, so
                        // we should not transform them again.
                        value = series.Points[0].Values[0];
                    }
                    else
                    {
                        // PointToDiagram reports against the primary Y axis, so the value is
                        // mapped onto the series's own axis, whose range differs.
                        value = ConvertAxisValue(pos.NumericalValue, plot.AxisY, axis);
                    }
                    string message = string.Format("{0}: [{1:G5} {2}, {3:G5} {4}]{5}",
                        client.DisplayName,
                        value,
                        axis.Title.Text,
                        pos.NumericalArgument,
                        plot.AxisX.Title.Text,
                        client.IsSticky ? "*" : string.Empty);
                    // hey, sticky isn't really a display string.   Caller should combine if desired.
                    SetInfoText(message);
                }
                return;
            }

            DevExpress.XtraCharts.ConstantLine line = info.ConstantLine;
            if (line != null) // Hit ConstantLine
            {
                // Ctrl-click removes an event line, but never the post-run line at index 0.
                if ((Control.ModifierKeys == Keys.Control) && (plot.AxisX.ConstantLines[0] != line))
                {
                    // Ctrl-Click Removes RTE
                    plot.AxisX.ConstantLines.Remove(line);
                    return;
                }

                // Any other click on a line shows its name, which for event lines is the key from
                // EventKey.
                SetInfoText(line.Name);
                return;
            }
        }

        /// <summary>
        /// Shows the label flush with the chart's right edge and 1 pixel above its bottom.
        /// </summary>
        private void SetInfoText(string text)
        {
            this.lblInfo.Visible = true;
            this.lblInfo.Text = text;
            this.lblInfo.Left = this.chart.Right - this.lblInfo.Width;
            this.lblInfo.Top = this.chart.Bottom - this.lblInfo.Height - 1;
        }

        private void chart_ObjectSelected(object sender, DevExpress.XtraCharts.HotTrackEventArgs e)
        {
            // Cancelled by default; only series, constant lines and the legend are re-enabled
            // below, and only while a mouse button is down.
            e.Cancel = true; // Don't want the control to show mouse-over hints

            // Only report while a mouse button is down  
            // With this approach, no extra <shift> craziness is necessary to support multiselect feature  
            if (Control.MouseButtons == MouseButtons.None)
            {
                return;
            }

            ReportHotTrack(e);

            if ((e.Object is DevExpress.XtraCharts.ConstantLine) || (e.Object is DevExpress.XtraCharts.Series) || (e.Object is DevExpress.XtraCharts.Legend))
            {
                e.Cancel = false;
            }
        }

        private void AddPoint(List<DevExpress.XtraCharts.SeriesPoint> xylist, double x, double y)
        {
            xylist.Add(NewPoint(x, y));
        }

        /// <summary>
        /// Turns a ramp program into (run time, scaled value) points. Example with run time 20, no
        /// post-run: initial 50, hold 2, one line rate 10 to 150 with hold 3 gives (0,50), (2,50),
        /// (12,150), (15,150), and a final (20,150) to reach the run end.
        /// </summary>
        private DevExpress.XtraCharts.SeriesPoint[] RampToPointArray(RampProgram rp, double scaleFactor)
        {
            if (rp == null)
            {
                return null;
            }

            // time, value at time (x,y)
            List<DevExpress.XtraCharts.SeriesPoint> xylist = new List<DevExpress.XtraCharts.SeriesPoint>();

            double runTime = 0;
            double currentTemp = rp.InitialValue;
            this.AddPoint(xylist, runTime, scaleFactor * currentTemp);
            // With no ramp steps the curve runs flat to the run end; otherwise an initial hold
            // adds a flat start, clamped to the run time by IncrRuntime.
            if ((rp.Ramp == null) || (rp.Ramp.Length == 0))
            {
                runTime = this.m_GCRuntime;
                this.AddPoint(xylist, runTime, scaleFactor * currentTemp);
            }
            else if (rp.InitialHoldTime > 0)
            {
                runTime = IncrRuntime(rp.InitialHoldTime, 0);
                this.AddPoint(xylist, runTime, scaleFactor * currentTemp);
            }

            if (rp.Ramp != null)
            {
                foreach (RampLine line in rp.Ramp)
                {
                    // A rate of zero or less ends the program; later lines are not drawn.
                    if (line.Rate <= 0)
                    {
                        break; // found terminating RampLine
                    }

                    double next = line.Next;
                    // Time to reach the target at the given rate; Abs covers falling values. For
                    // example 50 to 150 at rate 10 takes 10.
                    double dt = Math.Abs((next - currentTemp) / line.Rate);

                    // Issue #23868: To allow the graph to display the OutOfRange variant of runtime for Ballistic Cooldown.
                    if (dt > (this.m_GCRuntime - runTime))
                    {
                        // For ballistic only add the part we actually produced
                        dt = (this.m_GCRuntime) - runTime;
                        // The step is cut at the run end and only the reached value is drawn; with
                        // run time 10 after a hold to 2, the 10-long step is cut to 8, and 50
                        // rising at rate 10 reaches 130 at time 10.
                        if (next > currentTemp)
                        {
                            next = currentTemp + (dt * line.Rate);
                        }
                        else
                        {
                            next = currentTemp - (dt * line.Rate);
                        }
                    }

                    // A step already at its target adds no time and no point.
                    if (dt > 0)
                    {
                        runTime = IncrRuntime(runTime, dt);
                        this.AddPoint(xylist, runTime, scaleFactor * next);
                        currentTemp = next;
                    }
                    // Each hold adds a flat segment at the value just reached, also clamped to the
                    // run end.
                    dt = line.HoldTime;
                    if (dt > 0)
                    {
                        runTime = IncrRuntime(runTime, dt);
                        this.AddPoint(xylist, runTime, scaleFactor * currentTemp);
                    }
                }
            }

            // finish off display
            // Issues 23868, #43]: To allow the distance covered during RunTime to display in the graph.
            // Force the last data point to be at GCRuntime
            if (runTime < this.m_GCRuntime)
            {
                this.AddPoint(xylist, this.m_GCRuntime, scaleFactor * currentTemp);
            }

            // Every call, for the oven or another ramp, updates the shared post-run line: hidden
            // when there is no post-run, otherwise moved to the run end while the curve continues
            // at PostRunValue, e.g. (20, post) and (25, post) for run 20 and post-run 5.
            DevExpress.XtraCharts.ConstantLine ovenPost = plot.AxisX.ConstantLines[0];
            if (this.m_GCPostrun == 0)
            {
                ovenPost.AxisValue = 0;
                ovenPost.Visible = false;
            }
            else
            {
                ovenPost.Visible = true;
                ovenPost.AxisValue = this.m_GCRuntime;
                this.AddPoint(xylist, this.m_GCRuntime, scaleFactor * rp.PostRunValue);
                this.AddPoint(xylist, this.m_GCRuntime + this.m_GCPostrun, scaleFactor * rp.PostRunValue);
            }

            return xylist.ToArray();
        }

        /// <summary>
        /// Name used to find event lines, e.g. description "Valve" at 1.5 gives "Valve @ &lt;X-axis
        /// title&gt; = 1.5"; it includes the X-axis title, so lookups match only while that title
        /// is unchanged.
        /// </summary>
        private string EventKey(string description, double runTime)
        {
            return string.Format("{0} @ {2} = {1:G5}", description, runTime, plot.AxisX.Title.Text);
        }

        /// <summary>
        /// Adds or removes a run-time event line; returns true only when a line was added.
        /// </summary>
        public bool AddEvent(string title, string description, double runTime)
        {
            if (string.IsNullOrEmpty(description))
            {
                // An empty description clears every event line, keeping the post-run line.
                mnuClearRTEs_Click(null, null);
                return false;
            }

            this.WantRTEs = true;

            // CR-50121: Use a combination of description and time to decide if this is an add or remove
            // Assumes that we are not adding the same event... potentially a risky assumption though
            // Enhancement would be for the Run Control to note an ID and use that to track events independent of display
            string name = EventKey(description, runTime);
            // The same description and run time toggle the event: an existing line is removed and
            // false is returned.
            DevExpress.XtraCharts.ConstantLine line = plot.AxisX.ConstantLines.GetConstantLineByName(name);
            if (line != null)
            {
                plot.AxisX.ConstantLines.Remove(line);
                return false; // removed
            }

            // A new event needs a title; without one nothing is added.
            if (string.IsNullOrEmpty(title))
            {
                return false;
            }

            line = new DevExpress.XtraCharts.ConstantLine();
            line.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.DashDotDot;
            line.Name = name;
            line.Title.Text = title;
            line.ShowInLegend = false;
            line.AxisValue = runTime;
            plot.AxisX.ConstantLines.Add(line);
            return true;
        }

        /// <summary>
        /// Finds the event by its old description and time, then renames, retitles and moves it and
        /// shows its new key in lblInfo; returns false when no line matches.
        /// </summary>
        public bool UpdateEvent(string description, double runTime, 
            string newTitle, string newDescription, double newRunTime)
        {
            // Assumes that we are not updating the same event... potentially a risky assumption though
            // Enhancement would be for the Run Control to note an ID and use that to track events independent of display
            string name = EventKey(description, runTime);
            DevExpress.XtraCharts.ConstantLine line = plot.AxisX.ConstantLines.GetConstantLineByName(name);
            if (line == null)
            {
                return false;
            }

            line.Name = EventKey(newDescription, newRunTime);
            line.Title.Text = newTitle;
            line.AxisValue = newRunTime;
            SetInfoText(line.Name);
            return true;
        }

        /// <summary>
        /// Maps a unit type to its axis, sets the axis title to the display units and returns the
        /// display multiplier through scaleFactor.
        /// </summary>
        private DevExpress.XtraCharts.AxisYBase ProcessUnitsType(UnitsTypes units, out double scaleFactor)
        {
            // This helper method determines whether we've seen a series yet, if not it builds one and then returns
            // the scaling factor
            QPInfo qp = new QPInfo();
            qp.SetupField(units);
            DevExpress.XtraCharts.Axis axis = null;
            switch (units)
            {
                // Temperature and any unlisted type use the primary Y axis; the secondary indexes
                // follow the designer order of pressure 0, flow 1, velocity 2.
                case UnitsTypes.Temperature:
                default:
                    axis = plot.AxisY;
                    break;
                case UnitsTypes.Pressure:
                    axis = plot.SecondaryAxesY[0];
                    break;
                case UnitsTypes.Flow:
                    axis = plot.SecondaryAxesY[1];
                    break;
                case UnitsTypes.Velocity:
                    axis = plot.SecondaryAxesY[2];
                    break;
            }
            scaleFactor = qp.DisplayMultiplier;
            // The title is overwritten on each call, so the last curve drawn on an axis sets its
            // units text.
            axis.Title.Text = qp.DisplayUnits;
            return (DevExpress.XtraCharts.AxisYBase)axis;
        }

        private DevExpress.XtraCharts.Series AddNewCurve()
        {
            DevExpress.XtraCharts.Series series = this.CreateNewSeries();
            // Color comes from the count before adding; with 3 series and the default 10 colors
            // the new curve gets index 3, Blue.
            int index = chart.Series.Count % m_curveColors.Length;
            (series.View as DevExpress.XtraCharts.LineSeriesView).Color = m_curveColors[index];
            chart.Series.Add(series);
            return series;
        }

        /// <summary>
        /// Used for placeholder curves inside a client's block; no palette color is assigned here.
        /// </summary>
        private DevExpress.XtraCharts.Series InsertNewCurve(int position)
        {
            DevExpress.XtraCharts.Series newseries = this.CreateNewSeries();
            chart.Series.Insert(position, newseries);
            return newseries;
        }

        /// <summary>
        /// Plain line series with markers and labels off, tagged with the current client.
        /// </summary>
        private DevExpress.XtraCharts.Series CreateNewSeries()
        {
            DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series(string.Empty, DevExpress.XtraCharts.ViewType.Line);
            series.Label.TextPattern = "{V:N0}";
            series.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            (series.View as DevExpress.XtraCharts.LineSeriesView).MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series.Tag = this.m_client;

            return series;
        }

        /// <summary>
        /// Draws the current client's pressure and flow curves, plus velocity when m_maxCurves is
        /// 3, from one time-stamped list, reusing the client's existing block of series when
        /// present.
        /// </summary>
        public void SetOtherRamp(Pneumatics[] pfvList, bool isFlowControlled)
        {
            if (plot == null)
            {
                return;
            }
            if ((pfvList == null) || (pfvList.Length == 0))
            {
                return;
            }

            try
            {
                chart.SuspendLayout();
                DevExpress.XtraCharts.SeriesPoint[] pv = new DevExpress.XtraCharts.SeriesPoint[pfvList.Length];
                int start_pos = chart.Series.Count;
                // Scans down to index 1 for this client's last series. If the series below is also
                // its own, the block of m_maxCurves is reused from its first entry; otherwise
                // placeholders are inserted after the found series so the block is consecutive.
                // Example with 2 curves and [oven, A]: one series is inserted at 2 and the block
                // starts at 1.
                while (--start_pos > 0)
                {
                    if (this.m_client.Equals(chart.Series[start_pos].Tag))
                    {
                        if (this.m_client.Equals(chart.Series[start_pos - 1].Tag))
                        {
                            // Reuse the existing axis and curve if 
                            // there is pneumatic curves already.
                            start_pos -= (m_maxCurves - 1);
                            break;
                        }
                        else
                        {
                            // All pneumatic curves will be inserted in 
                            // sequence as needed by graph
                            // Create a placeholder for the other plot
                            for (int index = 1; index < m_maxCurves; index++)
                            {
                                InsertNewCurve(start_pos + 1);
                            }
                            break;
                        }
                    }
                }

                for (int plotCount = 0; plotCount < m_maxCurves; plotCount++)
                {
                    DevExpress.XtraCharts.Series series;
                    // start_pos above 0 means a block was found and is refilled; at 0 no series
                    // matched and each curve is appended.
                    if (start_pos > 0)
                    {
                        series = chart.Series[start_pos + plotCount];
                        series.Points.Clear();
                    }
                    else
                    {
                        series = AddNewCurve();
                    }

                    double scale;
                    switch (plotCount)
                    {
                        case 0:
                            (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY =  ProcessUnitsType(UnitsTypes.Pressure, out scale);
                            (series.View as DevExpress.XtraCharts.LineSeriesView).LineStyle.DashStyle = isFlowControlled ? DevExpress.XtraCharts.DashStyle.Dash : DevExpress.XtraCharts.DashStyle.Solid;
                            for (int i = 0; i < pv.Length; i++)
                            {
                                pv[i] = NewPoint(pfvList[i].time, pfvList[i].Pin * scale);
                            }
                            break;
                        case 1:
                            (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY = ProcessUnitsType(UnitsTypes.Flow, out scale);
                            (series.View as DevExpress.XtraCharts.LineSeriesView).LineStyle.DashStyle = isFlowControlled ? DevExpress.XtraCharts.DashStyle.Solid : DevExpress.XtraCharts.DashStyle.Dash;
                            for (int i = 0; i < pv.Length; i++)
                            {
                                pv[i] = NewPoint(pfvList[i].time, pfvList[i].Flow * scale);
                            }
                            break;
                        case 2:
                            (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY = ProcessUnitsType(UnitsTypes.Velocity, out scale);
                            (series.View as DevExpress.XtraCharts.LineSeriesView).LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dot;
                            for (int i = 0; i < pv.Length; i++)
                            {
                                pv[i] = NewPoint(pfvList[i].time, pfvList[i].Velocity * scale);
                            }
                            break;
                    }

                    // 006-6355: showing the Y-axis of the curve
                    (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;

                    this.SetLegendText(series, this.m_client);

                    // pv is refilled with new points on each pass, so every series gets its own
                    // SeriesPoint objects.
                    series.Points.AddRange(pv);
                }
            }
            catch
            {
                // Just swallow the failure if we can't update the graph for some reason
                // This shouldn't be a fatal problem when it fails.
            }
            finally
            {
                // Layout is resumed even after the catch swallowed an exception.
                chart.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Creates a new point for the specifed series.
        /// </summary>
        /// <param name="x">...X values of the new point</param>
        /// <param name="y">...Y values of the new point, if NaN, then the point is 'hidden'</param>
        /// <returns>A new set of points</returns>
        private DevExpress.XtraCharts.SeriesPoint NewPoint(double x, double y)
        {
            DevExpress.XtraCharts.SeriesPoint point =
                new DevExpress.XtraCharts.SeriesPoint(x);

            // Don't display Oven points when they're disabled or GC is inactive
            if (double.IsNaN(y))
            {
                point.IsEmpty = true;
            }
            else
            {
                point.Values = new double[] { y };
            }

            return point;
        }

        /// <summary>
        /// Draws a single ramp curve for the current client on the axis for the given units,
        /// reusing its existing series when found.
        /// </summary>
        public void SetOtherRamp(RampProgram rp, UnitsTypes units)
        {
            if (rp == null)
            {
                return;
            }
            if (plot == null)
            {
                return;
            }
            try
            {
                chart.SuspendLayout();
                DevExpress.XtraCharts.Series series = null;
                int start_pos = chart.Series.Count;
                // Scans from the last series down to index 1, so the oven series at 0 is skipped.
                // The first match from the end is taken as this client's curve, and up to
                // m_maxCurves-1 series just below it, down to index 1, that carry the same Tag are
                // removed. This turns a pressure/flow block back into a single ramp curve.
                while (--start_pos > 0)
                {
                    if (this.m_client.Equals(chart.Series[start_pos].Tag))
                    {
                        series = chart.Series[start_pos];
                        for (int cnt = 1; cnt < m_maxCurves && start_pos > 1; cnt++)
                        {
                            start_pos--;
                            if (this.m_client.Equals(chart.Series[start_pos].Tag))
                            {
                                chart.Series.RemoveAt(start_pos);
                            }
                        }
                        break;
                    }
                }
                // A found series keeps its position and color and only loses its points; otherwise
                // a new curve is appended.
                if (series != null)
                {
                    series.Points.Clear();
                }
                else
                {
                    series = AddNewCurve();
                }

                double scale;
                (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY = ProcessUnitsType(units, out scale);

                // 006-6355: showing the Y-axis of the curve
                (series.View as DevExpress.XtraCharts.LineSeriesView).AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;

                this.SetLegendText(series, this.m_client);
                (series.View as DevExpress.XtraCharts.LineSeriesView).LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Solid;
                // The curve ends at the run and post-run times set by the last SetOvenRamp.
                series.Points.AddRange(RampToPointArray(rp, scale));
            }
            catch
            {
                // Just swallow it if we can't update the graph
            }
            finally
            {
                chart.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Redraws series 0 from the oven program and sets the run and post-run times that later
        /// ramps use; both fields are set before RampToPointArray reads them.
        /// </summary>
        public void SetOvenRamp(RampProgram rp, double postrunTime)
        {
            if (rp == null)
            {
                return;
            }
            if (plot == null)
            {
                return;
            }

            try
            {
                chart.SuspendLayout();
                chart.Series[0].Points.Clear();

                // Update Postrun axis value and name
                this.m_GCPostrun = postrunTime;
                if (postrunTime > 0)
                {
                    // The post-run line is named like an event key so clicking it shows its title
                    // and time.
                    plot.AxisX.ConstantLines[0].Name = EventKey(plot.AxisX.ConstantLines[0].Title.Text, postrunTime);
                }

                // Set GCRuntime and resume
                m_GCRuntime = rp.TotalRampTime();
                // A program with no positive total time falls back to MaxRunTime so curves still
                // span a full run.
                if (m_GCRuntime <= 0)
                {
                    m_GCRuntime = RampProgram.MaxRunTime;
                }

                double scale;
                (chart.Series[0].View as DevExpress.XtraCharts.LineSeriesView).AxisY = ProcessUnitsType(UnitsTypes.Temperature, out scale);

                // Expand current axis ranges
                plot.AxisY.VisualRange.Auto = true;
                plot.AxisX.VisualRange.Auto = true;
                chart.Series[0].Points.AddRange(RampToPointArray(rp, scale));
                this.SetLegendText(chart.Series[0], this.m_ovenClient);
            }
            catch
            {
                // Swallow it if we can't update the graph
            }
            finally
            {
                chart.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Adds dt but never passes the run end; for example 18 plus 5 with run time 20 gives 20.
        /// </summary>
        private double IncrRuntime(double runTime, double dt)
        {
            runTime += dt;
            if (runTime > m_GCRuntime)
            {
                return m_GCRuntime;
            }
            return runTime;
        }
    }
}
