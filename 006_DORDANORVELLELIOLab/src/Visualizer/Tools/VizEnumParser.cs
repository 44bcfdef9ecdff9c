using System;

namespace Visualizer.Tools
{
	/// <summary>
	/// An specialization of the <see cref="Enum.Parse"/> to avoid
	/// <see cref="ArgumentException"/> and provide a informative exception message.
	/// </summary>
	public class VizEnumParser
	{
		/// <summary>
		/// Provide the same functionality of the <see cref="Enum.Parse"/> method
		/// on case of success, otherwise, it throws a new exception with a
		/// more informative message.
		/// </summary>
		/// <typeparam name="T">The enum type.</typeparam>
		/// <param name="input">The sting to be parsed.</param>
		/// <returns>The corresponding enum element.</returns>
		/// <exception cref="ArgumentException">If the input is invalid, i.e. not belongs the given enum type.</exception>
		public static T Parse<T>(string input)
		{
			try
			{
				// Matching ignores case. Numeric strings also parse, including values that have no
				// named member.
				return (T)Enum.Parse(typeof(T), input, ignoreCase: true);	
			}
			catch (ArgumentException)
			{
				// ArgumentNullException derives from ArgumentException, so null input also ends
				// here. The original exception is not attached.
				throw new ArgumentException("Visualizer-Tools: Tried to Parse '" + input + "' from enum '" + typeof(T).FullName + "'");
			}
		}
	}
}
