/*
 * Bridges the library's asynchronous update service to Prism events. It resolves that service from
 * the container, subscribes to its check, progress and completion events, and republishes them as
 * application events. An update run is announced as a non-cancellable started operation. It then
 * reports progress and completion through the generic async-operation events, with errors wrapped
 * in UpdateApplicationFailedException. Dispose detaches the handlers.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Dordanor.ApplicationUpdateService.Data;
using Dordanor.ApplicationUpdateService.UpdateService;
using HdmbComparer.Exceptions;
using HdmbComparer.Events;
using Prism.Events;
using Unity;

namespace HdmbComparer.Util
{
	public class UpdateService : IUpdateService, IDisposable
	{
		internal const string InstallingUpdateTextKey = "InstallingUpdate";
		private readonly IAsyncUpdateService _asyncUpdateService;
		private readonly IEventAggregator _eventAggregator;

		public UpdateService(IUnityContainer unityContainer)
		{
			_asyncUpdateService = unityContainer.Resolve<IAsyncUpdateService>();
			_asyncUpdateService.CheckForUpdatesAsyncCompleted += OnAsyncCheckForUpdatesCompleted;
			_asyncUpdateService.UpdateApplicationAsyncProgressChanged += OnUpdateApplicationProgressChanged;
			_asyncUpdateService.UpdateApplicationAsyncCompleted += OnUpdateApplicationCompleted;
			_eventAggregator = unityContainer.Resolve<IEventAggregator>();
		}

		internal void OnAsyncCheckForUpdatesCompleted(object? sender, AsyncCompletedEventArgs asyncCompletedEventArgs)
		{
			// Checks that failed, were cancelled or lack UpdateInformation as user state publish
			// nothing.
			if (asyncCompletedEventArgs.Cancelled is false && asyncCompletedEventArgs.Error == null
				&& asyncCompletedEventArgs.UserState is UpdateInformation updateInformation)
			{
				var installedVersion = updateInformation.CurrentlyInstalledVersion?.Version.Version;
				var latestAvailableVersion = updateInformation.FutureReleaseEntry?.Version.Version;
				// An update is available only when both versions are known and the installed one
				// is lower. For example, 1.2 installed with 1.3 offered gives true, while equal
				// versions give false.
				var updateAvailable = updateInformation.CurrentlyInstalledVersion != null && updateInformation.FutureReleaseEntry != null
					&& updateInformation.CurrentlyInstalledVersion.Version.Version < updateInformation.FutureReleaseEntry.Version.Version;
				_eventAggregator.GetEvent<CheckForUpdatesCompleted>().Publish(new CheckForUpdatesCompletedEventArgs
				{ InstalledVersion = installedVersion, LatestAvailableVersion = latestAvailableVersion, UpdateAvailable = updateAvailable });
			}
		}

		internal void OnUpdateApplicationProgressChanged(object? sender, ProgressChangedEventArgs progressChangedEventArgs)
		{
			// The incoming user state is replaced by a translation key for the progress text.
			_eventAggregator.GetEvent<AsyncOperationProgressChanged>().Publish(new ProgressChangedEventArgs(progressChangedEventArgs.ProgressPercentage, InstallingUpdateTextKey));
		}

		internal void OnUpdateApplicationCompleted(object? sender, AsyncCompletedEventArgs asyncCompletedEventArgs)
		{
			// The error is wrapped so the error reporter shows update-specific text. The cancelled
			// flag and user state pass through unchanged.
			var error = asyncCompletedEventArgs.Error != null ? new UpdateApplicationFailedException("Update application failed.", asyncCompletedEventArgs.Error) : null;
			_eventAggregator.GetEvent<AsyncOperationCompleted>().Publish(new AsyncCompletedEventArgs(error, asyncCompletedEventArgs.Cancelled, asyncCompletedEventArgs.UserState));
			// The success event follows the completion event, and only when the update was neither
			// cancelled nor failed.
			if (asyncCompletedEventArgs.Cancelled is false && asyncCompletedEventArgs.Error == null)
			{
				_eventAggregator.GetEvent<UpdateSuccessfullyCompleted>().Publish();
			}
		}

		public async Task CheckForUpdatesAsync()
		{
			await _asyncUpdateService.CheckForUpdatesAsync(false);
		}

		public async Task UpdateApplicationAsync()
		{
			// Subscribers learn of the start, and that it cannot be cancelled, before the update
			// runs.
			_eventAggregator.GetEvent<AsyncOperationStarted>().Publish(new AsyncOperationStartedEventArgs { CanCancel = false });
			await _asyncUpdateService.UpdateApplicationAsync();
		}

		public void RestartApplication(string arguments)
		{
			_asyncUpdateService.RestartApplication(arguments);
		}

		public void Dispose()
		{
			_asyncUpdateService.CheckForUpdatesAsyncCompleted -= OnAsyncCheckForUpdatesCompleted;
			_asyncUpdateService.UpdateApplicationAsyncProgressChanged -= OnUpdateApplicationProgressChanged;
			_asyncUpdateService.UpdateApplicationAsyncCompleted -= OnUpdateApplicationCompleted;
		}
	}
}
