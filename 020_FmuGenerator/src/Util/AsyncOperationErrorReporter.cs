/*
 * Shows a translated error dialog when a background operation finishes with an error. The
 * constructor subscribes to AsyncOperationCompleted and Dispose unsubscribes again. Each report
 * maps the error, unwrapped from AggregateException, to a localized message by exception type,
 * then shows it over Parent. Only errors of unrecognized types are logged.
 */
using System;
using System.Linq;
using System.Windows;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Fmu.Common.UiServices;
using Dordanor.Translation;
using FmuGenerator.Events;
using Prism.Events;
using Unity;

namespace FmuGenerator.Util
{
    public class AsyncOperationErrorReporter : IDisposable
    {
        [InjectionConstructor]
        public AsyncOperationErrorReporter(IEventAggregator eventAggregator, ILogger logger, ILocalizedResourceProvider resourceProvider, IMessageBoxService messageBoxService)
        {
            _eventAggregator = eventAggregator;
            _logger = logger;
            _resourceProvider = resourceProvider;
            _messageBoxService = messageBoxService;

            // The subscription lasts until Dispose runs.
            _eventAggregator.GetEvent<AsyncOperationCompleted>().Subscribe(OnFmuCreationFinished);
        }

        /// <summary>
        /// If this stays null, the message is still built, but no dialog is shown.
        /// </summary>
        public Window Parent { get; set; }

        private void OnFmuCreationFinished(AsyncOperationCompletedEventArgs args)
        {
            // Reports only when Cancelled is true and Error is set. A completion that is not
            // cancelled is ignored even if it carries an error.
            if (!args.Cancelled || args.Error == null)
            {
                return;
            }

            var message = EvaluateException(args.Error);
            if (Parent != null)
            {
                _messageBoxService.Show(Parent, message, _resourceProvider.GetTranslation("ErrorMessageBoxTitle"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private string EvaluateException(Exception exception)
        {
            string messageText;

            // Recurses into the first inner exception. For example, an AggregateException wrapping
            // FmuSourceNotFoundException yields the file-not-found text.
            if (exception is AggregateException aggregateException)
            {
                return EvaluateException(aggregateException.InnerExceptions.FirstOrDefault());
            }

            if (exception is FmuInvalidSimulationModelException)
            {
                messageText = _resourceProvider.GetTranslation("ErrorSteadyStateScsFilesNotSupported");
            }
            else if (exception is VellelioInstallationNotFoundException vellelioInstallationNotFoundException)
            {
                // The translated text is formatted with the exception's Vellelio version through
                // the custom formatter.
                messageText = string.Format(_vellelioVersionFormatter, _resourceProvider.GetTranslation("ErrorVellelioInstallationNotFound"), vellelioInstallationNotFoundException.VellelioVersion);
            }
            else if (exception is FmuVersionNotSupportedException fmuVersionNotSupportedException)
            {
                messageText = string.Format(_vellelioVersionFormatter, _resourceProvider.GetTranslation("ErrorScsFileVersionIsNotSupported"), fmuVersionNotSupportedException.VellelioVersion);
            }
            else if (exception is FmuSourceNotFoundException fmuSourceNotFoundException)
            {
                messageText = _resourceProvider.GetTranslation("ErrorFileNotFound");
                var fileNotFound = string.Join(",", fmuSourceNotFoundException.NotFoundSources);
                // The {filesNotFound} placeholder becomes the comma-joined list, such as
                // "a.scs,b.scs".
                messageText = messageText.Replace("{filesNotFound}", fileNotFound);
            }
            else if (exception is FmuUpdateApplicationException)
            {
                messageText = _resourceProvider.GetTranslation("UpdateFailedText");
            }
            else
            {
                messageText = _resourceProvider.GetTranslation("ErrorUnknownReason");
                // Only unrecognized errors are logged, with their stack trace.
                _logger?.Error(exception, exception.StackTrace);
            }

            return messageText;
        }

        public void Dispose()
        {
            // Must be called to end the subscription made in the constructor.
            _eventAggregator.GetEvent<AsyncOperationCompleted>().Unsubscribe(OnFmuCreationFinished);
        }

        private readonly VellelioVersionFormatter _vellelioVersionFormatter = new VellelioVersionFormatter();

        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger _logger;
        private readonly ILocalizedResourceProvider _resourceProvider;
        private readonly IMessageBoxService _messageBoxService;
    }
}
