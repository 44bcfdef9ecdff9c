/*
 * Licence flags combined bitwise in a 64-bit value; each member but None is its own bit, so
 * several licences can be held together.
 */
using System;

// ReSharper disable InconsistentNaming
namespace DORDANOR.Common.Core
{
    [Flags]
    public enum VellelioLicence : ulong
    {
        None = 0UL,
        Any = 1UL << 0,

        Base = 1UL << 1,
        Light = 1UL << 2,
        HvacStandalone = 1UL << 3,
        ComponentsStandalone = 1UL << 4,

        AdvancedCom = 1UL << 5,
        AdvancedCfd = 1UL << 6,
        AdvancedOptimize = 1UL << 7,

        DriveTransient = 1UL << 8,
        /// <summary>
        /// Bit 9 is skipped here, as is bit 15 before Eco.
        /// </summary>
        DriveEngine = 1UL << 10,
        Hvac = 1UL << 11,
        Components = 1UL << 12,
        Eltavel = 1UL << 13,
        PostProcessor = 1UL << 14,

        Eco = 1UL << 16,

        InternalUsage = 1UL << 31
    }
}
