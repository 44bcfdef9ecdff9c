/*
 * Tests of the utility library, one helper or group of helpers per test: XML file round trip,
 * registry and environment variables, relative paths, the Combinator, order-invariant sequence
 * comparison, a bijective type converter, and version, process and property helpers. Tests that
 * touch the file system, registry or environment remove what they create. Sample and NumberText
 * are the fixtures that the property and converter tests run against.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dordanor.Net.Utilities;
using Dordanor.Net.Utilities.Converters;
using Dordanor.Net.Utilities.Environment;
using Dordanor.Net.Utilities.Io;
using Dordanor.Net.Utilities.Registry;
using Xunit;

namespace Basics.Tests
{
    public class NetUtilitiesTests
    {
        /// <summary>
        /// Child makes the property enumerator go one level down: the root and its child each give
        /// Name and Note, while the child's own Child is null.
        /// </summary>
        public class Sample
        {
            public string Name { get; set; } = "a";
            public string Note { get; set; } = "b";
            public int Count { get; set; } = 3;
            public Sample Child { get; set; }
        }

        /// <summary>
        /// Maps 5 to "#5" and back; the flag passed to the base decides whether the reverse
        /// direction is enabled.
        /// </summary>
        private class NumberText : BijectiveTypeConverter<int, string>
        {
            public NumberText(bool reverse) : base(reverse) { }
            protected override string Convert(int data) => "#" + data;
            protected override int Convert(string data) => int.Parse(data.TrimStart('#'));
        }

        // L12: XML file service round trip.
        [Fact]
        public void L12_XmlFileService()
        {
            // GetTempFileName creates an empty file, which Serialize then writes over.
            var path = Path.GetTempFileName();
            new XmlFileService().Serialize(path, new List<string> { "x", "y" });
            Assert.Equal(new[] { "x", "y" }, new XmlFileService().Deserialize<List<string>>(path));
            File.Delete(path);
        }

        // L12: registry and environment services.
        [Fact]
        public void L12_RegistryAndEnvironmentServices()
        {
            const string key = @"HKEY_CURRENT_USER\Software\DordanorBasicsTests";
            var registry = new RegistryService();
            registry.SetRegistryValue(key, "Value", "42");
            Assert.Equal("42", registry.GetRegistryValue(key, "Value", null));
            Assert.Equal("none", registry.GetRegistryValue(key, "Missing", "none"));
            // Deletes the whole test key so no value is left behind; the registry calls make this
            // test Windows-only.
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\DordanorBasicsTests");

            var environment = new EnvironmentVariableService();
            environment.SetVariable("DORDANOR_BASICS_TEST", "on");
            Assert.Equal("on", environment.GetVariable("DORDANOR_BASICS_TEST"));
            environment.DeleteVariable("DORDANOR_BASICS_TEST");
            // Once deleted, reading the variable gives null rather than an empty string.
            Assert.Null(environment.GetVariable("DORDANOR_BASICS_TEST"));
        }

        // L12: relative paths from drive and UNC paths.
        [Theory]
        [InlineData(@"C:\base\sub\f.txt", @"C:\base", false, "sub|f.txt")]
        [InlineData(@"C:\base\sub\f.txt", @"C:\base", true, ".|sub|f.txt")]
        [InlineData(@"C:\base\other\f.txt", @"C:\base\sub", false, "..|other|f.txt")]
        [InlineData(@"C:\Base", @"c:\base", true, ".|")]
        [InlineData(@"C:\base\run 1\out.hdmb", @"C:\base", false, "run 1|out.hdmb")]
        [InlineData(@"C:\base\[2020]\run.hdmb", @"C:\base", false, "[2020]|run.hdmb")]
        public void L12_RelativePath(string full, string basePath, bool prefix, string expected)
        {
            // The expected strings use '|' for the separator. For example, C:\base\other\f.txt
            // against C:\base\sub climbs one level to ..\other\f.txt, the prefix flag adds a
            // leading .\, and a path equal to its base except in case gives .\ alone, so the
            // comparison ignores case.
            Assert.Equal(expected.Replace('|', Path.DirectorySeparatorChar), PathUtil.GetRelativePath(full, basePath, prefix));
        }

        /// <summary>
        /// A relative full path and a blank base path are both rejected.
        /// </summary>
        [Theory]
        [InlineData("relative\\f.txt", @"C:\base")]
        [InlineData(@"C:\f.txt", " ")]
        public void L12_RelativePathRejectsInvalidInput(string full, string basePath)
        {
            Assert.Throws<ArgumentException>(() => PathUtil.GetRelativePath(full, basePath));
        }

        // L12: the first operand becomes the result, also for value types.
        [Fact]
        public void L12_CombinatorStartsWithFirstOperand()
        {
            // 2 becomes the starting result, then 2*3=6 and 6*4=24; combining with default(int) 0
            // first would give 0.
            var product = new Combinator<int>((a, b) => a * b);
            new[] { 2, 3, 4 }.ToList().ForEach(product.Add);
            Assert.Equal(24, product.Result);
        }

        // L12: order-invariant comparison with repeated elements.
        [Fact]
        public void L12_EqualsWithInvariantOrderAllowsRepeats()
        {
            Assert.True(new[] { 1, 1, 2 }.EqualsWithInvariantOrder(new[] { 2, 1, 1 }));
        }

        // L12: bijective converter, both directions only when enabled.
        [Fact]
        public void L12_BijectiveConverter()
        {
            var both = new NumberText(true);
            Assert.Equal("#5", both.ConvertFrom(5));
            Assert.Equal(7, both.ConvertTo("#7", typeof(int)));
            var oneWay = new NumberText(false);
            // With the reverse direction off, CanConvertFrom(string) is false, ConvertTo throws
            // ArgumentException and ConvertFrom of a string throws NotSupportedException.
            Assert.False(oneWay.CanConvertFrom(typeof(string)));
            Assert.Throws<ArgumentException>(() => oneWay.ConvertTo("#7", typeof(int)));
            Assert.Throws<NotSupportedException>(() => oneWay.ConvertFrom("#7"));
        }

        // L12: version, process and property helpers.
        [Fact]
        public void L12_VersionProcessAndPropertyHelpers()
        {
            var v = typeof(NetUtilitiesTests).Assembly.GetName().Version;
            // Version 1.2.3 gives 10000 + 2000 + 3 = 12003.
            Assert.Equal(v.Major * 10000 + v.Minor * 1000 + v.Build, VersionUtil.GetCurrentAssemblyVersion());

            // Starting a file that does not exist must not throw.
            new ProcessUtil().Start(Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid()), "");

            var accessor = new PropertyAccessor<Sample, string>();
            var sample = new Sample { Child = new Sample() };
            Assert.True(accessor.TrySetValue(sample, "Note", "c"));
            Assert.True(accessor.TryGetValue(sample, "Note", out var note) && note == "c");
            // Count is an int, so a string-typed accessor cannot read it.
            Assert.False(accessor.TryGetValue(sample, "Count", out _));

            var names = new PropertyEnumerator { ReturnType = typeof(string) }.GetProperties(sample).Select(p => p.Info.Name);
            Assert.Equal(new[] { "Name", "Name", "Note", "Note" }, names.OrderBy(n => n));
        }
    }
}
