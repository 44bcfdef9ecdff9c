/*
 * Contract for starting a call to a delegate with the given argument list.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
	public interface IDispatch
	{
		void BeginInvoke(Delegate method, params object[] parameters);
	}
}
