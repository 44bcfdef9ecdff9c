/*
 * Enums for output type and visibility, plus OutputRelevantAttribute, whose unset Visibility
 * defaults to Visible, the zero member.
 */
using System;

namespace Dordanor.HdmbLib.Atrributes
{
    public enum HdmbOutputType
    {
        Static,
        Dynamic,
        StaticInstanceSpecific,
        DynamicInstanceSpecific
    }

    public enum HdmbVisibility
    {
        Visible,
        Hidden
    }

    public class OutputRelevantAttribute : Attribute
    {
        public HdmbVisibility Visibility { get; set; }
    }
}
