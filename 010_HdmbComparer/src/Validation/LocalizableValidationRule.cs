using Dordanor.Translation;
using System.Windows.Controls;

namespace HdmbComparer.Validation
{
    /// <summary>
    /// Implements a <see cref="ValidationRule"/> which supports localization of the <see cref="ErrorMessage"/> property.
    /// The <see cref="InitializeErrorText"/> method needs to be called before errors are evaluated as it supports locaization
    /// of the error message
    /// </summary>
    public abstract class LocalizableValidationRule : ValidationRule
    {
        private readonly string _translationKey;

        protected LocalizableValidationRule(string translationKey)
        {
            _translationKey = translationKey;
        }

        /// <summary>
        /// Until this is called, ErrorMessage stays null and failures carry no text. Call it again
        /// after a language change to refresh the message.
        /// </summary>
        public void InitializeErrorText(ILocalizedResourceProvider resourceProvider)
        {
            ErrorMessage = resourceProvider.GetTranslation(_translationKey);
        }

        public string ErrorMessage { get; set; }
    }
}
