/*
 * Flags enumeration of view kinds: each nonzero member is a distinct power of two, so kinds
 * combine with bitwise OR, and Empty means none.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    [Flags]
    public enum DataViewType
    {
        Empty = 0,
        Table = 2,
        Chart1d = 4,
        Chart2d = 8,
        Chart3d = 16,
        Chart3dVellelioWatercooler = 32,
        Chart3dClassification = 64,
        Chart2dVellelioWatercoolerInner = 128,
        Chart2dVellelioWatercoolerOuter = 256,
        Chart2dVellelioFanPump = 512,
        DiagAreasVellelioWatercooler = 1024,
        DiagAirPath = 2048
    }
}
