/*
 * Metadata attributes for output properties. HdmbOutputAttribute may be placed several times on
 * one property. Each placement carries a translation id plus output type, Hx context, port type,
 * value context and visibility. HdmbPartsAttribute carries only output type and visibility. An
 * enum property left unset takes its first member, value 0: None, Static or Visible.
 */
using System;

namespace Dordanor.HdmbLib.Atrributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple=true)]
    public class HdmbOutputAttribute : Attribute
    {
        public string TranslationId { get; set; }
        public HdmbOutputType OutputType { get; set; }       
        public HdmbHxContext HxContext { get; set; }
        public HdmbPortType PortType { get; set; }
        public HdmbValueContext ValueContext { get; set; }
        public HdmbVisibility Visibility { get; set; }
    }

    public enum HdmbValueContext
    {
        None,
        Difference,
        Average,
        Minimum,
        Maximum
    }

    public enum HdmbPortType
    {
        None,
        Entry,
        Exit
    }

    public enum HdmbHxContext
    {
        None,
        Inner,
        Outer
    }

    public class HdmbPartsAttribute : Attribute
    {
        public HdmbOutputType OutputType { get; set; }
        public HdmbVisibility Visibility { get; set; }
    }
}
