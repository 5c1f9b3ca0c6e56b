namespace Agilent.Analytical.UIShared
{
    public enum UnitsTypes
    {
        Temperature,
        Pressure,
        Flow,
        Velocity
    }

    /// <summary>
    /// How a quantity is shown: its display units and the multiplier from the stored unit
    /// (°C, psi, mL/min, cm/s) to the shown one.
    /// </summary>
    public class QPInfo
    {
        public string DisplayUnits { get; private set; }

        public double DisplayMultiplier { get; private set; }

        public void SetupField(UnitsTypes units)
        {
            this.DisplayMultiplier = 1;
            switch (units)
            {
                case UnitsTypes.Pressure:
                    // Pressure is shown in the unit that the PressureUnits setting names.
                    string unit = Utility.GetConfigSetting<string>("PressureUnits", "psi");
                    if (unit == "kPa")
                    {
                        this.DisplayMultiplier = 6.894757;
                    }
                    else if (unit == "bar")
                    {
                        this.DisplayMultiplier = 0.06894757;
                    }
                    else
                    {
                        unit = "psi";
                    }
                    this.DisplayUnits = unit;
                    break;
                case UnitsTypes.Flow:
                    this.DisplayUnits = "mL/min";
                    break;
                case UnitsTypes.Velocity:
                    this.DisplayUnits = "cm/s";
                    break;
                default:
                    this.DisplayUnits = "°C";
                    break;
            }
        }
    }
}
