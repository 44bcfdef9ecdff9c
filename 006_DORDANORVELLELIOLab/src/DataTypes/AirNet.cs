/*
 * Stores an air net as node number → AirNetNode, creating nodes on demand as component links are
 * added and following a component from a node to its successor. A separate pair of maps, replaced
 * as a whole, translates paths between component ids and node numbers in both directions.
 */
using System.Collections.Generic;
using System.Linq;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	public class AirNet : VizObservableDictionary<int, AirNetNode>
	{
		public AirNetNode GetNextNode(AirNetNode node, string componentId)
		{
			var idx = node.NextComponents.IndexOf(componentId);
			// IndexOf pairs NextComponents with NextNodes by position; an unknown component or a
			// successor missing from the net yields null.
			if (idx >= 0 && ContainsKey(node.NextNodes[idx])) return this[node.NextNodes[idx]];

			return null;
		}

		internal void AddAirNetNode(int prevNodeNum, string componentId, int nextNodeNum)
		{
			if (!ContainsKey(prevNodeNum)) Add(prevNodeNum, new AirNetNode(prevNodeNum));

			this[prevNodeNum].AddComponent(componentId, nextNodeNum);
		}

		internal void AddComponentMapping(IList<int> nodeNums, IList<string> componentIds)
		{
			// Both maps are cleared first, so each call replaces the whole mapping; duplicate keys
			// keep the last pair.
			_nodeNumIdMap.Clear();
			_nodeIdNumMap.Clear();

			for (var i = 0; i < nodeNums.Count; i++)
			{
				_nodeNumIdMap[componentIds[i]] = nodeNums[i];
				_nodeIdNumMap[nodeNums[i]] = componentIds[i];
			}
		}

		public ICollection<int> GetMappedNodeNums(ICollection<string> path)
		{
			var nodeNums = new List<int>();
			// With no mapping set, the result is empty; once a mapping is set, an unmapped entry
			// throws KeyNotFoundException.
			if (_nodeNumIdMap.Count > 0)
				foreach (var nodeId in path)
					nodeNums.Add(_nodeNumIdMap[nodeId]);
			return nodeNums;
		}

		public ICollection<string> GetMappedNodeIds(ICollection<int> path)
		{
			var nodeIds = new List<string>();
			if (_nodeIdNumMap.Count > 0)
				foreach (var nodeNum in path)
					nodeIds.Add(_nodeIdNumMap[nodeNum]);
			return nodeIds;
		}

		internal bool IsJointNode(int nodeNum)
		{
			// True when two or more nodes list nodeNum as a successor; one node listing it twice
			// counts once.
			return Values.Count(node => node.NextNodes.Contains(nodeNum)) > 1;
		}

		private Dictionary<string, int> _nodeNumIdMap = new Dictionary<string, int>();
		private Dictionary<int, string> _nodeIdNumMap = new Dictionary<int, string>();
	}
}
