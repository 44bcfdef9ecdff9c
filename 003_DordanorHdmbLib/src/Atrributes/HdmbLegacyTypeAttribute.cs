/*
 * Attribute recording extra name strings for a class; AllowMultiple lets one class carry several,
 * as HdmbTable does with two.
 */
using System;

namespace Dordanor.HdmbLib.Atrributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
    public class HdmbLegacyTypeAttribute : Attribute
    {
        public HdmbLegacyTypeAttribute(string legacyName)
        {
            this.LegacyName = legacyName;
        }

        public string LegacyName { get; }
    }
}
