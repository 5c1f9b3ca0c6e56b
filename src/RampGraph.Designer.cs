namespace Agilent.Analytical.UIShared
{
    partial class RampGraph
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                chart.SeriesSerializable[0].Dispose();
                (chart.Diagram as DevExpress.XtraCharts.XYDiagram).Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.ConstantLine constantLine1 = new DevExpress.XtraCharts.ConstantLine();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RampGraph));
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY1 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY2 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.SecondaryAxisY secondaryAxisY3 = new DevExpress.XtraCharts.SecondaryAxisY();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel1 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView1 = new DevExpress.XtraCharts.LineSeriesView();
            DevExpress.XtraCharts.PointSeriesLabel pointSeriesLabel2 = new DevExpress.XtraCharts.PointSeriesLabel();
            DevExpress.XtraCharts.LineSeriesView lineSeriesView2 = new DevExpress.XtraCharts.LineSeriesView();
            this.chart = new DevExpress.XtraCharts.ChartControl();
            this.lblInfo = new System.Windows.Forms.Label();
            this.contextGraphMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuShowLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAlwaysDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuOnlyOven = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClearRTEs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGraphHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOptions = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).BeginInit();
            this.contextGraphMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart
            // 
            constantLine1.AxisValueSerializable = "3.9";
            constantLine1.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dash;
            constantLine1.Name = "Post Run";
            constantLine1.ShowBehind = true;
            constantLine1.ShowInLegend = false;
            constantLine1.Title.Text = resources.GetString("resource.Text");
            xyDiagram1.AxisX.ConstantLines.AddRange(new DevExpress.XtraCharts.ConstantLine[] {
            constantLine1});
            xyDiagram1.AxisX.GridLines.Visible = true;
            xyDiagram1.AxisX.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisX.Title.Text = resources.GetString("resource.Text1");
            xyDiagram1.AxisX.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisX.VisibleInPanesSerializable = "-1";
            xyDiagram1.AxisX.WholeRange.AutoSideMargins = false;
            xyDiagram1.AxisX.WholeRange.EndSideMargin = 0D;
            xyDiagram1.AxisX.WholeRange.StartSideMargin = 0D;
            xyDiagram1.AxisY.GridLines.Visible = false;
            xyDiagram1.AxisY.Interlaced = true;
            xyDiagram1.AxisY.Tickmarks.MinorVisible = false;
            xyDiagram1.AxisY.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont")));
            xyDiagram1.AxisY.Title.Text = resources.GetString("resource.Text2");
            xyDiagram1.AxisY.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            xyDiagram1.AxisY.VisibleInPanesSerializable = "-1";
            xyDiagram1.EnableAxisXScrolling = true;
            xyDiagram1.EnableAxisXZooming = true;
            xyDiagram1.EnableAxisYScrolling = true;
            xyDiagram1.EnableAxisYZooming = true;
            secondaryAxisY1.AxisID = 0;
            secondaryAxisY1.Name = "PressureAxis";
            secondaryAxisY1.Tickmarks.MinorVisible = false;
            secondaryAxisY1.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont1")));
            secondaryAxisY1.Title.Text = resources.GetString("resource.Text3");
            secondaryAxisY1.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisY1.VisibleInPanesSerializable = "-1";
            secondaryAxisY2.AxisID = 1;
            secondaryAxisY2.Name = "FlowAxis";
            secondaryAxisY2.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont2")));
            secondaryAxisY2.Title.Text = resources.GetString("resource.Text4");
            secondaryAxisY2.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisY2.VisibleInPanesSerializable = "-1";
            secondaryAxisY3.AxisID = 2;
            secondaryAxisY3.Name = "Velocity";
            secondaryAxisY3.Title.DXFont = ((DevExpress.Drawing.DXFont)(resources.GetObject("resource.DXFont3")));
            secondaryAxisY3.Title.Text = resources.GetString("resource.Text5");
            secondaryAxisY3.Title.Visibility = DevExpress.Utils.DefaultBoolean.True;
            secondaryAxisY3.VisibleInPanesSerializable = "-1";
            xyDiagram1.SecondaryAxesY.AddRange(new DevExpress.XtraCharts.SecondaryAxisY[] {
            secondaryAxisY1,
            secondaryAxisY2,
            secondaryAxisY3});
            this.chart.Diagram = xyDiagram1;
            resources.ApplyResources(this.chart, "chart");
            this.chart.Legend.EquallySpacedItems = false;
            this.chart.Name = "chart";
            series1.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            pointSeriesLabel1.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            pointSeriesLabel1.TextPattern = "{V:N0}";
            series1.Label = pointSeriesLabel1;
            series1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(series1, "series1");
            lineSeriesView1.MarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
            series1.View = lineSeriesView1;
            this.chart.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            pointSeriesLabel2.LineVisibility = DevExpress.Utils.DefaultBoolean.True;
            this.chart.SeriesTemplate.Label = pointSeriesLabel2;
            this.chart.SeriesTemplate.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            this.chart.SeriesTemplate.View = lineSeriesView2;
            // 
            // lblInfo
            // 
            resources.ApplyResources(this.lblInfo, "lblInfo");
            this.lblInfo.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblInfo.Name = "lblInfo";
            // 
            // contextGraphMenu
            // 
            this.contextGraphMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuShowLegend,
            this.mnuAlwaysDisplay,
            this.mnuOnlyOven,
            this.mnuClearRTEs,
            this.toolStripSeparator1,
            this.mnuGraphHelp});
            this.contextGraphMenu.Name = "contextGraphMenu";
            this.contextGraphMenu.ShowCheckMargin = true;
            this.contextGraphMenu.ShowImageMargin = false;
            resources.ApplyResources(this.contextGraphMenu, "contextGraphMenu");
            // 
            // mnuShowLegend
            // 
            this.mnuShowLegend.Checked = true;
            this.mnuShowLegend.CheckOnClick = true;
            this.mnuShowLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuShowLegend.Name = "mnuShowLegend";
            resources.ApplyResources(this.mnuShowLegend, "mnuShowLegend");
            // 
            // mnuAlwaysDisplay
            // 
            this.mnuAlwaysDisplay.CheckOnClick = true;
            this.mnuAlwaysDisplay.Name = "mnuAlwaysDisplay";
            resources.ApplyResources(this.mnuAlwaysDisplay, "mnuAlwaysDisplay");
            this.mnuAlwaysDisplay.Tag = "";
            // 
            // mnuOnlyOven
            // 
            this.mnuOnlyOven.Name = "mnuOnlyOven";
            resources.ApplyResources(this.mnuOnlyOven, "mnuOnlyOven");
            // 
            // mnuClearRTEs
            // 
            this.mnuClearRTEs.Name = "mnuClearRTEs";
            resources.ApplyResources(this.mnuClearRTEs, "mnuClearRTEs");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mnuGraphHelp
            // 
            this.mnuGraphHelp.Name = "mnuGraphHelp";
            resources.ApplyResources(this.mnuGraphHelp, "mnuGraphHelp");
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.Name = "btnOptions";
            // 
            // RampGraph
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.contextGraphMenu;
            this.Controls.Add(this.btnOptions);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.chart);
            this.Name = "RampGraph";
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(secondaryAxisY3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pointSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lineSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.contextGraphMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraCharts.ChartControl chart;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ContextMenuStrip contextGraphMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuShowLegend;
        private System.Windows.Forms.ToolStripMenuItem mnuAlwaysDisplay;
        private System.Windows.Forms.ToolStripMenuItem mnuOnlyOven;
        private System.Windows.Forms.ToolStripMenuItem mnuClearRTEs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuGraphHelp;
        private System.Windows.Forms.Label btnOptions;
    }
}
