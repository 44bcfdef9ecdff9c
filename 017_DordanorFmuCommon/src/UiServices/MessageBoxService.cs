/*
 * Forwards each IMessageBoxService overload to the matching System.Windows.MessageBox.Show
 * overload with no extra logic, so callers receive exactly the result the user chose. The
 * overloads taking a Window make that window the owner of the box.
 */
using System.Windows;

namespace Dordanor.Fmu.Common.UiServices
{
   public class MessageBoxService : IMessageBoxService
   {
      public MessageBoxResult Show(string text)
      {
         return MessageBox.Show(text);
      }

      public MessageBoxResult Show(string text, string caption)
      {
         return MessageBox.Show(text, caption);
      }

      public MessageBoxResult Show(string text, string caption, MessageBoxButton button)
      {
         return MessageBox.Show(text, caption, button);
      }

      /// <summary>
      /// The last parameter is named icon here but image in the interface, so callers using named
      /// arguments must use the name of the type they call through.
      /// </summary>
      public MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
      {
         return MessageBox.Show(text, caption, button, icon);
      }

      public MessageBoxResult Show(Window owner, string text)
      {
         return MessageBox.Show(owner, text);
      }

      public MessageBoxResult Show(Window owner, string text, string caption)
      {
         return MessageBox.Show(owner, text, caption);
      }

      public MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
      {
         return MessageBox.Show(owner, text, caption, button);
      }

      public MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image)
      {
         return MessageBox.Show(owner, text, caption, button, image);
      }
   }
}
