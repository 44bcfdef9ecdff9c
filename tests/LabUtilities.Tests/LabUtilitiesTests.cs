/*
 * Tests the lab utilities: the memento-based undo/redo history, parsing of simulation step
 * selections, copying and restoring storable object state, decimal parsing, the default data path
 * found through the registry and a project ini file, unique name generation, and grouped undo
 * commands. Counter stands in for a client: it saves a memento of its old value before each
 * change. Its RestoreFrom swaps the stored value in and returns the current one, which lets the
 * history move a step between undo and redo. Setup and Labels are plain object graphs for the
 * storable-config tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DORDANOR.Common.Core;
using Microsoft.Win32;
using System.ComponentModel;
using System.Linq;
using DORDANOR.VELLELIO.Lab.Utilities;
using DORDANOR.VELLELIO.Lab.Utilities.UndoRedoFramework.Core;
using Xunit;

namespace LabUtilities.Tests
{
    /// <summary>
    /// Holds one captured value; Counter.RestoreFrom casts mementos back to this type, so a memento
    /// of any other type there throws InvalidCastException.
    /// </summary>
    class ValueMemento : MementoIUndoable
    {
        public readonly int Value;
        public ValueMemento(int value) { Value = value; }
    }

    /// <summary>An undoable client as the program's views are: each change saves a memento first.</summary>
    class Counter : IUndoable
    {
        public int Value;
        public readonly UndoRedoHistory<IUndoable> History;
        /// <summary>
        /// maxHistory caps how many steps are kept, and this Counter is the client the history
        /// restores.
        /// </summary>
        public Counter(int maxHistory) { History = new UndoRedoHistory<IUndoable>(this, maxHistory); }
        /// <summary>
        /// The memento holds the value from before the change, so undoing brings it back; the save
        /// happens even when the value does not change.
        /// </summary>
        public void Set(int value) { History.SaveMemento(new ClientMemento(this, new ValueMemento(Value))); Value = value; }
        /// <summary>
        /// Returns a memento of the value being replaced, for the opposite direction: undoing from
        /// 3 to 2 returns 3, which a later redo restores.
        /// </summary>
        public IMemento<IUndoable> RestoreFrom(IMemento<IUndoable> memento)
        {
            var previous = new ValueMemento(Value);
            Value = ((ValueMemento)memento).Value;
            return previous;
        }
    }

    public class Part { public int Size { get; set; } public string Tag { get; set; } }

    /// <summary>
    /// Spare starts null and Slots stays null, which covers null members; NonStorableProperty
    /// excludes Scratch and the Hidden visibility attribute excludes Hidden, so both stay 0 in a
    /// copy.
    /// </summary>
    public class Setup
    {
        public int Count { get; set; }
        public string Name { get; set; }
        public Part Main { get; set; } = new Part();
        public Part Spare { get; set; }
        public int[] Slots { get; set; }
        public List<Part> Parts { get; set; } = new List<Part>();
        [NonStorableProperty] public int Scratch { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public int Hidden { get; set; }
    }

    public class Labels { public List<string> Tags { get; set; } = new List<string>(); }

    public class LabUtilitiesTests
    {
        [Fact] // L6: undo/redo history
        public void L6_UndoRedoHistory_UndoesAndRedoesStepsAndNewStepDropsRedo()
        {
            var counter = new Counter(10);
            int changes = 0;
            counter.History.UndoRedoHistoryChanged += () => changes++;
            counter.Set(1); counter.Set(2); counter.Set(3);

            counter.History.Undo(); counter.History.Undo();
            Assert.Equal(1, counter.Value);
            counter.History.Redo();
            Assert.Equal(2, counter.Value);
            Assert.True(counter.History.RedoPossible);

            counter.Set(9);
            Assert.False(counter.History.RedoPossible);
            // Seven notifications: three saves, two undos, one redo and the final save, which also
            // removed the redo step.
            Assert.Equal(7, changes);
        }

        [Fact]
        public void L6_UndoRedoHistory_CompoundGroupsAreOneStepAndDisprovedOrEmptyGroupsAreDropped()
        {
            var counter = new Counter(10);
            // The inner Start joins the outer group and only the outer End closes it, so both sets
            // become one step.
            counter.History.StartCompoundUndoableEvent(counter);
            counter.Set(5);
            counter.History.StartCompoundUndoableEvent(counter);
            counter.Set(6);
            counter.History.EndCompoundUndoableEvent();
            counter.History.EndCompoundUndoableEvent();

            counter.History.Undo();
            // One undo goes from 6 back to 0, the value from before the group began, and nothing
            // is left to undo.
            Assert.Equal(0, counter.Value);
            Assert.False(counter.History.UndoPossible);
            counter.History.Redo();
            Assert.Equal(6, counter.Value);

            counter.History.StartCompoundUndoableEvent(counter);
            counter.Set(7);
            // Marks the open group to be dropped at its End instead of being recorded.
            counter.History.DisproveCompoundUndoableEvent();
            counter.History.EndCompoundUndoableEvent();
            counter.History.StartCompoundUndoableEvent(counter);
            counter.History.EndCompoundUndoableEvent();
            // The disproved group and the empty group added no steps, so this undo reverts the
            // earlier 0-to-6 group and Value returns to 0 from 7.
            counter.History.Undo();
            Assert.Equal(0, counter.Value);
            Assert.False(counter.History.UndoPossible);
        }

        [Fact]
        public void L6_UndoRedoHistory_KeepsOnlyTheNewestStepsUpToItsLimit()
        {
            // With a limit of 2, only the steps to 2 and to 3 remain after three sets, so two
            // undos stop at 1.
            var counter = new Counter(2);
            counter.Set(1); counter.Set(2); counter.Set(3);
            counter.History.Undo(); counter.History.Undo();
            Assert.Equal(1, counter.Value);
            Assert.False(counter.History.UndoPossible);
        }

        [Theory] // L6: step-selection parsing
        [InlineData("1;2-4", true, new[] { 0, 1, 2, 3 })]
        [InlineData(" 1 ; 5 ;", true, new[] { 0, 4 })]
        [InlineData("1.5-3.5", true, new[] { 1, 2 })]
        [InlineData("2.4", false, new[] { 1 })]
        [InlineData("9", false, new[] { 4 })]
        [InlineData("", false, new int[0])]
        public void L6_StepSelection_ParsesValuesAndRangesToIndices(string selection, bool multiple, int[] expected)
        {
            var indices = new List<int>();
            // The values 1 to 5 are the steps. Spaces and a trailing semicolon are ignored, and
            // the range 1.5-3.5 covers values 2 and 3, indices 1 and 2. A single value needs no
            // exact match: 2.4 gives index 1, and 9, past the last value, gives index 4.
            new SimulationStepSelectionUtil().ParseSelection(selection, indices, new List<double> { 1, 2, 3, 4, 5 }, multiple);
            Assert.Equal(expected, indices);
        }

        [Theory]
        [InlineData("1;2-3", true, true)]
        [InlineData("1;2", false, false)]
        [InlineData("2-3", false, false)]
        [InlineData("3-1", true, false)]
        [InlineData("1-2-3", true, false)]
        [InlineData("x", true, false)]
        public void L6_StepSelection_TryParseRejectsBadSelections(string selection, bool multiple, bool valid)
        {
            // With multiple false, lists and ranges are rejected; reversed ranges, two dashes and
            // non-numbers fail either way.
            Assert.Equal(valid, SimulationStepSelectionUtil.TryParseSelection(selection, multiple));
        }

        static Setup NewSetup() => new Setup
        {
            Count = 3, Name = "rig", Scratch = 4, Hidden = 5,
            Main = new Part { Size = 10, Tag = "main" }, Spare = new Part { Size = 7 },
            Parts = { new Part { Size = 1, Tag = "a" }, new Part { Size = 2, Tag = "b" } }
        };

        [Fact] // L6: deep copy
        public void L6_StorableConfig_CreatesADeepCopyOfStorableProperties()
        {
            var source = NewSetup();
            // Expected to copy recursively: nested objects and list elements become new instances
            // with equal values.
            var copy = StorableConfig.CreateDeepCopy(source);

            Assert.Equal((3, "rig", 10, "main"), (copy.Count, copy.Name, copy.Main.Size, copy.Main.Tag));
            Assert.NotSame(source.Main, copy.Main);
            Assert.NotSame(source.Spare, copy.Spare);
            Assert.Equal(7, copy.Spare.Size);
            Assert.Equal(new[] { "a", "b" }, copy.Parts.Select(p => p.Tag));
            Assert.DoesNotContain(copy.Parts, p => source.Parts.Contains(p));
            Assert.Equal((0, 0), (copy.Scratch, copy.Hidden));
        }

        [Fact] // L6: state mapping
        public void L6_StorableConfig_MapsAStoredStateBackOntoTheSameObject()
        {
            var target = NewSetup();
            var main = target.Main;
            var config = new StorableConfig(typeof(Setup));
            // Captures the current state into config; MapStateToTarget later writes it back onto
            // the object.
            config.MapStateFromSource(target);

            target.Count = 99;
            target.Main.Size = 0;
            target.Parts.Clear();
            config.MapStateToTarget(target);

            Assert.Equal(3, target.Count);
            // Restoring writes into the existing Main instead of replacing it, so other references
            // to Main stay valid.
            Assert.Same(main, target.Main);
            Assert.Equal(10, target.Main.Size);
            // The cleared list is filled again with the stored parts.
            Assert.Equal(new[] { 1, 2 }, target.Parts.Select(p => p.Size));
        }

        [Theory] // L6: culture-tolerant number input
        [InlineData("1,5", true, 1.5)]
        [InlineData("2.25e3", true, 2250.0)]
        [InlineData("x", false, 0.0)]
        public void L6_StringFormatter_ParsesCommaOrPointDecimals(string text, bool ok, double expected)
        {
            // The -1 start shows that the value is written even when parsing fails: "x" leaves 0.
            double value = -1;
            // A comma or a point is accepted as the decimal mark, and exponents too: 2.25e3 gives
            // 2250.
            Assert.Equal(ok, StringFormatter.TryParse(text, ref value));
            Assert.Equal(expected, value);
        }

        [Fact] // L6: default data path from the last VELLELIO project
        public void L6_PathUtil_TakesTheDataPathFromTheLastProjectsIniFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), "lu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var ini = Path.Combine(dir, "project.ini");
            // The data root is quoted and the equals signs have spaces around them, so the reader
            // has to strip both.
            File.WriteAllText(ini, "name = x\nDataRootDir = 'D:\\Data'\n");
            // The key lies under the current user and includes the version string from
            // VersionProvider, so the test writes where the path lookup reads.
            var key = @"Software\DORDANOR\VELLELIO\" + VersionProvider.GetVersion();
            using (var projects = Registry.CurrentUser.CreateSubKey(key + @"\LRU\Projects"))
            {
                // The default value gives the project directory and value "1" the ini file name;
                // together they locate the last project.
                projects.SetValue("", dir);
                projects.SetValue("1", "project.ini");
            }
            try
            {
                // Results is appended to the data root read from the ini file.
                Assert.Equal(Path.Combine("D:\\Data", "Results"), PathUtil.GetDefaultFilePath());
            }
            finally
            {
                // Deleting the whole tree in finally removes the test key even when the assertion
                // fails.
                Registry.CurrentUser.DeleteSubKeyTree(key);
            }
        }

        [Fact] // L6: unique names
        public void L6_UniqueNameProvider_GivesDistinctExcelSafeNames()
        {
            var names = new UniqueNameProvider { FavoriteName = "Run [1]/a?b*c\\d and a long tail of text" };
            var first = names.GetUniqueNameForExcel();
            var second = names.GetUniqueNameForExcel();
            // Each of the characters [ ] / ? * \ becomes an underscore and the name is cut to 31
            // characters, Excel's sheet name limit. The suffix -1 replaces tail characters, so the
            // second name is also 31 long.
            Assert.Equal("Run _1__a_b_c_d and a long tail", first);
            Assert.Equal("Run _1__a_b_c_d and a long ta-1", second);

            names.FavoriteName = "Data";
            // A new FavoriteName starts again at the bare name, and the numbering carries on
            // across both methods: after Data, Data-1 and Data-2, the Excel variant gives Data-3.
            Assert.Equal("Data", names.GetUniqueName());
            Assert.Equal("Data-1", names.GetUniqueName());
            Assert.Equal("Data-2", names.GetUniqueName());
            Assert.Equal("Data-3", names.GetUniqueNameForExcel());
        }

        [Fact] // L6: a grouped step redoes its actions
        public void L6_UndoableDictionary_RedoRunsEachActionsRedo()
        {
            var log = new List<string>();
            var action = new UndoableDelegateCommand(undo: () => log.Add("undo"), redo: () => log.Add("redo"));
            var step = new UndoableDictionary { { action, null } };
            // The result of Undo is passed to Redo; the log shows the action's undo and then its
            // redo, each once.
            step.Redo(step.Undo(step));
            Assert.Equal(new[] { "undo", "redo" }, log);
        }

        [Fact] // L6: string list elements are stored by value
        public void L6_StorableConfig_RestoresAndCopiesStringListsByValue()
        {
            var labels = new Labels { Tags = { "a", "b" } };
            var config = new StorableConfig(typeof(Labels));
            config.MapStateFromSource(labels);
            labels.Tags[0] = "x";
            labels.Tags[1] = "y";
            config.MapStateToTarget(labels);
            // Changing the elements in place did not reach the stored state, so the strings were
            // captured by value; restoring brings back "a" and "b", and a deep copy keeps them
            // too.
            Assert.Equal(new[] { "a", "b" }, labels.Tags);
            Assert.Equal(new[] { "a", "b" }, StorableConfig.CreateDeepCopy(labels).Tags);
        }
    }
}
