using System;
using System.Runtime.Serialization;

namespace Dordanor.ManagedAccess
{
	/// <summary>
	/// Raised when loading or initialising the module fails.
	/// </summary>
	[Serializable]
	internal class ModuleLoadException : Exception
	{
		protected ModuleLoadException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
