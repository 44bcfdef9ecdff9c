/*
 * Parts component that adds nothing and passes both IDs to VizTypeVellelioCompParts.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompAirFlap : VizTypeVellelioCompParts
    {
        public VizTypeVellelioCompAirFlap(String typeId, string componentId)
            : base(typeId, componentId)
        { }
    }
}
