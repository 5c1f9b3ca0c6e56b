/*
 * Tests ramp run-time totals, pressure display units and config-setting fallbacks. Each pressure
 * case writes a temporary config file holding only the given PressureUnits setting and starts a
 * fresh AppDomain that uses it. Because PressureProbe derives from MarshalByRefObject, Show runs
 * inside that domain, reads the setting there and returns a plain string.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace Agilent.Analytical.UIShared.Tests
{
    public class RulesTests
    {
        [Fact]
        public void TotalRampTimeAddsHoldsAndRampsUpToTheTerminatorAndIsCapped()
        {
            RampProgram program = new RampProgram();
            program.InitialValue = 200;
            program.InitialHoldTime = 1;
            program.Ramp = new RampLine[]
            {
                new RampLine { Rate = 20, Next = 100, HoldTime = 2 },
                new RampLine { Rate = 10, Next = 150, HoldTime = 0.5 },
                new RampLine { Rate = -1, Next = 400, HoldTime = 9 },
                new RampLine { Rate = 10, Next = 400, HoldTime = 9 }
            };
            // Trace: hold 1, then 200 to 100 at rate 20 takes 5, hold 2, then 100 to 150 at rate
            // 10 takes 5, hold 0.5, giving 13.5. The negative rate ends the program, so the lines
            // after it add nothing.
            Assert.Equal(1 + 5 + 2 + 5 + 0.5, program.TotalRampTime(), 9);

            // At rate 0.01 the first ramp alone takes 10000, so the total comes back as
            // MaxRunTime.
            program.Ramp[0].Rate = 0.01;
            Assert.Equal(RampProgram.MaxRunTime, program.TotalRampTime());
        }

        [Fact]
        public void PressureIsShownInTheUnitThatPressureUnitsNames()
        {
            Assert.Equal("kPa 6.894757", PressureIn("kPa"));
            Assert.Equal("bar 0.06894757", PressureIn("bar"));
            // An unknown unit and a missing setting both fall back to psi with multiplier 1.
            Assert.Equal("psi 1", PressureIn("mmHg"));
            Assert.Equal("psi 1", PressureIn(null));
        }

        [Fact]
        public void GetConfigSettingFallsBackForAMissingOrBadValue()
        {
            Assert.True(Utility.GetConfigSetting<bool>("ShowColumnVelocity", false));
            // BadNumber exists but does not parse as an int, so the default 7 is returned.
            Assert.Equal(7, Utility.GetConfigSetting<int>("BadNumber", 7));
            Assert.Equal(7, Utility.GetConfigSetting<int>("NoSuchKey", 7));
        }

        /// <summary>
        /// QPInfo's pressure units and multiplier in a domain whose appSettings hold only the
        /// given PressureUnits (none for null).
        /// </summary>
        private static string PressureIn(string unit)
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings>"
                + (unit == null ? string.Empty : "<add key='PressureUnits' value='" + unit + "'/>")
                + "</appSettings></configuration>");
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            AppDomain domain = AppDomain.CreateDomain("PressureUnits", null, setup);
            try
            {
                return ((PressureProbe)domain.CreateInstanceAndUnwrap(typeof(PressureProbe).Assembly.FullName, typeof(PressureProbe).FullName)).Show();
            }
            finally
            {
                // Both cleanup steps run even when creating the probe or calling Show throws.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }
    }

    public class PressureProbe : MarshalByRefObject
    {
        public string Show()
        {
            QPInfo qp = new QPInfo();
            qp.SetupField(UnitsTypes.Pressure);
            // The invariant culture keeps the decimal point fixed on any machine, so the strings
            // compare exactly.
            return qp.DisplayUnits + " " + qp.DisplayMultiplier.ToString(CultureInfo.InvariantCulture);
        }
    }
}
