using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.Analytical.UIShared.Example
{
    /// <summary>
    /// The host's oven: draws its temperature program.
    /// </summary>
    internal class OvenClient : IGraphClient
    {
        private readonly RampGraph m_graph;

        public OvenClient(RampGraph graph)
        {
            this.m_graph = graph;
        }

        public string DisplayName
        {
            get { return "Oven"; }
        }

        public bool IsSticky { get; set; }

        public void RegraphRequest()
        {
            RampProgram program = new RampProgram();
            program.InitialValue = 50;
            program.InitialHoldTime = 2;
            program.Ramp = new RampLine[]
            {
                new RampLine { Rate = 10, Next = 200, HoldTime = 5 },
                new RampLine { Rate = 20, Next = 300, HoldTime = 3 },
                new RampLine()
            };
            program.PostRunValue = 320;
            // With 2 min of post run, the curve steps to 320 at 30 min and runs to 32.
            this.m_graph.SetOvenRamp(program, 2);
        }
    }

    /// <summary>
    /// The host's front inlet, in constant flow: its pressure follows the oven.
    /// </summary>
    internal class InletClient : IGraphClient
    {
        private readonly RampGraph m_graph;

        public InletClient(RampGraph graph)
        {
            this.m_graph = graph;
        }

        public string DisplayName
        {
            get { return "Front Inlet"; }
        }

        public bool IsSticky { get; set; }

        public void RegraphRequest()
        {
            Pneumatics[] points = new Pneumatics[]
            {
                new Pneumatics { time = 0, Pin = 10, Flow = 1.2, Velocity = 35 },
                new Pneumatics { time = 2, Pin = 10, Flow = 1.2, Velocity = 35 },
                new Pneumatics { time = 17, Pin = 18, Flow = 1.2, Velocity = 31 },
                new Pneumatics { time = 30, Pin = 22, Flow = 1.2, Velocity = 29 }
            };
            this.m_graph.SetOtherRamp(points, true);
        }
    }

    internal static class Program
    {
        /// <summary>
        /// WinForms needs a single-threaded apartment for the message loop, clipboard and OLE drag
        /// and drop.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form();
            form.Text = "RampGraph example";
            form.Size = new Size(800, 500);
            RampGraph graph = new RampGraph();
            graph.Dock = DockStyle.Fill;
            form.Controls.Add(graph);

            graph.ShowHelp += delegate(object sender, EventArgs e)
            {
                MessageBox.Show("Right-click the graph or click Options for its menu.", form.Text);
            };
            // The oven is registered first because, with no oven, the graph asks no client to
            // draw. Other curves are also clipped at the oven's run end.
            graph.RegisterOven(new OvenClient(graph));
            graph.Register(new InletClient(graph));
            // Adding the same description at the same time again removes the line.
            graph.AddEvent("Valve 1 on", "Valve 1 on", 5.0);

            Application.Run(form);
        }
    }
}
