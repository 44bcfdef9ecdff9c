/*
 * Extracts a component's comment text from the string nodes under its "Static node" subtree,
 * choosing the node name by the component's TypeID. Two components are treated as matching when
 * these comment texts are equal.
 */
using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
	public static class VizTypeComponentCommentParser
	{
		const string ParameterCommentNodeName = "CommentPar";
		const string ParameterCommentNodeNameOfGenericComp = "CommentParameter";
		const string ComponentNameNodeName = "Identifier";

		const string VellelioTypeIdCom = "COM";
		const string VellelioTypeIdSrcv = "SRCV";

		const string VellelioTypeIdStp = "STP";
		const string VellelioTypeIdCcfc = "CCFC";

		public static string GetCommentOfComponent(VizTypeComponent component)
		{
			var n = component.GetVizTypeByPathname("Static node\\");

			if (null != n)
			{
				VizTypeString cp;
				// For COM and SRCV components, the Identifier node is used and returned directly.
				if (component.TypeID == VellelioTypeIdCom || component.TypeID == VellelioTypeIdSrcv)
				{
					var cpN = n.GetVizTypeByPathname(ComponentNameNodeName) as VizTypeString;
					if (null != cpN && cpN.OrigValue.Count > 0)
						return cpN.OrigValue[0].TrimStart();
					else
						return null;
				}

				else if (component.TypeID == VellelioTypeIdStp || component.TypeID == VellelioTypeIdCcfc)
				{
					// STP and CCFC components use the CommentParameter node; every other type uses
					// CommentPar.
					cp = n.GetVizTypeByPathname(ParameterCommentNodeNameOfGenericComp) as VizTypeString;
				}
				else
					cp = n.GetVizTypeByPathname(ParameterCommentNodeName) as VizTypeString;

				// Returns the first value with its leading whitespace trimmed, or null if the node
				// is missing, is not a VizTypeString, or holds no values.
				if (null != cp && cp.OrigValue.Count > 0)
					return cp.OrigValue[0].TrimStart();
				else
					return null;
			}
			else
				return null;
		}

		/// <summary>
		/// Two components match if the comment fields of both components are equal.
		///</summary>
		public static bool MatchComponentComments(VizTypeComponent target, VizTypeComponent source)
		{
			var targetc = GetCommentOfComponent(target);
			var sourcec = GetCommentOfComponent(source);

			// String equality compares contents, and two nulls are equal, so two components that
			// both lack a comment also match.
			if (targetc == sourcec)
				return true;
			else
				return false;
		}
	}
}
