/*
 * Specialises a component for an air network. The static node table's component, previous-node and
 * next-node columns are read into an AirNet model, which is rebuilt and announced through
 * AirNetChanged only when the enumerated table differs from the last one used. Path queries, given
 * as sequences of node numbers, are stored as VizTypeGroup nodes inside a "Pathes" group held by a
 * hidden root outside Nodes. The overridden GetVizTypeByPathname falls back to that hidden root,
 * so these groups resolve like ordinary children. Refresh discards the hidden path groups when the
 * component mapping of the incoming source differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompAirNet : VizTypeVellelioComponent
    {
        /// <summary>
        /// The leading backslash lets this name be appended to a base path name such as
        /// DataNodeLongName.
        /// </summary>
        public const string ComponentName = @"\Component";
        public const string NodesName = @"\Node";
        /// <summary>
        /// This is the ID of the hidden group that collects every path group created by
        /// GetPathGroup.
        /// </summary>
        public const string PathesName = @"Pathes";
        public const string PathListName = @"Path";
        public const string PathNumsListName = @"PathNums";
        public const string AirNetName = @"Node";
        public const string AirNetComponentsName = @"Component";
        public const string AirNetNextNodesName = @"NextNode";
        public const string AirNetPrevNodesName = @"PrevNode";

        /// <summary>
        /// These are the context data IDs that come in entry/exit pairs; the counterpart lookups
        /// below map each one to its partner in the same parent.
        /// </summary>
        private const string EntryPressureName = @"PressEntryOuter";
        private const string ExitPressureName = @"PressExitOuter";
        private const string EntryTemperatureName = @"TempEntryOuter";
        private const string ExitTemperatureName = @"TempExitOuter";
        private const string EntryDensityName = @"DensityEntryAir";
        private const string ExitDensityName = @"DensityExitAir";
        private const string EntryRelHumidityName = @"HumidityRelEntry";
        private const string ExitRelHumidityName = @"HumidityRelExit";
        

        public VizTypeVellelioCompAirNet(string typeId, string componentId)
            : base(typeId, componentId)
        { }

        public override string DataNodeShortName
        {
            get
            {
                return AirNetName;
            }
        }

        /// <summary>
        /// The model is built lazily when it is still empty, so reading this before
        /// CompleteDataInitalization can still return data if the table exists.
        /// </summary>
        public AirNet AirNet
        {
            get
            {
                if (_airNet.Count == 0)
                {
                    this.CreateAirNet();
                }
                return _airNet;
            }
        }

        /// <summary>
        /// Raised only by CreateAirNet, and only after the model has been rebuilt from a changed
        /// table.
        /// </summary>
        public event AirNetChangedEvent AirNetChanged;

        private readonly AirNet _airNet = new AirNet();
        /// <summary>
        /// Holds generated path data without adding it to Nodes; AddHiddenNode gives it this
        /// component's ID and Parent.
        /// </summary>
        private readonly VizTypeNode _hiddenRoot = new VizTypeNode();
        private List<VizTypeBase> _listCancelledRemove = new List<VizTypeBase>();

        public override void CompleteDataInitalization()
        {
            base.CompleteDataInitalization();
            // Runs after the base tagging so that the tags are in place before the model is built
            // and the IDs are translated.
            this.CreateAirNet();
        }

        /// <summary>
        /// For each table under the data node, this renames the i-th entry to the translated form
        /// of the i-th component ID. Positions are paired by index, so the components node must
        /// have at least as many entries as each table.
        /// </summary>
        private void TranslateComponentIds()
        {
            var airNetNode = GetVizTypeByPathname(DataNodeLongName) as VizTypeNode;

            if (airNetNode == null)
                return;

            var VTComponents = GetComponentsNode();

            foreach (var node in airNetNode.Nodes)
            {
                var prevNextTable = node.Value as VizTypeNode;

                for (int i = 0; i < prevNextTable.Nodes.Count; i++)
                {
                    prevNextTable[i].Name = 
                        Dordanor.Multilingual.PublicResources.TryTranslateAirNetCompID( 
                        (VTComponents[i] as VizTypeString).OrigValue[0]);
                }
            }
        }

        /// <summary>
        /// The mappings are compared before base.Refresh runs. Path groups depend on component
        /// positions: their node numbers index "[n]" entries and GetComponent(n - 1).
        /// </summary>
        public override void Refresh(VizTypeBase source)
        {
            VizTypeVellelioCompAirNet srcAirNet = source as VizTypeVellelioCompAirNet;

            // Erzeuge Component Mappings vor und nach REfresh und vergleiche...

            // Vorher
            srcAirNet.CreateComponentMapping();

            // Nachher
            CreateComponentMapping();

            if (!_nodeNumsForCompare.SequenceEqual(srcAirNet._nodeNumsForCompare)
             || !_nodeIdsForCompare.SequenceEqual(srcAirNet._nodeIdsForCompare))
            {
                //  Die Komponenten sind nicht gleich, deswegen zuückgelegte Nodes entsorgen.
                _hiddenRoot.Nodes.Clear();
            }

            // Aktualisieren
            base.Refresh(source);

            // The model is rebuilt against the refreshed data, but AirNetChanged fires only if the
            // table content actually changed.
            this.CreateAirNet();
        }

        private void AddHiddenNode(VizTypeBase hiddenVt)
        {
            // ID and Parent are reassigned on every add so that the hidden root sits at the same
            // place in the hierarchy as this component.
            _hiddenRoot.ID = ID;
            _hiddenRoot.Parent = Parent;
            // The null-conditional call skips unit assignment for nodes that are not
            // VizTypeSingle, such as the Pathes group itself.
            _hiddenRoot.AddNode(hiddenVt);
            (hiddenVt as VizTypeSingle)?.AssignUnitCategory();
        }

        public override VizTypeBase GetVizTypeByPathname(string name)
        {
            // The visible tree takes precedence; the hidden root is searched only when the normal
            // lookup returns null.
            return base.GetVizTypeByPathname(name) ?? _hiddenRoot.GetVizTypeByPathname(name);
        }

        /// <summary>
        /// These hold the result of CreateComponentMapping, which Refresh compares between this
        /// instance and the source.
        /// </summary>
        private readonly List<int> _nodeNumsForCompare = new List<int>();
        private readonly List<string> _nodeIdsForCompare = new List<string>();

        private void CreateComponentMapping()
        {
            _nodeNumsForCompare.Clear();
            _nodeIdsForCompare.Clear();

            this.GetComponentMapping(_nodeNumsForCompare, _nodeIdsForCompare);
        }

        /// <summary>
        /// The enumerable last used to build the model; CreateAirNet compares each new one against
        /// it with Equals to decide whether to rebuild.
        /// </summary>
        AirNetEnumerable _airNetEnumerableOld;

        public void CreateAirNet()
        {

            AirNetEnumerable airNetEnum = GetAirNetEnumerable();

            bool fire = false;

            // When the static table is missing, fire stays false and the model is left untouched,
            // but the ID translation further down still runs.
            if (airNetEnum != null)
            {
                fire = !airNetEnum.Equals(_airNetEnumerableOld);

                _airNetEnumerableOld = airNetEnum;

                if (fire)
                {
                    _airNet.Clear();
                    foreach (AirNetEnumerableItem entry in airNetEnum)
                    {
                        // Each table row becomes one previous-node, component, next-node link in
                        // the model.
                        _airNet.AddAirNetNode(entry.PrevNode, entry.Component, entry.NextNode);
                    }
                }
                
            }

            if (fire)
            {
                var l1 = new List<int>();
                var l2 = new List<string>();

                this.GetComponentMapping(l1, l2);

                // The component mapping is added after all the links, and listeners are notified
                // only after that.
                _airNet.AddComponentMapping(l1, l2);
                AirNetChanged?.Invoke(this, new EventArgs());
            }

            //Tanslate the component ids to large
            // This prevents from having both, short and long, ids in the airnet data.
            if (this.Nodes.Count > 0)
            {
                this.TranslateComponentIds();
            }
        }

        public AirNetEnumerable GetAirNetEnumerable()
        {
            var table = GetAirNet();

            if (table != null)
            {
                // All three columns are read at iteration 0 and passed in parallel, so row i of
                // each column describes the same link.
                var comps = (table.GetVizTypeByPathname(AirNetComponentsName) as VizTypeArray<string>).GetIteration(0);
                var pNodes = (table.GetVizTypeByPathname(AirNetPrevNodesName) as VizTypeArray<int>).GetIteration(0);
                var nNodes = (table.GetVizTypeByPathname(AirNetNextNodesName) as VizTypeArray<int>).GetIteration(0);
                return new AirNetEnumerable(comps.OrigValue as IList<string>, pNodes.OrigValue as IList<int>, nNodes.OrigValue as IList<int>);
            }

            return null;
        }

        private void GetComponentMapping(List<int> nodeNums, List<string> nodeIds)
        {
            var componentsNode = GetComponentsNode();
            if (componentsNode?.Nodes != null)
            {
                foreach (VizTypeString vt in componentsNode.Nodes.Values)
                {
                    nodeIds.Add(vt.OrigValue[0]);
                    // The numbers are 1-based positions: components X, Y and Z give ids [X, Y, Z]
                    // and numbers [1, 2, 3].
                    nodeNums.Add(nodeIds.Count);
                }
            }
        }

        private VizTypeNode GetComponentsNode()
        {
            string fqName = DataNodeLongName + ComponentName;
            return GetVizTypeByPathname(fqName) as VizTypeNode;
        }

        private VizTypeTable GetAirNet()
        {
            string fqName = StaticNodeName + NodesName;
            return GetVizTypeByPathname(fqName) as VizTypeTable;
        }

        private VizTypeGroup GetPathesGroup()
        {
            // Because the overridden lookup searches the hidden root, a Pathes group created
            // earlier is found here, and a new one is created at most once.
            VizTypeGroup pathesGroup = GetVizTypeByPathname(PathesName) as VizTypeGroup;
            if (pathesGroup == null)
            {
                pathesGroup = new VizTypeGroup(PathesName);
                AddHiddenNode(pathesGroup);
            }
            return pathesGroup;
        }

        public VizTypeSingle GetPathValues(VizTypeNode contextData, IEnumerable<int> path, int iteration)
        {
            // An empty path returns null without creating a group, whereas the other path methods
            // create a group named "{}".
            if (path.Any())
            {
                VizTypeGroup g = GetPathGroup(path);
                return GetPathValues(g, contextData, iteration);
            }

            return null;
        }

        public VizTypeString GetPathNodeNames(IEnumerable<int> path)
        {
            VizTypeGroup g = GetPathGroup(path);
            return GetPathNodeNames(g);
        }
        public VizTypeLong GetPathNodeList(IEnumerable<int> path)
        {
            VizTypeGroup g = GetPathGroup(path);
            return GetPathNodeList(g);
        }

        public VizTypeLong GetPathNodeNumList(VizTypeNode contextData, IEnumerable<int> path)
        {
            VizTypeGroup g = GetPathGroup(path);
            if (g != null)
            {
                string nodeNumsId = PathNumsListName;
                VizTypeLong nodeNums = g.GetVizTypeByPathname(nodeNumsId) as VizTypeLong;
                if (nodeNums == null)
                {
                    nodeNums = (new VizTypeLong() { ID = nodeNumsId });
                    g.AddNode(nodeNums);
                }

                bool isEntryExit = IsEntryExitValue(contextData);

                var lValue = new List<int>();

                // The numbering is 1-based by position and ignores the actual node numbers. Path
                // {7, 3, 9} gives [1, 2, 3], or [1, 1, 2, 2, 3, 3] for entry/exit data, which
                // matches the two values per node that GetNodeValues returns.
                int num = 1;
                foreach (int el in path)
                {
                    lValue.Add(num);
                    if (isEntryExit)
                    {
                        lValue.Add(num);
                    }
                    ++num;
                }

                // The series is overwritten on every call, so it always reflects the latest
                // context.
                nodeNums.SetSeries(lValue.ToArray());
                return nodeNums;
            }
            return null;
        }

        private VizTypeLong GetPathNodeList(VizTypeGroup pathGroup)
        {
            return pathGroup.GetVizTypeByPathname(PathListName) as VizTypeLong;
        }

        private VizTypeSingle GetPathValues(VizTypeGroup pathGroup, VizTypeNode contextData, int iteration)
        {
            if (pathGroup != null)
            {
                // Each context and iteration gets its own series inside the path group, so values
                // for different quantities do not overwrite each other.
                string nodeValueId = GetPathValueId(contextData, iteration);
                VizTypeFloat nodeValues = pathGroup.GetVizTypeByPathname(nodeValueId) as VizTypeFloat;
                if (nodeValues == null)
                {
                    nodeValues = (new VizTypeFloat() { ID = nodeValueId });
                    pathGroup.AddNode(nodeValues);
                }

                var nodeList = pathGroup.GetVizTypeByPathname(PathListName) as VizTypeLong;
                var lValue = new List<float>();

                foreach (int node in nodeList.OrigValue)
                {
                    // Null lookups are filtered out, so a node with no value shortens the series
                    // instead of leaving a gap. The unit and unit category end up taken from the
                    // last value found.
                    foreach (VizTypeSingle nodeValue in GetNodeValues(contextData, node).Where(nd => nd != null))
                    {
                        nodeValues.OrigUnit = nodeValue.OrigUnit;
                        nodeValues.UnitCategory = nodeValue.UnitCategory;
                        float dV = Convert.ToSingle(nodeValue.OrigValue[iteration]);
                        lValue.Add(dV);
                    }
                }

                // If no value was found, the series keeps whatever it held from an earlier call.
                if(lValue.Count > 0)
                {
                    nodeValues.SetSeries(lValue.ToArray());
                }

                return nodeValues;
            }
            return null;
        }
        
        private IEnumerable<VizTypeSingle> GetNodeValues(VizTypeNode contextData, int node)
        {
            string nodeName = GetNodeName(node);
            List<VizTypeSingle> result = new List<VizTypeSingle>();
            // For entry/exit data, the entry value is added before the exit value. Either one can
            // be null when the counterpart is missing; the caller filters those out.
            if (IsEntryExitValue(contextData))
            {
                VizTypeNode EntryCContextData = GetContextDataEntryCounterpartFor(contextData);
                result.Add(EntryCContextData?.GetVizTypeByPathname(nodeName) as VizTypeSingle);
                VizTypeNode ExitContextData = GetContextDataExitCounterpartFor(contextData);
                result.Add(ExitContextData?.GetVizTypeByPathname(nodeName) as VizTypeSingle);
            }
            else
            {
                result.Add(contextData.GetVizTypeByPathname(nodeName) as VizTypeSingle);
            }
            return result;
        }

        private VizTypeNode GetContextDataExitCounterpartFor(VizTypeNode contextData)
        {
            // This maps an entry ID to its exit sibling in the same parent. For any ID that is not
            // part of a pair, it returns null.
            switch (contextData.ID)
            {
                case EntryPressureName:         
                    return contextData.Parent.GetVizTypeByPathname(ExitPressureName) as VizTypeNode;
                case EntryTemperatureName:
                    return contextData.Parent.GetVizTypeByPathname(ExitTemperatureName) as VizTypeNode;
                case EntryDensityName:          
                    return contextData.Parent.GetVizTypeByPathname(ExitDensityName) as VizTypeNode;
                case EntryRelHumidityName:      
                    return contextData.Parent.GetVizTypeByPathname(ExitRelHumidityName) as VizTypeNode;

                case ExitPressureName:
                case ExitTemperatureName:
                case ExitDensityName:
                case ExitRelHumidityName:
                    // Es ist bereits das passende ContextData, also dieses zurückgeben.
                    return contextData;
                default:
                    return null;
            }
        }

        private VizTypeNode GetContextDataEntryCounterpartFor(VizTypeNode contextData)
        {
            switch (contextData.ID)
            {
                case ExitPressureName:
                    return contextData.Parent.GetVizTypeByPathname(EntryPressureName) as VizTypeNode;
                case ExitTemperatureName:
                    return contextData.Parent.GetVizTypeByPathname(EntryTemperatureName) as VizTypeNode;
                case ExitDensityName:
                    return contextData.Parent.GetVizTypeByPathname(EntryDensityName) as VizTypeNode;
                case ExitRelHumidityName:
                    return contextData.Parent.GetVizTypeByPathname(EntryRelHumidityName) as VizTypeNode;

                case EntryPressureName:
                case EntryTemperatureName:
                case EntryDensityName:
                case EntryRelHumidityName:
                    // Es ist bereits das passende ContextData, also dieses zurückgeben.
                    return contextData;
                default:
                    return null;
            }
        }

        private static readonly string[] EntryExitVariables = new string[]
            {
                    EntryPressureName,
                    ExitPressureName,
                    EntryTemperatureName,
                    ExitTemperatureName,
                    EntryDensityName,
                    ExitDensityName,
                    EntryRelHumidityName,
                    ExitRelHumidityName
            };

        public static bool IsEntryExitValue(VizTypeBase vT)
        {
            // This is a substring match, so an ID that merely contains one of these names also
            // counts as entry/exit data.
            return EntryExitVariables.Any(el => vT.ID.Contains(el));
        }

        private static string GetNodeName(int node)
        {
            // Node 5, for example, becomes "[5]".
            return "[" + node.ToString() + "]";
        }

        private VizTypeString GetPathNodeNames(VizTypeGroup pathGroup)
        {
            if (pathGroup != null)
            {
                string pathNodeId = PathComponentsNodeId;
                VizTypeString pathNodes = pathGroup.GetVizTypeByPathname(pathNodeId) as VizTypeString;
                if (pathNodes == null)
                {
                    pathNodes = new VizTypeString();
                    pathGroup.AddNode(pathNodeId, pathNodes);
                }
                // Path numbers are 1-based and GetComponent is 0-based, hence t - 1. Numbers out
                // of range give null and are dropped, so the names list can be shorter than the
                // path.
                var l = ((pathGroup.GetVizTypeByPathname(PathListName) as VizTypeLong).OrigValue.Select(t => GetComponent(t - 1)).Where(it => it != null).Select(it => it.OrigValue[0])).ToList();

                if(l.Count > 0)
                {
                    pathNodes.SetSeries(l.ToArray());
                }
                return pathNodes;
            }
            return null;
        }

        private static string GetPathValueId(VizTypeBase contextData, int iteration)
        {
            // The series id is the context ID plus the reference value at this iteration, or else
            // plus the 1-based iteration. With no reference, "PressEntryOuter" at iteration 0
            // becomes "PressEntryOuter1".
            if (contextData.DefaultReference != null && contextData.DefaultReference.OrigValue != null && contextData.DefaultReference.OrigValue.Count > iteration)
            {
                return contextData.ID + contextData.DefaultReference.OrigValue[iteration];
            }
            return contextData.ID + (iteration+1);
        }

        private static string PathComponentsNodeId
        {
            get
            {
                // Yields "Component" without the leading backslash that ComponentName carries for
                // path concatenation.
                return ComponentName.Replace("\\", string.Empty);
            }
        }

        private VizTypeGroup GetPathGroup(IEnumerable<int> path)
        {
            string pathName = GetPathGroupName(path);
            VizTypeGroup Pathes = GetPathesGroup();

            VizTypeGroup pathGroup = Pathes.GetVizTypeByPathname(pathName) as VizTypeGroup;

            // The node list is stored only when the group is created, so later calls with the same
            // path reuse that group and its list unchanged.
            if (pathGroup == null)
            {
                // path does not yet exist, create it.

                pathGroup = new VizTypeGroup(pathName);
                Pathes.AddNode(pathGroup);

                var vtPath = new VizTypeLong();

                var lValue = new List<int>();
                foreach (int node in path)
                {
                    lValue.Add(node);
                }

                vtPath.SetSeries(lValue.ToArray());

                pathGroup.AddNode(PathListName, vtPath);
            }
            return pathGroup;
        }


        private string GetPathGroupName(IEnumerable<int> path)
        {
            string name = "";
            foreach (int node in path)
            {
                if (!string.IsNullOrEmpty(name))
                {
                    name += ", ";
                }
                name += node;
            }
            // Path 7, 3, 9 is named "{7, 3, 9}", and an empty path is named "{}".
            return "{" + name + "}";
        }

        public override int IterationsCount
        {
            get
            {
                var node = GetVizTypeByPathname(DataNodeLongName) as VizTypeNode;
                if (node != null && node.DefaultReference != null)
                {
                    // This is the number of reference values on the data node; it is 0 when the
                    // node or its reference is absent.
                    return node.DefaultReference.OrigValue.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        public List<double> Iterations
        {
            get
            {
                // A new list is built on every read, with each reference value converted to
                // double.
                var lValue = new List<double>();

                var node = GetVizTypeByPathname(DataNodeLongName) as VizTypeNode;

                if (node != null && node.DefaultReference != null)
                {
                    foreach (var val in node.DefaultReference.OrigValue)
                    {
                        lValue.Add(Convert.ToDouble(val));
                    }
                }
                return lValue;
            }
        }

        private VizTypeString GetComponent(int node)
        {
            var componentsNode = GetComponentsNode();
            
            // The index is 0-based; an index past the end, or an entry that is not a
            // VizTypeString, yields null.
            if(componentsNode.Nodes.Values.Count > node)
            {
                return componentsNode.Nodes.Values.ElementAt(node) as VizTypeString;
            }

            return null;
        }

        public void CreateData(VizTypeNode contextData, IEnumerable<int> path, int iteration)
        {
            // This call comes first and creates the path group if it is new. It also returns
            // without creating anything when the path is empty; the next two calls then still
            // create the "{}" group.
            GetPathValues(contextData, path, iteration);
            GetPathNodeNames(path);
            GetPathNodeList(path);
        }

        public override void SetComponentTags()
        {
            var node = GetVizTypeByPathname(DataNodeLongName) as VizTypeNode;
            if (node != null)
            {
                //Set DisplayAsVauleTag to all data.
                foreach (VizTypeBase vt in node.Nodes.Values)
                {
                    // Every child of the data node is tagged as displayable before the base class
                    // tags the parts node.
                    vt.RegisterTag(DisplayAsValueTag);
                }
            }
            base.SetComponentTags();
        }
    }
}
