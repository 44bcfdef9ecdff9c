/*
 * Parts component that adds nothing and passes both IDs to VizTypeVellelioCompParts.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompAcPhe : VizTypeVellelioCompParts
    {
        public VizTypeVellelioCompAcPhe(String typeId, string componentId)
            : base(typeId, componentId)
        { }
    }
}
