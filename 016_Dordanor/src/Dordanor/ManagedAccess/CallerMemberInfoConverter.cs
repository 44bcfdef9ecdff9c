/*
 * Declares an empty class that has only a parameterless constructor and holds no state.
 */
namespace Dordanor.ManagedAccess
{
	public class CallerMemberInfoConverter
	{
		public CallerMemberInfoConverter()
		{
		}
	}
}
