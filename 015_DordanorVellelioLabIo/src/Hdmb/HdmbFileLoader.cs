/*
 * Builds a VizDocument tree from an HDMB file. Load opens the file without its components, then
 * loads each component in turn on the calling thread and places its node under the root or under a
 * subsystem node. It hands each component's value groups to a thread-pool task. Each task converts
 * groups recursively, choosing by HDMB type name among group, scalar, array, table and table-array
 * nodes, and names every node from translations, aliases or resolved IDs. String values tagged
 * TRANSLATE go into a shared concurrent queue and are translated in parallel only after every task
 * has finished. Progress and completion are reported through events, and on failure Load returns
 * null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Dordanor.Diagnostics;
using Dordanor.Diagnostics.ExtensionMethods;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Types;
using DORDANOR.VELLELIO.Lab.DataTypes;
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using Dordanor.Multilingual;
using Unity;

namespace Dordanor.VellelioLab.Io.Hdmb
{
    /// <summary>
    /// Conversion state is kept per instance: a logger and container resolved once, plus a
    /// translation queue that each Load clears before use.
    /// </summary>
    public class HdmbFileLoader : IFileLoaderAsync
    {
        #region c'stor

        public HdmbFileLoader(IUnityContainer unityContainer)
        {
            // The logger is resolved once here, while the container is kept so that each Load can
            // build its own HdmbDocument from it.
            _logger = unityContainer.Resolve<ILogger>();
            _unityContainer = unityContainer;
        }

        #endregion

        #region Eventhandling


        /// <summary>
        /// ProgressChanged gets 0 at the start of a load, the HDMB document's own percentages while
        /// it reads the file, and 100 at the end. Every return path of Load raises
        /// ProgressCompleted at most once.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;
        public event AsyncCompletedEventHandler ProgressCompleted;

        #endregion

        #region private members
        
        private readonly ILogger _logger;
        private readonly IUnityContainer _unityContainer;
        /// <summary>
        /// Written concurrently by the component tasks through AddDataToTranslate, so it must stay
        /// a concurrent collection.
        /// </summary>
        private readonly ConcurrentQueue<VizTypeString> _dataToTranslate = new ConcurrentQueue<VizTypeString>();
        #endregion

        /// <summary>
        /// Returns the finished document, or null after AbortLoading whenever the file is missing,
        /// the HDMB load returns non-zero, a component cannot be loaded, or any exception reaches
        /// the catch block.
        /// </summary>
        internal VizDocument Load(FileBinding fileBinding)
        {
            string fileName = fileBinding.Source.FullName;

            string msg = $"Start loading <{fileName}>";

            _logger.Info(msg);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(0, msg));
            if (!fileBinding.Source.Exists)
            {
                return AbortLoading(new FileNotFoundException(@"could not find file", fileName));
            }

            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // Drains entries left over from a previous Load on this instance; TranslateData only
            // snapshots the queue, so without this step old strings would be translated again.
            while (_dataToTranslate.TryDequeue(out _))
            {
            }
            var vizDoc = new VizDocument();
            vizDoc.SetDataSource(fileBinding);
            var hdmbDoc = new HdmbDocument(_unityContainer);
            // Progress events from HdmbDocument are forwarded unchanged to ProgressChanged
            // subscribers.
            hdmbDoc.HdmbProgressInfo += UpdateProgressBarOnHdmb;
            try
            {
                int result = hdmbDoc.LoadWithoutComponents(fileName);
                // A result of 0 is taken as success; any other value aborts before any component
                // is read.
                if (result != 0)
                {
                    return AbortLoading(new HdmbDocumentException(@"failed to load HDMB document (which is possibly corrupted)"));
                }

                string[] cmplist = hdmbDoc.GetComponentList();

                vizDoc.Parent = null;

                List<System.Threading.Tasks.Task> tasks = new List<System.Threading.Tasks.Task>();
                foreach (string comp in cmplist)
                {
                    _logger.Info($"Start loading component <{comp}>");
                    // Components are loaded one at a time on this thread, and only their
                    // conversion runs in parallel.
                    IHdmbComponent hdmbComp = hdmbDoc.LoadComponentByID(comp);
                    if (hdmbComp == null)
                    {
                        // Tasks already started still read from and unload components of hdmbDoc,
                        // so they must finish before Cleanup releases it.
                        System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
                        hdmbDoc.Cleanup();
                        return AbortLoading(new HdmbTypeException("failed to load data for component '" + comp + "'"));
                    }

                    var compNode = VizTypeComponent.CreateComponent(hdmbComp.ID, hdmbComp.ComponentID);

                    var compNodeID = compNode.TypeID;
                    var hdmbComponentType = hdmbDoc.GetTypeByID(compNodeID);
                    // The icon comes from the HDMB type that matches the component node's TypeID;
                    // when the type or its icon is missing, the node keeps its own.
                    if (hdmbComponentType != null && hdmbComponentType.Icon != null)
                    {
                        compNode.Icon = hdmbComponentType.Icon;
                    }

                    string subsys = hdmbComp.GetSimilarTag("SUBSYSTEM");
                    // The prefix is stripped to get the subsystem name, so a tag
                    // "SUBSYSTEMCooling" puts the node under subsystem "Cooling". A missing or
                    // differently prefixed tag puts it at the root.
                    if (!string.IsNullOrEmpty(subsys) && subsys.StartsWith("SUBSYSTEM"))
                    {
                        subsys = subsys.Substring("SUBSYSTEM".Length, subsys.Length - "SUBSYSTEM".Length);
                        vizDoc.GetSubsystemNode(subsys).AddNode(compNode);
                    }
                    else
                    {
                        vizDoc.AddNode(compNode);
                    }

                    // Each loop pass declares fresh comp, compNode and hdmbComp variables, so
                    // every task works on its own component. Tasks share vizDoc and the
                    // translation queue.
                    tasks.Add(
                        System.Threading.Tasks.Task.Run(() =>
                        {
                            GetComponentData(compNode, hdmbComp);
                            // A tag "REFERENCE_VALUE:\\X\Dynamic node\Time" yields the path
                            // "\\X\Dynamic node\Time". A bare "REFERENCE_VALUE:" yields an empty
                            // path and is ignored. The tasks write to the same vizDoc property, so
                            // the last task to set it decides the value.
                            string referenceValuePathnameTag = hdmbComp.GetSimilarTag("REFERENCE_VALUE:");
                            if (string.IsNullOrEmpty(referenceValuePathnameTag) && compNode.TypeID.Equals(@"VELLELIO_SIM_PARAMETER"))
                            {
                                CreateReferenceValue(out referenceValuePathnameTag, compNode);
                            }
                            if (!string.IsNullOrEmpty(referenceValuePathnameTag))
                            {
                                string path = referenceValuePathnameTag.Replace("REFERENCE_VALUE:", string.Empty);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    vizDoc.ReferenceValuePath = path;
                                }
                            }
                            // The component is unloaded only after its data has been copied into
                            // compNode and the reference tag read.
                            hdmbDoc.UnloadComponentByID(comp);
                            compNode.CompleteDataInitalization();
                            _logger.Info($"Ended loading component <{comp}>");
                        }));
                }
                // A faulted task makes WaitAll throw, which the catch block below turns into an
                // aborted load.
                System.Threading.Tasks.Task.WaitAll(tasks.ToArray());
                // Translation runs only after every task has finished adding to the queue.
                TranslateData();
            }
            catch (Exception ex)
            {
                _logger.Log(LogLevel.Error, ex, this);
                // Memory figures are logged next to the error to help diagnose failures on large
                // files.
                DumpMemoryInfo("Exception occurred!");
                hdmbDoc.Cleanup();
                // A ThreadAbortException skips AbortLoading; every other exception aborts the load
                // and returns null.
                if (!(ex is ThreadAbortException))
                {
                    return AbortLoading(ex);
                }
            }
            
            hdmbDoc.Cleanup();
            msg = string.Format("Ended loading <{0}> after {1} milliseconds", fileName, stopwatch.Elapsed.TotalMilliseconds);
            _logger.Info(msg);
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(100, "Finished loading " + vizDoc.Name));
            // On success the finished document is passed as the userState of the completion args,
            // and the error is null.
            ProgressCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false, vizDoc));
            return vizDoc;
        }

        /// <summary>
        /// A VELLELIO_SIM_PARAMETER component that has no REFERENCE_VALUE tag gets a default path. The
        /// path points to Time when the first IsTransient value is true, and to OPbyComment
        /// otherwise. If the lookup throws, the tag stays empty and no reference path is set.
        /// </summary>
        public static void CreateReferenceValue(out string referenceValuePathnameTag, VizTypeComponent compNode)
        {
            referenceValuePathnameTag = "";
            try
            {
                // If the node is missing or has another type, the pattern fails and the
                // OPbyComment path is used. An empty OrigValue makes the index throw, which leaves
                // the tag empty.
                if (compNode.GetVizTypeByPathname(@"Static node\IsTransient") is VizTypeSingle<bool> isTransientVt && isTransientVt.OrigValue[0])
                {
                    //this is a control component wih Sim Param Dynamic-Node Time !!
                    referenceValuePathnameTag = "REFERENCE_VALUE:" + @"\\VELLELIO_SIM_PARAMETER1\Dynamic node\Time";
                }
                else
                {
                    //this is a control component wih Sim Param Dynamic-Node OPbyComment !!
                    referenceValuePathnameTag = "REFERENCE_VALUE:" + @"\\VELLELIO_SIM_PARAMETER1\Dynamic node\OPbyComment";
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs on whatever thread HdmbDocument raises its progress on, so subscribers may be
        /// called off the UI thread.
        /// </summary>
        private void UpdateProgressBarOnHdmb(int percentage, string msg)
        {
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(percentage, msg));
        }

        /// <summary>
        /// Runs inside a component task, so any exception thrown here faults that task and aborts
        /// the whole load.
        /// </summary>
        private void GetComponentData(VizTypeNode compNode, IHdmbComponent component)
        {
            IHdmbValueGroup staticValueGroup = component.GetStaticVal();
            // A null static group returns before the dynamic values are read, so such a component
            // gets no child nodes at all.
            if (staticValueGroup == null) //happens sometimes for MassFlow-com
            {
                return;
            }

            var staticNode = new VizTypeNode(@"Static node") { OutputPosition = "0" };

            TrySetAliasName(compNode, component);

            GetGroupData(staticNode, staticValueGroup);

            // Static and dynamic nodes are attached only when they got children, which keeps empty
            // groups out of the tree.
            if (staticNode.Nodes.Count > 0)
            {
                compNode.AddNode(staticNode);
            }

            var dynamicNode = new VizTypeNode(@"Dynamic node");
            // The cast to the concrete HdmbComponent is needed to reach DynamicValues; a component
            // of another type would throw here.
            GetGroupData(dynamicNode, ((HdmbComponent)component).DynamicValues);
            CheckPartsAndRemoveUnused(dynamicNode);

            if (dynamicNode.Nodes.Count > 0)
            {
                compNode.AddNode(dynamicNode);
            }
        }

        /// <summary>
        /// Removes parts whose Height series holds nothing but NaN. For example, a Height child
        /// with values [NaN, NaN] is removed, while one with [NaN, 1.2] is kept.
        /// </summary>
        private static void CheckPartsAndRemoveUnused(VizTypeNode componentNode)
        {
            VizTypeBase partsContainer;
            // The first container found wins, in the order RadiatorParts, Parts, CabinCells. A
            // failed TryGetValue leaves partsContainer null, and the check below relies on that.
            if (!componentNode.Nodes.TryGetValue(@"RadiatorParts", out partsContainer) &&
                 !componentNode.Nodes.TryGetValue(@"Parts", out partsContainer))
            {
                componentNode.Nodes.TryGetValue(@"CabinCells", out partsContainer);
            }

            if (partsContainer == null)
            {
                return;
            }

            var idsToRemove = new List<string>();

            var dynamicParts = partsContainer as VizTypeNode;
            if (dynamicParts != null)
            {
                if (dynamicParts.Nodes.TryGetValue(@"Height", out var heightVt))
                {
                    if (heightVt is VizTypeNode heightVts)
                    {
                        foreach (KeyValuePair<string, VizTypeBase> kv in heightVts.Nodes)
                        {
                            // allNan starts true, so a Height child with no values at all is also
                            // marked for removal. Children that are not VizTypeSingle are never
                            // marked.
                            bool allNan = true;
                            if (kv.Value is VizTypeSingle vt)
                            {
                                foreach (object val in (System.Collections.IEnumerable)vt.OrigValue)
                                {
                                    // Boxed float and double Equals treat NaN as equal to NaN,
                                    // unlike ==, and this comparison depends on that.
                                    if (!val.Equals(float.NaN) && !val.Equals(double.NaN))
                                    {
                                        allNan = false;
                                    }
                                }
                                if (allNan)
                                {
                                    idsToRemove.Add(vt.ID);
                                }
                            }
                        }
                    }
                }
            }
            if (dynamicParts != null)
            {
                // The matches are copied into a list first, because RemoveFromTree changes the
                // collection being filtered.
                foreach (VizTypeBase part in dynamicParts.Where(part => idsToRemove.Contains(part.ID)).ToList())
                {
                    part.RemoveFromTree();
                }
            }
        }

        /// <summary>
        /// A component with an OutputPosition ends up with the translated-name-and-number form even
        /// if an alias was set just before.
        /// </summary>
        private void TrySetAliasName(VizTypeBase vt, IHdmbBaseType HdmbBase)
        {
            string similarTag = HdmbBase.GetSimilarTag("ALIAS:");
            if (!string.IsNullOrEmpty(similarTag))
            {
                // The text after the "ALIAS:" marker is resolved as a resource ID, so "ALIAS:Pump"
                // becomes PublicResources.ResolveID("Pump").
                string aliasName = PublicResources.ResolveID(similarTag.Split(new[] { "ALIAS:" }, StringSplitOptions.RemoveEmptyEntries)[0]);

                vt.Name = aliasName;
            }

            if (vt is VizTypeComponent && !string.IsNullOrEmpty(HdmbBase.OutputPosition))
            {
                string translation = HdmbBase.GetTranslation(Multilingual.Resource.Culture);
                if (string.IsNullOrEmpty(translation))
                {
                    translation = HdmbBase.DefaultTranslation;
                }
                // Uses the first run of digits in the ID: with translation "Pump" and ID "PUMP12"
                // the name becomes "Pump 12". An ID with no digits leaves a trailing space.
                string cNr = System.Text.RegularExpressions.Regex.Match(vt.ID, @"\d+").Value;
                vt.Name = translation + " " + cNr;
            }
        }

        /// <summary>
        /// Returns early for an empty group, so such a group keeps its existing name and gets no
        /// alias.
        /// </summary>
        private void GetGroupData(VizTypeNode parentNodeVizType, IHdmbValueGroup parentNodeHdmb)
        {
            string[] items = parentNodeHdmb.GetItemList();
            if (items.Length == 0)
            {
                return;
            }

            TrySetAliasName(parentNodeVizType, parentNodeHdmb);

            foreach (string s in items)
            {
                // Dispatches on the runtime type name of each child, matched against
                // HdmbClassNames.
                switch (parentNodeHdmb.GetTypeByID(s).Name)
                {
                    #region HdmbGroup

                    case HdmbClassNames.HdmbGroup:
                        {
                            var newNode = new VizTypeNode(s);
                            var hdmbNewNode = parentNodeHdmb.GetSubGroup(s);
                            // Groups named Parts skip translation, output position and unit
                            // attributes. Their children are still converted by the recursive
                            // call.
                            if (s != "Parts") //group parts have no translations
                            {
                                TryGetTranslation(newNode, hdmbNewNode);
                                TryGetOutputPosition(newNode, hdmbNewNode);
                                TryCreateUnitCategoryAttributes(newNode, hdmbNewNode);
                            }
                            GetGroupData(newNode, parentNodeHdmb.GetSubGroup(s));
                            // The subgroup is attached only after it has been filled recursively.
                            parentNodeVizType.AddNode(newNode.ID, newNode);
                        }
                        break;

                    #endregion
                    #region HdmbTypeX

                    case HdmbClassNames.HdmbTypeLong:
                        CreateFillScalarValue<int, VizTypeLong>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbTypeDouble:
                        CreateFillScalarValue<double, VizTypeDouble>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbTypeFloat:
                        CreateFillScalarValue<float, VizTypeFloat>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbTypeString:
                        CreateFillScalarValue<string, VizTypeString>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbTypeDate:
                        CreateFillScalarValue<DateTime, VizTypeDate>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbTypeBool:
                        CreateFillScalarValue<bool, VizTypeBool>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    #endregion

                    #region HdmbTable+HdmbTableArray

                    case HdmbClassNames.HdmbTable:
                        CreateFillTable(parentNodeVizType, parentNodeHdmb.GetTable(s) as HdmbTable);
                        break;

                    case HdmbClassNames.HdmbTableArray:
                        CreateFillTableArray(parentNodeVizType, parentNodeHdmb.GetTableArray(s));
                        break;

                    #endregion
                    #region HdmbArrayX

                    case HdmbClassNames.HdmbArrayLong:
                        CreateFillArray<int, VizTypeLongA>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbArrayDouble:
                        CreateFillArray<double, VizTypeDoubleA>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbArrayFloat:
                        CreateFillArray<float, VizTypeFloatA>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    case HdmbClassNames.HdmbArrayString:
                        CreateFillArray<string, VizTypeStringA>(parentNodeVizType, parentNodeHdmb.GetChildByID(s));
                        break;

                    #endregion

                    default:
                        // An unknown HDMB type throws. Inside a component task this fails the
                        // whole Load.
                        throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Creates the table-array node, attaches it, then fills it with one table node per HDMB
        /// table.
        /// </summary>
        private void CreateFillTableArray(VizTypeNode parentNodeVizType, IHdmbValueTableArray hdmbTableArray)
        {
            VizTypeNode tableArray = CreateGroup(new VizTypeTableA(), hdmbTableArray);
            parentNodeVizType.AddNode(tableArray.ID, tableArray);
            SetTableArrayValue(tableArray, hdmbTableArray);
        }

        public void DumpMemoryInfo(string additionalInfo)
        {
            Process p = Process.GetCurrentProcess();
            // PrivateMemorySize64 and VirtualMemorySize64 are byte counts for the current process.
            _logger.Info($"MemoryDump:\n" +
                                $"AdditionalInfo={additionalInfo}\n" +
                                $"PrivateMemory={p.PrivateMemorySize64}\n" +
                                $"VirtualMemory={p.VirtualMemorySize64}\n");
        }

        private void CreateFillTable(VizTypeNode parentNodeVizType, HdmbTable hdmbTable)
        {
            VizTypeNode newTable = CreateGroup(new VizTypeTable(), hdmbTable);
            parentNodeVizType.AddNode(newTable.ID, newTable);
            // The cast holds because CreateGroup returns the same VizTypeTable instance it was
            // given.
            SetTableValue((VizTypeTable)newTable, hdmbTable);

        }

        /// <summary>
        /// The cast below throws if the HDMB value's element type does not match TInput, so each
        /// switch case must pair the HDMB type name with the matching generic arguments.
        /// </summary>
        private void CreateFillScalarValue<TInput, TOutput>(VizTypeNode parentNode, HdmbBaseType HdmbBase)
            where TOutput : VizTypeSingle<TInput>, new()
        {
            var hdmbValue = (HdmbBaseType<TInput>)HdmbBase;
            var newValue = new TOutput();
            InitializeFromHdmb(newValue, hdmbValue);
            parentNode.AddNode(newValue.ID, newValue);
            //copy values
            newValue.AddValues(hdmbValue.Values);
            if (hdmbValue is HdmbBaseTypeValue<TInput>)
            {
                // Only values that carry a unit get OrigUnit; the symbol passes through
                // ConvertUnitSymbolUnitXToPhysicsUnits first.
                newValue.OrigUnit = ConvertUnitSymbolUnitXToPhysicsUnits((hdmbValue as HdmbBaseTypeValue<TInput>)?.Unit);
            }

            // Only string values tagged TRANSLATE are queued. They are translated after all
            // components are loaded, not here.
            if (typeof(TInput) == typeof(string) && HdmbBase.HasTag("TRANSLATE"))
            {
                AddDataToTranslate(newValue as VizTypeString);
            }
        }

        private void AddDataToTranslate(VizTypeString vt)
        {
            if (vt != null)
            { 
                _dataToTranslate.Enqueue(vt); 
            }
        }

        private void TranslateData()
        {
            // Works on a snapshot of the queue and leaves its entries in place; the next Load
            // drains them before it starts.
            System.Threading.Tasks.Parallel.ForEach(_dataToTranslate.ToList(), el =>
            {
                el.Translate();
            });
        }

        private void CreateFillArray<TInput, TOutput>(VizTypeNode parentNode, HdmbBaseType HdmbBase)
            where TOutput : VizTypeArray<TInput>, new()
        {
            var hdmbValue = (HdmbBaseArray<TInput>)HdmbBase;
            var newValue = new TOutput();
            InitializeFromHdmb(newValue, HdmbBase);
            parentNode.AddNode(newValue.ID, newValue);
            // The whole HDMB array is added as one iteration of the new array node.
            newValue.AddIteration(hdmbValue.Val);
        }

        private void SetTableValue(VizTypeTable table, HdmbTable hdmbTable)
        {
            // Only array-typed columns become children of the table; columns of any other type are
            // skipped without error.
            foreach (string col in hdmbTable.GetColumnList())
            {
                switch (hdmbTable.GetTypeByID(col).Name)
                {
                    case HdmbClassNames.HdmbArrayLong:
                        TransferArrayIntoTable<int, VizTypeLongA>(table, hdmbTable, col);
                        break;

                    case HdmbClassNames.HdmbArrayDouble:
                        TransferArrayIntoTable<double, VizTypeDoubleA>(table, hdmbTable, col);
                        break;

                    case HdmbClassNames.HdmbArrayFloat:
                        TransferArrayIntoTable<float, VizTypeFloatA>(table, hdmbTable, col);
                        break;

                    case HdmbClassNames.HdmbArrayString:
                        TransferArrayIntoTable<string, VizTypeStringA>(table, hdmbTable, col);
                        break;
                }
            }
        }

        private void TransferArrayIntoTable<TInput, TOutput>(VizTypeNode table, HdmbBaseTable hdmbTable, string colName)
            where TOutput : VizTypeArray<TInput>, new()
        {
            CreateFillArray<TInput, TOutput>(table, hdmbTable.GetColumnByID(colName));
        }

        /// <summary>
        /// A table whose ID is already present reuses that node, so tables sharing an ID are filled
        /// into one node in turn. Entries that are not HdmbTable are skipped.
        /// </summary>
        private void SetTableArrayValue(VizTypeNode tableArrayNode, IHdmbValueTableArray hdmbTableArray)
        {
            int tableCount = hdmbTableArray.GetTableCount();
            for (int i = 0; i < tableCount; i++)
            {
                var hdmbTable = hdmbTableArray.GetTable(i) as HdmbTable;
                if (hdmbTable != null && !tableArrayNode.Nodes.ContainsKey(hdmbTable.ID))
                {
                    var newTable = (VizTypeTable)CreateGroup(new VizTypeTable(), hdmbTable);
                    tableArrayNode.AddNode(hdmbTable.ID, newTable);
                }

                if (hdmbTable != null)
                {
                    SetTableValue((VizTypeTable)tableArrayNode.Nodes[hdmbTable.ID], hdmbTable);
                }
            }
        }

        private VizTypeNode CreateGroup(VizTypeNode newGroup, IHdmbBaseType HdmbValue)
        {
            InitializeFromHdmb(newGroup, HdmbValue);
            return newGroup;
        }

        /// <summary>
        /// Naming order matters. The translation sets Name first, the resolved ID fills Name only
        /// if it is still empty, and TrySetAliasName runs last so an alias or numbered component
        /// name overrides both.
        /// </summary>
        private void InitializeFromHdmb(VizTypeBase newType, IHdmbBaseType HdmbValue)
        {
            newType.ID = HdmbValue.ID;
            TryGetTranslation(newType, HdmbValue);
            if (string.IsNullOrEmpty(newType.Name))
            {
                newType.Name = PublicResources.ResolveID(HdmbValue.ID);
            }

            TryGetOutputPosition(newType, HdmbValue);
            TryCreateUnitCategoryAttributes(newType, HdmbValue);
            TrySetAliasName(newType, HdmbValue);
        }

        private void TryGetOutputPosition(VizTypeBase newType, IHdmbBaseType HdmbValue)
        {
            newType.OutputPosition = HdmbValue.OutputPosition;
        }

        private void TryCreateUnitCategoryAttributes(VizTypeBase newType, IHdmbBaseType HdmbValue)
        {
            var hdmbValueWithUnit = HdmbValue as IHdmbBaseTypeValue;
            // Attributes are set only when the group and both unit infos are non-empty. The infos
            // are lower-cased with the invariant culture before conversion.
            if (hdmbValueWithUnit != null && !string.IsNullOrEmpty(hdmbValueWithUnit.UnitGroup) && !string.IsNullOrEmpty(hdmbValueWithUnit.UnitInfo1) && !string.IsNullOrEmpty(hdmbValueWithUnit.UnitInfo2))
            {
                newType.UnitCategoryAttributes = ConvertToOldAttribs(new UnitCategoryAttributes(hdmbValueWithUnit.UnitGroup, hdmbValueWithUnit.UnitInfo1.ToLowerInvariant(), hdmbValueWithUnit.UnitInfo2.ToLowerInvariant()));
            }
        }

        /// <summary>
        /// Matches category names without regard to case. For example, "velocity" becomes ("Speed",
        /// "", ""), and names other than the three listed are returned unchanged.
        /// </summary>
        private UnitCategoryAttributes ConvertToOldAttribs(UnitCategoryAttributes vizTAttr)
        {
            if (vizTAttr.Name.Equals("TEMPERATUREDIFFERENCE", StringComparison.OrdinalIgnoreCase))
            {
                return new UnitCategoryAttributes("Temperature", "None", "Difference");
            }

            if (vizTAttr.Name.Equals("VELOCITY", StringComparison.OrdinalIgnoreCase))
            {
                return new UnitCategoryAttributes("Speed", "", "");
            }

            if (vizTAttr.Name.Equals("DIMENSIONLESS", StringComparison.OrdinalIgnoreCase))
            {
                return new UnitCategoryAttributes("DimLess", "", "");
            }
            return vizTAttr;
        }

        private string ConvertUnitSymbolUnitXToPhysicsUnits(string unit)
        {
            // A hyphen unit is replaced by an en dash; every other value, null included, is
            // returned unchanged.
            if (unit == "-")
            {
                return "–";
            }
            return unit;
        }

        private void TryGetTranslation(VizTypeBase newType, IHdmbBaseType HdmbValue)
        {
            // The translation for the current resource culture wins, the default translation is
            // the fallback, and Name is overwritten only when one of them is non-empty.
            newType.Translation = HdmbValue.GetTranslation(Resource.Culture);
            if (string.IsNullOrEmpty(newType.Translation))
            {
                newType.Translation = HdmbValue.DefaultTranslation;
            }

            if (!string.IsNullOrEmpty(newType.Translation))
            {
                newType.Name = newType.Translation;
            }
        }
        #region Assembly2.0
        public async System.Threading.Tasks.Task<VizDocument> LoadFileAsync(FileBinding fileBinding)
        {
            // Runs the whole synchronous Load on the thread pool, so failures come back as a null
            // result and a ProgressCompleted error rather than a faulted task.
            return await System.Threading.Tasks.Task.Run(() => Load(fileBinding));
        }
        #endregion

        /// <summary>
        /// Logs the error, reports it through ProgressCompleted with a null result, and returns
        /// null so callers can return its value directly.
        /// </summary>
        private VizDocument AbortLoading(Exception error)
        {
            _logger.Log(LogLevel.Error, error, this);
            ProgressCompleted?.Invoke(this, new AsyncCompletedEventArgs(error, false, null));
            return null;
        }

        /// <summary>
        /// Constants so they can serve as switch labels; each must equal the Name of the HDMB
        /// runtime type it stands for.
        /// </summary>
        private static class HdmbClassNames
        {
            public const string HdmbArrayDouble = "HdmbArrayDouble";
            public const string HdmbArrayFloat = "HdmbArrayFloat";
            public const string HdmbArrayLong = "HdmbArrayLong";
            public const string HdmbArrayString = "HdmbArrayString";
            public const string HdmbGroup = "HdmbGroup";
            public const string HdmbTable = "HdmbTable";
            public const string HdmbTableArray = "HdmbTableArray";
            public const string HdmbTypeBool = "HdmbTypeBool";
            public const string HdmbTypeDate = "HdmbTypeDate";
            public const string HdmbTypeDouble = "HdmbTypeDouble";
            public const string HdmbTypeFloat = "HdmbTypeFloat";
            public const string HdmbTypeLong = "HdmbTypeLong";
            public const string HdmbTypeString = "HdmbTypeString";
        }
    }
}
