/*
 * Enumerations shared by the namespace: warning and debug levels whose power-of-two values can be
 * combined bitwise, reaction and transfer bases, and where a specification applies.
 */
using System;

namespace Common
{
    public enum WarningLevel { Notes = 1, Warning = 2, Error = 4 }

    /// <summary>
    /// All is 7, the bitwise OR of Notes, Warning and Error.
    /// </summary>
    public enum ShowWarningLevel { Notes = 1, Warning = 2, Error = 4, All = 7 }

    public enum DebugLevel
    {
        Parse = 1,
        BuildP2Object = 2,
        BuildHYSYSObject = 4,
        Convert = 8,
        BuildHYSYSObjects = 16,
        TestHYSYSObjects = 32,
        BuildHYSYSCase = 64,
    }

    public enum RXBasis { CONCENTRATION, PARTIALPRESSURE, FUGACITY, ACTIVITY, MOLEFRACTION, MASSFRACTION }

    public enum TransferBasisEnum{TP, PH, VFT, VFP, DEWP, BUBBLEP, NOSET}

    public enum SpecificationType { STREAM, COLUMNINTERNALSTREAM, UNITOPERATION }
}
