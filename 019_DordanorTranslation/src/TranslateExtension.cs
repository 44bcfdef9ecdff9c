using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Dordanor.Translation
{
    /// <summary>
    /// Binds to a property holding an ILocalizedResourceProvider, so swapping that provider updates
    /// every translated text on the screen.
    /// </summary>
    public class TranslateExtension : MarkupExtension
    {
        public TranslateExtension(string textId)
        {
            TextID = textId;
            // Default path name of the provider property on the DataContext.
            ResourceProvider = "ResourceProvider";
            IsRelativeSource = false;
        }

        public TranslateExtension(string textId, string resourceProvider)
        {
            TextID = textId;
            ResourceProvider = resourceProvider;
            IsRelativeSource = false;
        }

        public TranslateExtension(string textId, string resourceProvider, bool isRelativeSource)
        {
            TextID = textId;
            ResourceProvider = resourceProvider;
            IsRelativeSource = isRelativeSource;
        }

        /// <summary>
        /// Ist die Id zum Translation.
        /// </summary>
        public string TextID { get; set; }

        /// <summary>
        /// Ist der Name der Resource der Lokalisierung
        /// Default value is ResourceProvider.
        /// </summary>
        public string ResourceProvider { get; set; }

        /// <summary>
        /// Erzeugt eine Relative source binding.
        /// </summary>
        /// <remarks>
        /// Nutze Relative source wenn das sichtbare Element dessen propriätät gebunden werden soll, selbst nicht im Baum ist.
        /// Oder anders gesagt: Dies sollte auf true gesetzt werden, wenn das Platzhalterelement eingefügt wird, 
        /// wie zum Beispiel der ContentPresenter wird, wenn ein Button.Template gesetzt wird.
        /// </remarks>
        public bool IsRelativeSource { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The path selects the provider object and the converter does the lookup with TextID,
            // so the binding refreshes only when the provider property changes, not per text.
            var binding = new Binding(ResourceProvider)
            {
                Converter = new TranslationConverter(), 
                ConverterParameter = TextID
            };

            if(IsRelativeSource)
                binding.RelativeSource = new RelativeSource(RelativeSourceMode.TemplatedParent);

            // Returning the binding's own ProvideValue lets WPF attach it to the target property.
            return binding.ProvideValue(serviceProvider);
        }
    }
}
