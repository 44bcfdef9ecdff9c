/*
 * Tests of the translation layer. The first test parses a translations XML into a multilingual
 * dictionary, wraps it in a provider for one culture and chains a parent provider for fallback.
 * The second loads a names dictionary into the static PublicResources and checks how IDs are
 * resolved, ordered and translated. That dictionary stays loaded for the rest of the process.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Dordanor.Multilingual;
using Dordanor.Translation;
using Xunit;

namespace Basics.Tests
{
    public class TranslationTests
    {
        private static string WriteTemp(string content)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            return path;
        }

        // L11: translations file -> multilingual dictionary -> provider chain per culture.
        [Theory]
        [InlineData("de-DE", "Speichern")]
        [InlineData("en-US", "Save")]
        [InlineData("fr-FR", "Save")]
        public void L11_TranslationsFile(string culture, string expected)
        {
            var path = WriteTemp("<translations><entry id=\"Save\" default=\"Save\"><translation local=\"de-DE\">Speichern</translation></entry></translations>");
            var parent = new CascadedResourceProvider(CultureInfo.GetCultureInfo("en-US"),
                new Dictionary<string, Dictionary<string, string>> { ["Exit"] = new Dictionary<string, string> { ["en-US"] = "Exit" } });
            // fr-FR and en-US have no translation of Save, so both get the default; Exit is absent
            // here and comes from the parent.
            var provider = new CascadedResourceProvider(CultureInfo.GetCultureInfo(culture),
                MultilingualDictionaryCreator.CreateMultilingual(File.ReadAllText(path)), parent);
            File.Delete(path);

            Assert.Equal(expected, provider.GetTranslation("Save"));
            Assert.Equal("Exit", provider.GetTranslation("Exit"));
            Assert.Equal(0, parent.GetIndexOf("Exit"));
            // A missing key gives an empty string through TryGetTranslation but throws through
            // GetTranslation.
            Assert.Equal("", parent.TryGetTranslation("Missing"));
            Assert.Throws<KeyNotFoundException>(() => parent.GetTranslation("Missing"));
        }

        // L11: multilingual names from a names dictionary and the compiled resource strings.
        [Fact]
        public void L11_MultilingualNamesAndResources()
        {
            var path = WriteTemp("<dict><entry id=\"FAN\" default=\"Fan\" UnitGroup=\"Power\"/><entry id=\"C_PU\" default=\"Pump\"/>" +
                                 "<entry id=\"PIPE\" default=\"Pipe\"><translation local=\"de\">Rohr</translation></entry></dict>");
            PublicResources.LoadDictionary(path);
            File.Delete(path);

            // FAN12 splits into the FAN name and the number 12, joined with a space.
            Assert.Equal("Fan 12", PublicResources.ResolveID("FAN12"));
            Assert.Equal("Pipe", PublicResources.ResolveID("PIPE"));
            Assert.Equal("UNKNOWN7", PublicResources.ResolveID("UNKNOWN7"));
            Assert.Equal(Resource.StaticNodeName, PublicResources.ResolveID(PublicResources.StaticNodeName));
            // Fan 2 sorts before Fan 10, so numbers compare by value, not as text.
            Assert.True(PublicResources.ResolveAndCompareIDs("FAN2", "FAN10") < 0);
            Assert.True(PublicResources.ResolveAndCompareIDs(PublicResources.StaticNodeName, "UNKNOWN7") < 0);
            Assert.True(PublicResources.ResolveAndCompareIDs("UNKNOWN7", PublicResources.DynamicNodeName) > 0);
            Assert.Equal("Power", PublicResources.ResolveUnitGroup("FAN").Name);
            // PU2_1_ABLUFT gives the number 2, the Pump name of the C_PU entry, then 1 and the
            // ABLUFT resource in brackets.
            Assert.Equal($"2.Pump[1,{Resource.ABLUFT}]", PublicResources.TryTranslateAirNetCompID("PU2_1_ABLUFT"));
            Assert.Contains(PublicResources.SupportedCultures, c => c.Name == "de");
        }
    }
}
