/*
 * Turns XML dictionary text into lookup maps: one map of id to text for a single culture, or one
 * of id to every culture's text. Both methods load a schema file named VellelioDictionary.xsd from
 * the current working directory, validate the parsed document against it, and raise the static
 * ValidationFailed event for each validation problem. If any problem is reported, they return an
 * empty map rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Dordanor.Translation
{
    public class MultilingualDictionaryCreator
    {
        public static event ValidationEventHandler ValidationFailed;
        public static IDictionary<string, string> Create(System.Globalization.CultureInfo cultureInfo, string content)
        {
            if (cultureInfo == null)
                throw new ArgumentNullException("cultureInfo");
            if (content == null)
                throw new ArgumentNullException("content");

            var result = new Dictionary<string, string>();

            // Given the null check above, this only catches the empty string.
            if (String.IsNullOrEmpty(content))
                return result;

            var schemas = new XmlSchemaSet();

            // If the file is absent the loop adds nothing, and the schema set stays empty.
            foreach (var schema in Directory.GetFiles(".", "VellelioDictionary.xsd"))
                schemas.Add("", System.Xml.XmlReader.Create(new FileStream(schema, FileMode.Open, FileAccess.Read)));

            var document = XDocument.Parse(content);
            bool errors = false;
            // The handler sets errors for every reported problem and forwards it, so listeners see
            // each one before the empty result is returned.
            document.Validate(schemas, (o, e) =>
            {
                errors = true;
                if (ValidationFailed != null)
                    ValidationFailed(o, e);
            });
            if (errors)
                return result;

            if (document.Root == null)
                return result;

            foreach (var translationEntry in document.Root.Elements("entry"))
            {
                // The entry's first attribute serves as the id whatever its name, and two entries
                // with the same id make Add throw ArgumentException.
                var key = translationEntry.FirstAttribute.Value; // ich nehme als Code das erste Attribut
                // A translation element without a local attribute makes .Value throw
                // NullReferenceException. An entry with neither a matching translation nor a
                // default attribute is left out; for de-DE, a de-DE translation wins over the
                // default.
                var targetTranslation = translationEntry.Elements("translation").FirstOrDefault(e => e.Attribute("local").Value == cultureInfo.Name);
                if (targetTranslation != null)
                    result.Add(key, targetTranslation.Value);
                else 
                {
                    var defaultValue = translationEntry.Attribute("default");
                    if (defaultValue != null)
                        result.Add(key, defaultValue.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike Create, empty content is not returned early, so XDocument.Parse throws on it.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> CreateMultilingual(string content)
        {
            if (content == null)
                throw new ArgumentNullException("content");

            var result = new Dictionary<string, Dictionary<string, string>>();
            var schemas = new XmlSchemaSet();

            foreach (var schema in Directory.GetFiles(".", "VellelioDictionary.xsd"))
                schemas.Add("", System.Xml.XmlReader.Create(new FileStream(schema, FileMode.Open, FileAccess.Read)));

            var document = XDocument.Parse(content);
            bool errors = false;
            document.Validate(schemas, (o, e) =>
            {
                errors = true;
                if (ValidationFailed != null)
                    ValidationFailed(o, e);
            });
            if (errors)
                return result;

            if(document.Root == null)
                return result;

            // translationEntries sind Texte wie "UiSaveChanges" oder "MainTextMarketFeedIV"
            foreach (var translationEntry in document.Root.Elements("entry"))
            {
                var key = translationEntry.FirstAttribute.Value; // ich nehme als Code das erste Attribut
                // Two translation elements with the same local value make ToDictionary throw
                // ArgumentException.
                var translations = translationEntry.Elements("translation").ToDictionary(xElement => xElement.Attribute("local").Value, xElement => xElement.Value);

                // The default attribute becomes the en-US text, so this throws ArgumentException
                // if a translation is already tagged en-US, and NullReferenceException if default
                // is missing. For example, default "Save" plus a de-DE "Speichern" gives de-DE to
                // Speichern and en-US to Save.
                translations.Add("en-US", translationEntry.Attribute("default").Value);
                result.Add(key, translations);
            }

            return result;
        }
    }
}
