/*
 * Shows a data file in an external viewer program, either by starting a new viewer process or by
 * handing the file path to an already running one through a .NET Remoting TCP proxy. The cached
 * proxy in _fileSupervision is the shared state that picks the path. Each DisplayDX call first
 * registers the client channel, then gets or reuses the proxy and checks its lease. A missing,
 * expired or failing lease clears the proxy, so a new process is started instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Interfaces;
using Unity;

namespace Dordanor.HdmbLib.Types
{
	public class HdmbViewer : IHdmbViewer
	{
		private const string ChannelName = "tcp";
		private readonly ILogger _logger;
		private HdmbFileSupervision _fileSupervision;

		public HdmbViewer(IUnityContainer unityContainer)
		{
			// With a null container the logger stays null; every log call uses ?. so logging is
			// optional.
			_logger = unityContainer?.Resolve<ILogger>();
		}

		public void DisplayDX(string pathnameToDx, string dataFileName)
		{
			UpdateConnection();

			if (_fileSupervision == null)
			{
				StartDX(pathnameToDx, dataFileName);
			}
			else
			{
				UpdateDX(pathnameToDx, dataFileName);
			}
		}

		private void UpdateConnection()
		{
			RegisterChannel();

			var lease = InitFileSupervision();

			if (_fileSupervision != null)
			{
				var leaseState = LeaseState.Null;
				try
				{
					if (lease != null)
						leaseState = lease.CurrentState;

					// A null lease, or a state of Expired or Null, means no live server object
					// answered, so the proxy is dropped and DisplayDX starts a new process.
					if (lease == null || leaseState == LeaseState.Expired || lease.CurrentState == LeaseState.Null)
						_fileSupervision = null;
				}
				catch (Exception ex)
				{
					_logger?.Log(LogLevel.Error, CallerMemberInfo.Create(), "Error occured fetching lease state", ex);
					_fileSupervision = null;
					// _fileSupervision was cleared just above, so InitFileSupervision builds a new
					// proxy here and DisplayDX may then take the UpdateDX path with it.
					UpdateChannel();
				}
			}
		}

		private ILease InitFileSupervision()
		{
			ILease lease = null;

			if (_fileSupervision == null)
			{
				// Activator.GetObject only builds a proxy without contacting the server; the calls
				// below are the first to reach it, hence their try blocks.
				_fileSupervision = (HdmbFileSupervision)Activator.GetObject(typeof(HdmbFileSupervision), "tcp://localhost:" + HdmbFileSupervision.Port + "/" + HdmbFileSupervision.ProcessName);
				try
				{
					_fileSupervision.InitializeLifetimeService();
				}
				catch (Exception ex)
				{
					_logger?.Log(LogLevel.Error, CallerMemberInfo.Create(), "'InitializeLifetimeService' failed", ex);
					_fileSupervision = null;
				}
			}

			if (_fileSupervision != null)
			{
				try
				{
					lease = (ILease)_fileSupervision.GetLifetimeService();
				}
				catch (Exception ex)
				{
					_logger?.Log(LogLevel.Error, CallerMemberInfo.Create(), "'GetLifetimeService' failed", ex);
					_fileSupervision = null;
				}
			}

			return lease;
		}

		private void UpdateChannel()
		{
			RemoveRegisteredChannel();
			RegisterChannel();
			InitFileSupervision();
		}

		private void RemoveRegisteredChannel()
		{
			var chan = ChannelServices.GetChannel(ChannelName);
			if (chan != null)
				ChannelServices.UnregisterChannel(chan);
		}

		private void RegisterChannel()
		{
			// Registering only when no "tcp" channel exists keeps repeated calls from registering
			// the same channel name twice.
			if (ChannelServices.GetChannel(ChannelName) == null)
				ChannelServices.RegisterChannel(new TcpClientChannel(ChannelName, null), false);
		}

		private void StartDX(string pathnameToDx, string dataFileName)
		{
			_logger?.Debug(CallerMemberInfo.Create(), $"Display data of '{dataFileName}' in new instance of '{pathnameToDx}'");

			var fullPathnameToDx = new FileInfo(pathnameToDx).FullName;

			// If the viewer executable is missing, nothing is started and no error is raised.
			if (new FileInfo(fullPathnameToDx).Exists)
			{
				// Quoting the full data path keeps a path with spaces as one argument.
				var argument = "\"" + new FileInfo(dataFileName).FullName + "\"" + " -supervise";
				Process.Start(fullPathnameToDx, argument);
			}
		}

		private void UpdateDX(string pathnameToDx, string dataFileName)
		{
			_logger?.Debug(CallerMemberInfo.Create(), $"Display data of '{dataFileName}' in running instance of '{pathnameToDx}'");

			if (_fileSupervision != null)
			{
				var fullPathname = new FileInfo(dataFileName).FullName;
				_fileSupervision.UpdateFile(fullPathname);
			}
			else
			{
				StartDX(pathnameToDx, dataFileName);
			}
		}
	}
}
