/*
 * Holder of public, mutable result fields: a directed QuikGraph adjacency graph with string
 * vertices and string-tagged edges, sets of string ids, a set of group indices and a map from
 * vertex to group index. Disposal does nothing in this class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using QuikGraph;

public class MA_Ref_HcNetworkAnalyzerResult : IDisposable
{
	public AdjacencyGraph<string, TaggedEdge<string, string>> graph_;

	public HashSet<string> idsOfPmInDsCircuits_;

	public HashSet<string> processedHccIds_;

	public HashSet<int> indicesOfGroupsContainingDsPointmasses_;

	public IDictionary<string, int> groupIndexPerVertex_;

	public MA_Ref_HcNetworkAnalyzerResult()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
