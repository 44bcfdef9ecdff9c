/*
 * Serializable exception that carries a second, nested exception next to the usual inner one. The
 * nested exception survives serialization under its own key. ToString prints the message, the
 * inner exception and the nested exception as separate marked blocks.
 */
using System;
using System.Runtime.Serialization;
using System.Security;

namespace Dordanor.ManagedAccess
{
	[Serializable]
	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		/// <summary>
		/// Placeholders are filled by ToString in this order: {0} the runtime type, {1} the
		/// message, {2} the inner exception, {3} the nested exception.
		/// </summary>
		private const string formatString =
			"\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";

		private Exception nestedException;

		protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The key must match the one written in GetObjectData, or deserialization fails to
			// find the value.
			NestedException = (Exception)info.GetValue("NestedException", typeof(Exception));
		}

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		public Exception NestedException
		{
			get { return nestedException; }
			set { nestedException = value; }
		}

		public override string ToString()
		{
			// A missing inner or nested exception prints as an empty block rather than failing.
			string inner = InnerException != null ? InnerException.ToString() : string.Empty;
			string nested = NestedException != null ? NestedException.ToString() : string.Empty;
			return string.Format(formatString,
				GetType(),
				Message ?? string.Empty,
				inner ?? string.Empty,
				nested ?? string.Empty);
		}

		[SecurityCritical]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Written after the base data so the base fields and this key sit in the same
			// SerializationInfo.
			info.AddValue("NestedException", NestedException, typeof(Exception));
		}
	}
}
