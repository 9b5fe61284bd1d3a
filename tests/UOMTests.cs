/*
 * Checks unit lookup and the default unit of a UnitType, and how UnitTypes keeps one UnitType per
 * Dimensional system. It also checks how UOM.GetUnitClassKey builds a key from a unit class and a
 * flow basis.
 */
using Xunit;

namespace Common.Tests
{
    public class UOMTests
    {
        /// <summary>
        /// Builds a temperature type holding F and C, keyed by their symbols.
        /// </summary>
        private static UnitType TemperatureType()
        {
            UnitType unitType = new UnitType("Temperature", "temp");
            unitType.Units.Add("F", new Unit("F", "F", "F", "Fahrenheit", 1.0, 1.0));
            unitType.Units.Add("C", new Unit("C", "C", "C", "Celsius", 1.0, 1.0));
            return unitType;
        }

        [Fact]
        public void DefaultUnitIsLookedUpInUpperCaseAndClearedWhenUnknown()
        {
            UnitType unitType = TemperatureType();
            // A lowercase f still finds F.
            unitType.SetDefaultUnit("f");
            Assert.Equal("F", unitType.DefaultUnit.Symbol);
            Assert.Equal("Celsius", unitType.Get("C").Comment);
            Assert.Equal(2, unitType.GetUnits().Count);
            // An unknown symbol sets the default to null instead of keeping F.
            unitType.SetDefaultUnit("K");
            Assert.Null(unitType.DefaultUnit);
        }

        [Fact]
        public void UnitTypesAreKeptPerSystem()
        {
            UnitTypes unitTypes = new UnitTypes();
            UnitType english = TemperatureType();
            UnitType si = TemperatureType();
            unitTypes.Add(Dimensional.English, english);
            unitTypes.Add(Dimensional.SI, si);
            // Each system returns the type added for it, found with TEMP although the type was
            // built with temp. A system with nothing added gives null.
            Assert.Same(english, unitTypes.GetUnitType(Dimensional.English, "TEMP"));
            Assert.Same(si, unitTypes.GetUnitType(Dimensional.SI, "TEMP"));
            Assert.Null(unitTypes.GetUnitType(Dimensional.Metric, "TEMP"));
        }

        [Fact]
        public void RateKeyFollowsTheBasis()
        {
            Assert.Equal("TEMP", UOM.GetUnitClassKey(UnitClassEnum.Temperature, string.Empty));
            // A rate key is the basis letter plus RATE, with m read as M and lv as V. An unknown
            // basis gives an empty string, and a non-rate class ignores the basis.
            Assert.Equal("MRATE", UOM.GetUnitClassKey(UnitClassEnum.Rate, "m"));
            Assert.Equal("WRATE", UOM.GetUnitClassKey(UnitClassEnum.Rate, "W"));
            Assert.Equal("VRATE", UOM.GetUnitClassKey(UnitClassEnum.Rate, "lv"));
            Assert.Equal(string.Empty, UOM.GetUnitClassKey(UnitClassEnum.Rate, "X"));
        }
    }
}
