/*
 * Describes units of measure and maps unit classes to key strings. A Unit holds a symbol, two
 * keys, a comment and two coefficients. A UnitType groups Units in a dictionary under string keys
 * and may name a default, and UnitTypes files UnitTypes in one dictionary per Dimensional system
 * under the upper-cased type key. UOM owns one UnitTypes, empty at construction, while the static
 * GetUnitClassKey uses none of that state and turns a UnitClassEnum, plus a basis for Rate, into a
 * key string.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public enum ValueBasis { WT, LV, GV, M }
    public enum CompostionBasisTypes { MoleFrac, MassFrac, LVFrac, MoleFlow, MassFlow, LVFlow, GVFrac, GVFlow }

    public class Unit
    {
        public string Symbol { get; set; }
        public string AspenKey { get; set; }
        public string HYSYSKey { get; set; }
        public string Comment { get; set; }
        public double AspenMutiCoef { get; set; }
        public double HYSYSMutiCoef { get; set; }

        public Unit(string strSymbol, string strAspenKey, string strHYSYS, string strComment, double aspenMutiCoef, double hYSYSMutiCoef)
        {
            Symbol = strSymbol;
            AspenKey = strAspenKey;
            HYSYSKey = strHYSYS;
            Comment = strComment;
            AspenMutiCoef = aspenMutiCoef;
            HYSYSMutiCoef = hYSYSMutiCoef;
        }
        /// <summary>
        /// Units therefore display as their symbol in lists and string formatting.
        /// </summary>
        public override string ToString()
        {
            return Symbol;
        }
    }

    public class UnitType
    {
        public string Name { get; set; }
        public string Key { get; set; }
        public Unit DefaultUnit { get; set; }
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// A public field that GetUnits returns as is, so changes through either reach this type.
        /// Keys must be stored upper-case for SetDefaultUnit to find them, while Get uses the key
        /// exactly as given.
        /// </summary>
        public IDictionary<string, Unit> Units = new Dictionary<string, Unit>();

        public UnitType()
        {}

        public UnitType(string strName, string strKey)
        {
            Name = strName;
            Key = strKey;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unknown key.
        /// </summary>
        public Unit Get(string strKey)
        {
            return Units[strKey];
        }

        /// <summary>
        /// Upper-cases the name before lookup. A match becomes DefaultUnit, and no match resets
        /// DefaultUnit to null, so a bad name clears an earlier default instead of keeping it. A
        /// null name throws on ToUpper.
        /// </summary>
        public void SetDefaultUnit(string strUnit)
        {
            Unit obj;
            Units.TryGetValue(strUnit.ToUpper(), out obj);
            if (obj != null)
            {
                if (this.DefaultUnit != null)
                    DefaultUnit = null;
                DefaultUnit = obj;
                return;
            }
            if (this.DefaultUnit != null)
                DefaultUnit = null;
        }

        public IDictionary<string, Unit> GetUnits()
        {
            return Units;
        }
    }

    /// <summary>
    /// Registry of unit types per measurement system, each keyed by the upper-cased UnitType.Key.
    /// </summary>
    public class UnitTypes
    {
        private IDictionary<string, UnitType> EnglishTypes = new Dictionary<string, UnitType>();
        private IDictionary<string, UnitType> MetricTypes = new Dictionary<string, UnitType>();
        private IDictionary<string, UnitType> SITypes = new Dictionary<string, UnitType>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the same key is added twice for one system,
        /// and a Dimensional value outside the three is ignored.
        /// </summary>
        public void Add(Dimensional dim, UnitType type)
        {

            switch (dim)
            {
                case Dimensional.English:
                    EnglishTypes.Add(type.Key.ToUpper(), type);
                    break;
                case Dimensional.Metric:
                    MetricTypes.Add(type.Key.ToUpper(), type);
                    break;
                case Dimensional.SI:
                    SITypes.Add(type.Key.ToUpper(), type);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Looks up strName as given, without upper-casing, so callers must pass the upper-cased
        /// key that Add stored. An unknown name or system returns null.
        /// </summary>
        public UnitType GetUnitType(Dimensional dim, string strName)
        {
            switch (dim)
            {
                case Dimensional.English:
                    if (!EnglishTypes.ContainsKey(strName))
                        return null;
                    return EnglishTypes[strName];
                case Dimensional.Metric:
                    if (!MetricTypes.ContainsKey(strName))
                        return null;
                    return MetricTypes[strName];
                case Dimensional.SI:
                    if (!SITypes.ContainsKey(strName))
                        return null;
                    return SITypes[strName];
                default:
                    return null;
            }
        }
    }

    public enum Dimensional { English, Metric, SI }

    /// <summary>
    /// Temperature starts at 1, so later members count up from 2 in declaration order, and
    /// inserting a member shifts the number of every member after it.
    /// </summary>
    public enum UnitClassEnum
    {
        Temperature = 1,
        Pressure
        ,
        Mass
        ,
        Time
        ,
        Length
        ,
        FineLength // um
        ,
        Velocity
        ,
        Heat
        ,
        Enthalpy
        ,
        Work
        ,
        Duty
        ,
        HeatCapacity
        ,
        HeatTransferCoefficient // Btu/(hr-sqft-F)
        ,
        ThermalConductivity
        ,
        Viscosity
        ,
        KinematicViscosity
        ,
        SurfaceTension
        ,
        LiquidVolume
        ,
        VaporVolume
        ,
        MoleLiquidVolume
        ,
        MoleVaporVolume
        ,
        LiquidDensity
        ,
        VaporDensity
        ,
        PetroDensity
        ,
        DropTemperature
        ,
        DropPressure
        ,
        Area
        ,
        Rate
        ,
        Dipolemoment // D
        ,
        Fraction
        ,
        FoulingCoefficient // hr-ft2-F/Btu
        ,
        UA // Btu/hr-F
        ,
        VolumEnthalpy
        ,
        HYSYS_ACT_GAS_VFLOW,
        HYSYS_VOL_TO_STD_GAS_VFLOW,
        MolarEnthalpy
    }

    public class UOM
    {

        /// <summary>
        /// Starts empty from the constructor; GetUnitClassKey does not use it.
        /// </summary>
        public UnitTypes _UnitTypes { get; set; }

        public UOM()
        {
            _UnitTypes = new UnitTypes();
        }

        // return AspenPlus Dictionary key of units
        public static string GetUnitClassKey(UnitClassEnum unitClass, string unitClassType)
        {
            // ToUpper runs for every class, so a null unitClassType throws even though only Rate
            // reads the value.
            unitClassType = unitClassType.ToUpper();
            switch (unitClass)
            {
                case UnitClassEnum.Temperature:
                    return ("TEMP");
                case UnitClassEnum.Pressure:
                    return ("PRES");
                case UnitClassEnum.Mass:
                    return ("WT");
                case UnitClassEnum.Time:
                    return ("TIME");
                case UnitClassEnum.Length:
                    return ("LENGTH");
                case UnitClassEnum.FineLength:
                    return ("FLENGTH");
                case UnitClassEnum.Velocity:
                    return ("VELO");
                case UnitClassEnum.Heat:
                    return ("ENERGY");
                case UnitClassEnum.Enthalpy:
                    return ("ENTH");
                case UnitClassEnum.Work:
                    return ("WORK");
                case UnitClassEnum.Duty:
                    return ("DUTY");
                case UnitClassEnum.HeatCapacity:
                    return ("CP");
                case UnitClassEnum.HeatTransferCoefficient:
                    return ("HTCOEF");
                case UnitClassEnum.ThermalConductivity:
                    return ("CONDUCT");
                case UnitClassEnum.Viscosity:
                    return ("VISCOSITY");
                case UnitClassEnum.KinematicViscosity:
                    return ("KVIS");
                case UnitClassEnum.SurfaceTension:
                    return ("SURFACE");
                case UnitClassEnum.LiquidVolume:
                    return ("LIQVOL");
                case UnitClassEnum.VaporVolume:
                    return ("VAPVOL");
                case UnitClassEnum.MoleLiquidVolume:
                    return ("SPVOL");
                case UnitClassEnum.MoleVaporVolume:
                    return ("SPVVOL");
                case UnitClassEnum.LiquidDensity:
                    return ("LDENSITY");
                case UnitClassEnum.VaporDensity:
                    return ("VDENSITY");
                case UnitClassEnum.PetroDensity:
                    return ("XDENSITY");
                // Returns the same key as Temperature.
                case UnitClassEnum.DropTemperature:
                    return ("TEMP");
                case UnitClassEnum.DropPressure:
                    return ("DPRES");
                case UnitClassEnum.Area:
                    return ("AREA");
                // The key depends on the basis letters: M gives MRATE, WT or W gives WRATE, and L,
                // LV, GV, V or G give VRATE. For example, lv upper-cases to LV and returns VRATE.
                // Any other letters reach the break and the empty string below.
                case UnitClassEnum.Rate:
                    {
                        if (unitClassType == "M") // Mole
                            return ("MRATE");
                        else if (unitClassType == "WT" || unitClassType == "W") // mass
                            return ("WRATE");
                        else if (unitClassType == "L" || unitClassType == "LV" || unitClassType == "GV" || unitClassType == "V" || unitClassType == "G") // Volume
                            return ("VRATE");
                    }
                    break;
                case UnitClassEnum.Dipolemoment:
                    return ("DIPO");
                case UnitClassEnum.Fraction:
                    return ("FRACTION");
                case UnitClassEnum.UA:
                    return ("HXCFG");
                case UnitClassEnum.VolumEnthalpy:
                    return ("HVAL");
                case UnitClassEnum.FoulingCoefficient:
                    return ("FOUL");
                case UnitClassEnum.HYSYS_ACT_GAS_VFLOW:
                    return ("HYSYS_ACT_GAS_VFLOW");
                case UnitClassEnum.HYSYS_VOL_TO_STD_GAS_VFLOW:
                    return ("HYSYS_VOL_TO_STD_GAS_VFLOW");
                case UnitClassEnum.MolarEnthalpy:
                    return ("MOLARENTHALPY");
            }

            // Reached only by Rate with an unrecognised basis or by an integer cast that names no
            // member, since each declared member has a case.
            return (string.Empty);
        }
    }
}
