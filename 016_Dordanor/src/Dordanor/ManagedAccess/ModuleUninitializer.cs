/*
 * Process-wide singleton stack of EventHandlers that runs cleanup at shutdown. AddHandler pushes
 * handlers under a shared lock. When the current AppDomain raises DomainUnload or ProcessExit,
 * SingletonDomainUnload invokes each stored handler under the same lock. Stack enumeration runs
 * from the top, so handlers run in reverse order of registration.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;

namespace Dordanor.ManagedAccess
{
	internal class ModuleUninitializer : System.Collections.Stack
	{
		/// <summary>
		/// Serializes pushes against the enumeration in SingletonDomainUnload.
		/// </summary>
		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		[SecurityCritical]
		static ModuleUninitializer()
		{
			@lock = new object();
			_ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			// One delegate instance serves both events.
			EventHandler handler = new EventHandler(SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				// The ref flag lets the finally block release the lock only if it was actually
				// acquired.
				Monitor.Enter(@lock, ref lockTaken);
				// Prepares the handler ahead of time so it can later run inside the constrained
				// region at unload.
				RuntimeHelpers.PrepareDelegate(handler);
				Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}

		[PrePrepareMethod]
		[SecurityCritical]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(@lock, ref lockTaken);
				foreach (EventHandler handler in this)
				{
					handler.Invoke(source, arguments);
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(@lock);
				}
			}
		}
	}
}
