using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	/// <summary>
	/// Enumerable description of AirNet
	/// </summary>
	public class AirNetEnumerable : IEnumerable<AirNetEnumerableItem>
	{
		private const string KeywordElement  = "Element";
		private const string KeywordComponent= "Component";
		private const string KeywordPrevNode = "PrevNode";
		private const string KeywordNextNode = "NextNode";

		public readonly List<string> Components = new List<string>();
		public readonly List<int> PrevNodes = new List<int>();
		public readonly List<int> NextNodes = new List<int>();

		/// <summary>
		/// Creates an AirNetEnumerable from its three important data sets
		/// </summary>
		/// <param name="components">Components that are in the airnet</param>
		/// <param name="prevNodes">Their previous nodes</param>
		/// <param name="nextNodes">Their next nodes</param>
		public AirNetEnumerable(IList<string> components, IList<int> prevNodes, IList<int> nextNodes)
		{
			// The three lists are parallel, one index per air net element, so their lengths must
			// match for enumeration and GetConfig.
			Components.AddRange(components);
			PrevNodes.AddRange(prevNodes);
			NextNodes.AddRange(nextNodes);
		}

		public IEnumerator<AirNetEnumerableItem> GetEnumerator()
		{
			return new AirNetEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new AirNetEnumerator(this);
		}

		/// <summary>
		/// Allow equality checks
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			// Exact type match, so a derived instance never equals a base one.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			var iObj = obj as AirNetEnumerable;

			return PrevNodes.SequenceEqual(iObj.PrevNodes) &&
				   NextNodes.SequenceEqual(iObj.NextNodes) &&
				   Components.SequenceEqual(iObj.Components);
		}

		public override int GetHashCode()
		{
			// Stays reference-based, so equal instances can hash differently. This is unsuitable
			// as a key in hashed collections.
			return base.GetHashCode();
		}

		/// <summary>
		/// Adds the XML configuration of the enumerable instance to the given element
		/// </summary>
		/// <param name="airNetConfig">XML element that receives the air net configuration</param>
		public void GetConfig(XElement airNetConfig)
		{
			// Writes one Element per index with Component, PrevNode and NextNode attributes. This
			// is the layout the XML constructor reads back.
			for (var i = 0; i < Components.Count; i++)
			{
				var xElem = new XElement(KeywordElement);
				xElem.Add(new XAttribute(KeywordComponent, Components[i]));
				xElem.Add(new XAttribute(KeywordPrevNode, PrevNodes[i]));
				xElem.Add(new XAttribute(KeywordNextNode, NextNodes[i]));
				airNetConfig.Add(xElem);
			}
		}
				

		/// <summary>
		/// Creates an AirNetEnumerable from its XML configuration
		/// </summary>
		/// <param name="airNetConfig">XML element with air net configuration</param>
		public AirNetEnumerable(XElement airNetConfig)
		{
			// A missing attribute is skipped rather than defaulted, so the parallel lists can
			// drift out of step. A non-integer node attribute throws FormatException.
			foreach (XElement xmlElem in airNetConfig.XPathSelectElements(KeywordElement))
			{
				XAttribute compVal = xmlElem.Attribute(KeywordComponent);
				if (compVal != null) Components.Add(compVal.Value);
				XAttribute prevNodeVal = xmlElem.Attribute(KeywordPrevNode);
				if (prevNodeVal != null) PrevNodes.Add(int.Parse(prevNodeVal.Value));
				XAttribute nextNodeVal = xmlElem.Attribute(KeywordNextNode);
				if (nextNodeVal != null) NextNodes.Add(int.Parse(nextNodeVal.Value));
			}
		}
	}

	/// <summary>
	/// An item returned by an air net enumerator
	/// </summary>
	public class AirNetEnumerableItem
	{
		public readonly string Component;
		public readonly int PrevNode;
		public readonly int NextNode;

		public const string CpTypeName = "CP";

		public AirNetEnumerableItem(string component, int prevNode, int nextNode)
		{
			Component = component;
			PrevNode = prevNode;
			NextNode = nextNode;
		}
	}
}
