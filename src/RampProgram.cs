using System;

namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// One line of a ramp table.
    /// </summary>
    public class RampLine
    {
        /// <summary>
        /// Value units per minute; 0 or below ends the table.
        /// </summary>
        public double Rate { get; set; }

        /// <summary>
        /// The value that the ramp reaches.
        /// </summary>
        public double Next { get; set; }

        /// <summary>
        /// Minutes held at Next.
        /// </summary>
        public double HoldTime { get; set; }
    }

    /// <summary>
    /// A ramp program: an initial value and hold, then the ramp table.
    /// </summary>
    public class RampProgram
    {
        public const double MaxRunTime = 999.99;

        public double InitialValue { get; set; }

        public double InitialHoldTime { get; set; }

        public RampLine[] Ramp { get; set; }

        public double PostRunValue { get; set; }

        /// <summary>
        /// The run time of the program in minutes, capped at MaxRunTime.
        /// </summary>
        public double TotalRampTime()
        {
            double total = this.InitialHoldTime;
            double current = this.InitialValue;
            if (this.Ramp != null)
            {
                foreach (RampLine line in this.Ramp)
                {
                    if (line.Rate <= 0)
                    {
                        break;
                    }

                    total += Math.Abs(line.Next - current) / line.Rate + line.HoldTime;
                    current = line.Next;
                }
            }

            return Math.Min(total, MaxRunTime);
        }
    }
}
