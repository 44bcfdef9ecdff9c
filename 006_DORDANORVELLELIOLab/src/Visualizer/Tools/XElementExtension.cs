using System;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Visualizer.Tools
{
	/// <summary>
	/// A class with methods that modify the behavior of <see cref="XElement"/> class.
	/// </summary>
	public static class XElementExtension
	{
		/// <summary>
		/// Recursively invokes the <paramref name="action"/> delegate on the given
		/// <paramref name="element"/> and all of its descendants.
		/// </summary>
		public static void RecursivelyProcess(this XElement element, Action<XElement> action)
		{
			if (element == null)
			{
				throw new ArgumentNullException("element");
			}

			// Pre-order traversal: an element is processed before its children. Elements() is read
			// only after the action runs, so children the action adds are visited too. Each
			// nesting level costs one recursive call.
			action(element);

			foreach (var child in element.Elements())
			{
				RecursivelyProcess(child, action);
			}
		}

		/// <summary>
		/// Replaces on the attributes of this <see cref="XElement"/> instance and all its
		/// descendants.
		/// <para>If there is no occurrences of <paramref name="oldString"/>, returns a deep clone.</para>
		/// </summary>
		/// <param name="src">This instance.</param>
		/// <param name="oldString">The string to be replaced.</param>
		/// <param name="newString">The string to replace.</param>
		/// <returns>A copy of <paramref name="src"/> with its attributes modified.</returns>
		public static XElement ReplaceInAttributes(this XElement src, string oldString, string newString)
		{
			// Getting a copy of the element to work on it.
			var toReturn = new XElement(src);
			// Only the copy is modified, and src itself is never changed. String.Replace is
			// ordinal and replaces every occurrence. It throws for a null or empty oldString.
			// Element names and text content are untouched.
			toReturn.RecursivelyProcess(delegate (XElement xElement)
			{
				foreach (var att in xElement.Attributes())
				{
					if (att.Value != null)
						att.Value = att.Value.Replace(oldString, newString);
				}
			});

			return toReturn;
		}

		/// <summary>
		/// Replaces on the attributes of this <see cref="XElement"/> instance and all
		/// its descendants.
		/// <para>If there is no occurrences of <paramref name="expression"/>, returns a deep clone.</para>
		/// </summary>
		/// <param name="src">This instance.</param>
		/// <param name="expression">The expression to be replaced.</param>
		/// <param name="newString">The string to replace.</param>
		/// <returns>A copy of <paramref name="src"/> with its attributes modified.</returns>
		public static XElement ReplaceInAttributes(this XElement src, Regex expression, string newString)
		{
			// Getting a copy of the element to work on it.
			var toReturn = new XElement(src);
			// The whole regex pass runs on every attribute value, so newString may use
			// substitutions such as $1.
			toReturn.RecursivelyProcess(delegate (XElement xElement)
			{
				foreach (var att in xElement.Attributes())
				{
					if (att.Value != null)
						att.Value = expression.Replace(att.Value, newString);
				}
			});

			return toReturn;
		}
	}
}
