namespace Agilent.Analytical.UIShared
{
    /// <summary>
    /// One point of a pneumatics program, in stored units.
    /// </summary>
    public class Pneumatics
    {
        /// <summary>
        /// Run time in minutes.
        /// </summary>
        public double time { get; set; }

        /// <summary>
        /// Inlet pressure (psi).
        /// </summary>
        public double Pin { get; set; }

        /// <summary>
        /// Column flow (mL/min).
        /// </summary>
        public double Flow { get; set; }

        /// <summary>
        /// Column velocity (cm/s).
        /// </summary>
        public double Velocity { get; set; }
    }
}
