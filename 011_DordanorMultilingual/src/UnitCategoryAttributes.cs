using System;

namespace Dordanor.Multilingual
{
	/// <summary>An arbitrary system of attributes
	/// to permit multiple Tables of one category in one database.</summary>
	public class UnitCategoryAttributes
	{
		public readonly string Name;
		/// <summary>Pre-ToUpperInvariant()ed Name
		/// </summary>
		private readonly string _nameUpper;
		/// <summary>Pre-ToUpperInvariant()ed info1
		/// </summary>
		private readonly string _info1Upper;
		/// <summary>Pre-ToUpperInvariant()ed info2
		/// </summary>
		private readonly string _info2Upper;

		public UnitCategoryAttributes(string name, string info1 = "", string info2 = "")
		{
			Name = name;
			// Null arguments throw NullReferenceException here, so pass "" rather than null for
			// absent tags.
			_nameUpper = name.ToUpperInvariant();
			_info1Upper = info1.ToUpperInvariant();
			_info2Upper = info2.ToUpperInvariant();
		}

		/// <summary>Evaluates true if the three value attributes
		/// match this thing's value attributes.
		/// If its text is empty, ignore its corresponding vizTAttr.</summary>
		public bool Matches(UnitCategoryAttributes vizTAttr)
		{
			// Matching is one-sided: only this instance's empty info tags act as wildcards, so
			// a.Matches(b) can differ from b.Matches(a). Name is never a wildcard.
			if (_nameUpper.Equals(vizTAttr._nameUpper))
			{
				// An empty tag here matches any tag in vizTAttr.
				if (string.IsNullOrEmpty(_info1Upper) || _info1Upper.Equals(vizTAttr._info1Upper))
				{
					if (string.IsNullOrEmpty(_info2Upper) || _info2Upper.Equals(vizTAttr._info2Upper))
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
