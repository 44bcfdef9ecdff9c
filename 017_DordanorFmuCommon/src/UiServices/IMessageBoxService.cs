/*
 * Abstraction over the WPF message box, with four overloads without an owner window and the same
 * four with one, each adding caption, button set and image in turn. MessageBoxService passes every
 * call straight to MessageBox.Show.
 */
using System.Windows;

namespace Dordanor.Fmu.Common.UiServices
{
   public interface IMessageBoxService
   {
      MessageBoxResult Show(string text);
      MessageBoxResult Show(string text, string caption);
      MessageBoxResult Show(string text, string caption, MessageBoxButton button);
      MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image);

      MessageBoxResult Show(Window owner, string text);
      MessageBoxResult Show(Window owner, string text, string caption);
      MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button);
      MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image);
   }
}
