/*
 * Battery module component whose data node name is CellsNodeName; everything else, including
 * construction from its two IDs, comes from the hybrid compound base.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompBatteryModule : VizTypeVellelioHybridCompound
    {
        public override string DataNodeShortName
        {
            get
            {
                return CellsNodeName;
            }
        }

        public VizTypeVellelioCompBatteryModule(String typeId, string componentId)
            : base(typeId, componentId)
        { }
    }
}
