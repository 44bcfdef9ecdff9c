/*
 * Tests the core library with xUnit: the XML configuration manager and its reload on file change,
 * per-user project configuration files, counted identifiers and their formatter, connector
 * tagging, attribute-driven property discovery, validation attributes, an XML-serializable
 * dictionary and the version string. Each test builds its own inputs, mostly in a fresh temporary
 * directory or under a unique identifier. The only state tests share is the static Intruder flag.
 * ManualWatcher takes the place of the real file watcher, so a test can raise a change by hand and
 * check the reload right after.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using DORDANOR.Common.Core;
using DORDANOR.Common.Core.Configuration;
using Dordanor.Diagnostics;
using Xunit;

namespace LabUtilities.Tests
{
    /// <summary>
    /// Public fields, so XmlSerializer writes and reads them; the config tests compare Name and
    /// Count after each round trip.
    /// </summary>
    public class Settings
    {
        public string Name;
        public int Count;
    }

    /// <summary>
    /// After comes after Map, so the tests can see whether reading Map consumes exactly its own
    /// element: After must still come back as "end", also when the map is empty.
    /// </summary>
    public class DictionaryHolder
    {
        public SerializableDictionary<string, int> Map;
        public string After;
    }

    /// <summary>
    /// The constructor sets a static flag, so a test can tell whether deserialization ever built
    /// this type; nothing resets the flag, so once set it stays true for the process.
    /// </summary>
    public class Intruder
    {
        public static bool Built;
        public Intruder() { Built = true; }
    }

    /// <summary>Test double for the file system watcher: raises Changed on demand.</summary>
    class ManualWatcher : IConfigFileWatcher
    {
        public string Path { get; set; }
        public string Filter { get; set; }
        public NotifyFilters NotifyFilter { get; set; }
        public bool EnableRaisingEvents { get; set; }
        public event FileSystemEventHandler Changed;
        /// <summary>
        /// Invokes Changed on the calling thread, so the test can assert on the reload as soon as
        /// Raise returns.
        /// </summary>
        public void Raise(string dir, string file) => Changed?.Invoke(this, new FileSystemEventArgs(WatcherChangeTypes.Changed, dir, file));
        public void Dispose() { }
    }

    public class CommonCoreTests
    {
        /// <summary>
        /// The N format gives the Guid as 32 hex digits without dashes, so each call gets a
        /// directory no other test uses; the directories are not deleted.
        /// </summary>
        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "lu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact] // L7: XML config with live reload
        public void L7_ConfigManager_WritesReadsAndReloadsWhenTheFileChanges()
        {
            var dir = NewDir();
            var path = Path.Combine(dir, "settings.xml");
            var errors = new List<Exception>();
            // Errors go to the list instead of being thrown, so the test can assert that none
            // occurred across write, read and reload.
            var manager = new ConfigManager<Settings>(path, errors.Add);

            manager.WriteXml(new Settings { Name = "first", Count = 1 });
            Assert.Equal("first", manager.ReadXml().Name);

            var watcher = new ManualWatcher();
            Settings reloaded = null;
            // The manager is expected to set up the given watcher from the file path: the
            // directory as Path, the file name as Filter, and raising switched on.
            manager.SuscribeUpdates(s => reloaded = s, watcher);
            Assert.Equal(dir, watcher.Path);
            Assert.Equal("settings.xml", watcher.Filter);
            Assert.True(watcher.EnableRaisingEvents);

            manager.WriteXml(new Settings { Name = "second", Count = 2 });
            // Writing does not raise anything on the manual watcher; the reload happens only on
            // Raise, and reloaded then carries Count 2 from the second write.
            watcher.Raise(dir, "settings.xml");
            Assert.Equal(2, reloaded.Count);
            Assert.Empty(errors);
        }

        [Fact]
        public void L7_ConfigManager_ReadOfAMissingFileReportsAndGivesDefault()
        {
            var errors = new List<Exception>();
            var manager = new ConfigManager<Settings>(Path.Combine(NewDir(), "none.xml"), errors.Add);
            // A missing file gives null, the default for this class, plus exactly one error that
            // is an IOException or a subclass such as FileNotFoundException.
            Assert.Null(manager.ReadXml());
            Assert.IsAssignableFrom<IOException>(Assert.Single(errors));
        }

        [Fact] // L7: project component-file locations
        public void L7_SimulationProjectConfiguration_SavesAndReadsComponentFileDirectories()
        {
            var id = "lu-" + Guid.NewGuid().ToString("N");
            // The unique id keeps this test's file apart from other configurations; a component
            // type with no entry gives an empty string, not null.
            var config = new SimulationProjectConfiguration(id, null);
            Assert.Equal("", config.GetComponentFileDirectory("Pump"));
            ((PathSettingsSection)config.PathSettings).PathSettingsCollection.AddElement(new ComponentFileLocationElement { ComponentType = "Pump", Path = "pumps" });
            config.Save(new ConsoleLogger());

            // The test expects the file under the roaming application data folder, in a Config
            // subfolder, named by the id, and deletes it at the end.
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DORDANOR", "Config", id + ".config");
            Assert.True(File.Exists(file));
            // A new instance with the same id has to read the value from the saved file, so this
            // shows that Save persisted it.
            Assert.Equal("pumps", new SimulationProjectConfiguration(id, null).GetComponentFileDirectory("Pump"));
            File.Delete(file);
        }

        [Theory] // L7: counted identifiers
        [InlineData("Pump12", "Pump", 12L)]
        [InlineData("Pump3000000000", "Pump", 3000000000L)]
        [InlineData("Pump1A2", null, 0L)]
        [InlineData("Pump", null, 0L)]
        [InlineData("", null, 0L)]
        public void L7_CountedIdentifier_ParsesNameAndTrailingSerial(string key, string? name, long serial)
        {
            // "Pump3000000000" is above the int range, so the serial must be a long; a letter
            // among the digits, no digits at all, or an empty key give null.
            var id = CountedIdentifier.ParseFromKey(key);
            Assert.Equal(name, id?.Name);
            if (name == null) return;
            Assert.Equal(serial, id.Serial);
            // ToString must rebuild the exact key, so parsing and printing are inverses for valid
            // keys.
            Assert.Equal(key, id.ToString());
            // The cast selects the IIdentifier overload of Equals; equality needs both the name
            // and the serial to match.
            Assert.True(id.Equals((IIdentifier)new CountedIdentifier(name, serial)));
            Assert.False(id.Equals((IIdentifier)new CountedIdentifier(name, serial + 1)));
        }

        [Theory]
        [InlineData("{0}", "7.Pump")]
        [InlineData("{0:n_s}", "Pump_7")]
        public void L7_CountedIdentifierFormatter_FormatsNameAndSerial(string format, string expected)
        {
            // The formatter is passed as the IFormatProvider: plain {0} gives serial, dot, name,
            // and the n_s format gives name, underscore, serial.
            Assert.Equal(expected, string.Format(new CountedIdentifierFormatter(), format, new CountedIdentifier("Pump", 7)));
        }

        [Fact] // L7: tagging
        public void L7_TagService_TagsAndUntagsConnectors()
        {
            var connectors = new[] { new TaggedConnector<string>("a"), new TaggedConnector<string>("b") };
            // "hot" is given twice, yet each connector ends with two tags, so duplicates are
            // collapsed.
            TagService.AddTags(connectors, new[] { "hot", "cold", "hot" });
            Assert.All(connectors, c => Assert.True(TagService.HasTags(c, new[] { "hot", "cold" })));
            Assert.Equal(2, connectors[0].Tags.Count());
            TagService.RemoveTags(connectors[1], new[] { "hot" });
            Assert.False(TagService.HasTag(connectors[1], "hot"));
        }

        /// <summary>
        /// Marker attributes: Lookup marks properties to report, and Entry and Entry2 mark
        /// properties whose type is explored further.
        /// </summary>
        class Lookup : Attribute { }
        class Entry : Attribute { }
        class Entry2 : Attribute { }
        public interface IPart { }
        public class Part : IPart { [Lookup] public int Size { get; set; } }
        /// <summary>
        /// NotEntered has a Part but no entry attribute, so its Size must not be reported; Replaced
        /// is typed as IPart and yields Size only when the replacement map sends IPart to Part.
        /// </summary>
        public class Unit
        {
            [Lookup] public int Speed { get; set; }
            [Entry, Entry2] public Part Inner { get; set; }
            [Entry] public IPart Replaced { get; set; }
            public Part NotEntered { get; set; }
        }

        [Fact] // L7: attribute exploration
        public void L7_AttributedPropertyExplorer_FollowsEntryPointsAndInterfaceReplacements()
        {
            var lookup = new List<Type> { typeof(Lookup) };
            var entry = new List<Type> { typeof(Entry) };
            var found = AttributedPropertyExplorer.Explore(typeof(Unit), lookup, entry,
                new Dictionary<Type, Type> { [typeof(IPart)] = typeof(Part) });
            // Each path is the root type name followed by property names joined with dots.
            Assert.Equal(new[] { "Unit.Speed", "Unit.Inner.Size", "Unit.Replaced.Size" }, found.Select(r => r.FullPropertyPath));

            // Inner carries both entry attributes and is still explored once.
            found = AttributedPropertyExplorer.Explore(typeof(Unit), lookup, new List<Type> { typeof(Entry), typeof(Entry2) }, null);
            // Without the replacement map, Replaced adds nothing, because IPart declares no
            // properties.
            Assert.Equal(new[] { "Unit.Speed", "Unit.Inner.Size" }, found.Select(r => r.FullPropertyPath));
            // With no lookup attributes nothing is reported, even though entry points exist.
            Assert.Empty(AttributedPropertyExplorer.Explore(typeof(Unit), new List<Type>(), entry, null));
        }

        public class Inner { [Range(0, 10)] public int Size { get; set; } }
        /// <summary>
        /// ValidateObject makes validation go into Inner, ValidateBoolean requires Accepted to be
        /// true, and the nullable range checks Weight only when it has a value.
        /// </summary>
        public class Form
        {
            [ValidateObject] public Inner Inner { get; set; } = new Inner();
            [ValidateBoolean(Value = true)] public bool Accepted { get; set; } = true;
            [NullableDoubleRange(0, double.MaxValue)] public double? Weight { get; set; }
        }

        [Fact] // L7: attribute validation
        public void L7_Validation_CollectsNestedResultsBooleanAndNullableRange()
        {
            var form = new Form();
            var results = new List<ValidationResult>();
            // Passing true makes Validator check every property attribute, not only Required; the
            // defaults pass, including the null Weight.
            Assert.True(Validator.TryValidateObject(form, new ValidationContext(form), results, true));

            form.Inner.Size = 11;
            form.Accepted = false;
            form.Weight = -1;
            // The results list is reused; the first call added nothing, so the three entries are
            // one per failing property.
            Assert.False(Validator.TryValidateObject(form, new ValidationContext(form), results, true));
            Assert.Equal(3, results.Count);
            // The nested failure comes back wrapped in one CompositeValidationResult, whose inner
            // results name the nested member.
            var nested = results.OfType<CompositeValidationResult>().Single();
            Assert.Equal("Size", Assert.Single(nested.Results).MemberNames.Single());
            // The range message shows the minimum, an ellipsis and an infinity sign for the
            // double.MaxValue maximum.
            Assert.Contains(results, r => r.ErrorMessage == "0...∞");
        }

        [Fact] // L7: serializable dictionary
        public void L7_SerializableDictionary_RoundTripsThroughXml()
        {
            var holder = new DictionaryHolder { Map = new SerializableDictionary<string, int> { ["a"] = 1, ["b"] = 2 }, After = "end" };
            var serializer = new XmlSerializer(typeof(DictionaryHolder));
            var text = new StringWriter();
            serializer.Serialize(text, holder);

            var back = (DictionaryHolder)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(holder.Map, back.Map);
            Assert.Equal("end", back.After);

            // An empty map must still deserialize to an empty map without swallowing the After
            // element that follows it.
            holder.Map.Clear();
            text = new StringWriter();
            serializer.Serialize(text, holder);
            back = (DictionaryHolder)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Empty(back.Map);
            Assert.Equal("end", back.After);
        }

        [Fact]
        public void L7_SerializableDictionary_ReadsNoTypeButTheDeclaredOnes()
        {
            // The Type attribute names a value type other than int; reading must refuse it rather
            // than construct an Intruder.
            var xml = "<DictionaryHolder><Map><Item><Key Type=\"System.String\"><string>a</string></Key>" +
                      "<Value Type=\"LabUtilities.Tests.Intruder\"><Intruder /></Value></Item></Map></DictionaryHolder>";

            // XmlSerializer wraps errors raised during reading in InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => new XmlSerializer(typeof(DictionaryHolder)).Deserialize(new StringReader(xml)));
            Assert.False(Intruder.Built);
        }

        [Fact] // L7: version string
        public void L7_VersionProvider_JoinsMajorMinorAndPaddedBuild()
        {
            var v = new Version(typeof(VersionProvider).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version);
            Assert.Equal($"{v.Major}{v.Minor}{v.Build:000}", VersionProvider.GetVersion());
        }
    }
}
