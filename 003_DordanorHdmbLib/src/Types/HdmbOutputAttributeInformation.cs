/*
 * Holds a name, a type and an output attribute together as one record.
 */
using System;
using Dordanor.HdmbLib.Atrributes;

namespace Dordanor.HdmbLib.Types
{
	public class HdmbOutputAttributeInformation
	{
		public string Name { get; set; }
		public Type Type { get; set; }
		public HdmbOutputAttribute OutputAttribute { get; set; }
	}
}
