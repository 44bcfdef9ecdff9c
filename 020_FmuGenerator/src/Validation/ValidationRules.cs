namespace FmuGenerator.Validation
{
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows.Controls;
    using Dordanor.Translation;
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Base class for localizable validation rule. Will use "MissingErrorTranslation" as replacement value
    /// if the translation key doesn't exist.
    /// </summary>
    public abstract class LocalizableValidationRule : ValidationRule
    {
        /// <summary>
        /// The translation key of the validation rule.
        /// </summary>
        private readonly string _translationKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableValidationRule"/> class.
        /// </summary>
        /// <param name="translationKey">The key this validation rule should be translated.</param>
        /// <seealso cref="InitializeErrorText"/>
        /// <for exampel="instance.InitializeErrorText(resourceProvider)"/>
        protected LocalizableValidationRule(string translationKey)
        {
            _translationKey = translationKey;
        }

        /// <summary>
        /// Initializes the validation rule by localizing the message.
        /// </summary>
        /// <param name="resourceProvider"><see cref="ILocalizedResourceProvider"/> for current language.</param>
        public void InitializeErrorText(ILocalizedResourceProvider resourceProvider)
        {
            // Must be called before validating; until then ErrorMessage is null and failures carry
            // no text.
            ErrorMessage = resourceProvider.GetTranslation(_translationKey);
        }

        /// <summary>
        /// Gets the translated error message of this validation. (Use InitializeErrorText to set this).
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Validation if text is a not null or empty.
    /// </summary>
    public class IsNotNullOrEmpty : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsNotNullOrEmpty"/> class with
        /// the translation key "FieldHasToContainValue".
        /// </summary>
        public IsNotNullOrEmpty() : base("FieldHasToContainValue")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // Non-string values count as empty and fail.
            if (string.IsNullOrEmpty(value as string))
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Validation if text is an existing file.
    /// </summary>
    public class IsExistingFile : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsExistingFile"/> class with
        /// the translation key "FieldHasToContainAnExistingFile".
        /// </summary>
        public IsExistingFile() : base("FieldHasToContainAnExistingFile")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // Empty input passes here; emptiness is left to IsNotNullOrEmpty.
            if (!string.IsNullOrEmpty(text) && !File.Exists(text))
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Validation if text is an existing directory.
    /// </summary>
    public class IsExistingDirectory : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsExistingDirectory"/> class with
        /// the translation key "FieldHasToContainAnExistingDirectory".
        /// </summary>
        public IsExistingDirectory() : base("FieldHasToContainAnExistingDirectory")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // Empty input passes; only a non-empty path that is not an existing directory fails.
            if (!string.IsNullOrEmpty(text) && !Directory.Exists(text))
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Validation if text is a graphic file (*.png).
    /// </summary>
    public class IsPngFile : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsPngFile"/> class with
        /// the translation key "FieldHasToContainPngFile".
        /// </summary>
        public IsPngFile() : base("FieldHasToContainPngFile")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // The extension check is case-insensitive, e.g. "icon.Png" passes; the file need not
            // exist.
            if (!string.IsNullOrEmpty(text) && Path.GetExtension(text).ToUpper() != ".PNG")
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Validation if text is a simulation model file.
    /// </summary>
    public class IsScsFile : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsScsFile"/> class with
        /// the translation key "FieldHasToContainScsFile".
        /// </summary>
        public IsScsFile() : base("FieldHasToContainScsFile")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // Case-insensitive, e.g. "model.SCS" passes; existence is checked by IsExistingFile.
            if (!string.IsNullOrEmpty(text) && Path.GetExtension(text).ToUpper() != ".SCS")
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Validation if text is a valid c-style notation, only containing letters, digits and underscores.
    /// </summary>
    public class IsValidCStyleNotation : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IsValidCStyleNotation"/> class with
        /// the translation key "FieldHasToContainOnlyLettersDigitsUnderscores".
        /// </summary>
        public IsValidCStyleNotation() : base("FieldHasToContainOnlyLettersDigitsUnderscores")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;

            // \w in .NET also matches non-ASCII letters and digits, so "Kühler_1" passes; a
            // leading digit passes as well.
            if (!string.IsNullOrEmpty(text) && !Regex.IsMatch(text, @"^\w+$"))
            {
                return new ValidationResult(false, ErrorMessage);
            }

            return ValidationResult.ValidResult;
        }
    }

    /// <summary>
    /// Validation if text is containing an index.html.
    /// </summary>
    public class DirectoryContainsIndexHtml : LocalizableValidationRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DirectoryContainsIndexHtml"/> class with
        /// the translation key "HelpDirectoryHasToContainIndexHtml".
        /// </summary>
        public DirectoryContainsIndexHtml() : base("HelpDirectoryHasToContainIndexHtml")
        {
        }

        /// <inheritdoc/>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string directoryPath = value as string;
            if (!string.IsNullOrEmpty(directoryPath) && Directory.Exists(directoryPath))
            {
                // Only the top folder is searched; any name ending in "index.html", e.g.
                // "myindex.html", counts.
                string helpFile = Directory.GetFiles(directoryPath, "*.html")
                    .FirstOrDefault(el => el.ToUpper().EndsWith("INDEX.HTML"));

                if (helpFile == null)
                {
                    return new ValidationResult(false, ErrorMessage);
                }
            }

            return ValidationResult.ValidResult;
        }
    }
}
