/*
 * Turns failed background operations into an error dialog. The constructor subscribes to the
 * completion event. The handler logs the exception, picks a translated message by exception type
 * and shows it under a translated title.
 */
using System;
using System.ComponentModel;
using Dordanor.Diagnostics;
using Dordanor.Translation;
using HdmbComparer.Exceptions;
using HdmbComparer.Events;
using HdmbComparer.UIServices;
using Prism.Events;
using Unity;

namespace HdmbComparer.Util
{
	/// <summary>
	/// Shows a message box for every AsyncOperationCompleted event that reports a failure: the
	/// comparer and the update service send it cancelled with the error set. Unsubscribes on Dispose.
	/// </summary>
	public class AsyncOperationErrorReporter : IDisposable
	{
		/// <summary>
		/// Translation keys for the dialog title and the three message texts. EvaluateException
		/// picks one of the content keys by exception type.
		/// </summary>
		internal const string ErrorMessageBoxTitleKey = "ErrorMessageBoxTitle";
		internal const string UpdateFailedContentKey = "UpdateFailedText";
		internal const string ComparisonFailedContentKey = "ComparisonFailedText";
		internal const string UnknownErrorContentKey = "UnknownErrorText";
		private readonly IEventAggregator _eventAggregator;
		private readonly ILogger _logger;
		private readonly ILocalizedResourceProvider _resourceProvider;
		private readonly IMessageBoxService _messageBoxService;

		public AsyncOperationErrorReporter(IEventAggregator eventAggregator, ILogger logger, ILocalizedResourceProvider resourceProvider, IMessageBoxService messageBoxService)
		{
			_eventAggregator = eventAggregator;
			_logger = logger;
			_resourceProvider = resourceProvider;
			_messageBoxService = messageBoxService;
			_eventAggregator.GetEvent<AsyncOperationCompleted>().Subscribe(OnAsyncOperationCompleted);
		}

		internal void OnAsyncOperationCompleted(AsyncCompletedEventArgs args)
		{
			// A completion without an error stays silent.
			if (args.Cancelled && args.Error != null)
			{
				var content = EvaluateException(args.Error);
				// The dialog offers only an OK button and uses the Hand (stop) icon.
				_messageBoxService.Show(content, _resourceProvider.GetTranslation(ErrorMessageBoxTitleKey), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
			}
		}

		private string EvaluateException(Exception exception)
		{
			// The null-conditional call skips logging when no logger was injected, but a message
			// is still chosen.
			_logger?.Error(CallerMemberInfo.Create(), exception, exception.StackTrace);
			// Patterns are tested in order. Any other exception, including one that merely wraps
			// these types, gets the unknown-error text.
			return exception switch
			{
				UpdateApplicationFailedException _ => _resourceProvider.GetTranslation(UpdateFailedContentKey),
				ComparisonFailedException _ => _resourceProvider.GetTranslation(ComparisonFailedContentKey),
				_ => _resourceProvider.GetTranslation(UnknownErrorContentKey)
			};
		}

		public void Dispose()
		{
			// Unsubscribing with the same method removes the constructor's subscription, so a
			// disposed reporter shows no more dialogs.
			_eventAggregator.GetEvent<AsyncOperationCompleted>().Unsubscribe(OnAsyncOperationCompleted);
		}
	}
}
