/*
 * Contract for views exposing their hosted WPF element as NestedControl.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
	using System.Windows;


	public interface IDataViewContainer
	{
		FrameworkElement NestedControl { get; }
	}

}
