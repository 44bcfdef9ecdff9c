/*
 * Attaches connector metadata to a property; AllowMultiple lets one property carry several
 * connectors, for example one per context.
 */
using System;

namespace DORDANOR.Common.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class SignalPathConnectorAttribute : Attribute
    {
        public ModelingContext Context { get; set; }
        public ConnectorType ConnectorType { get; set; }
        public string TranslationId { get; set; }

        public string ToolTipKey { get; set; }
    }
}
