/*
 * Wraps the static WPF MessageBox.Show overloads in an instance service, so callers can depend on
 * IMessageBoxService instead of the static class. Each method passes its arguments straight to the
 * matching overload and returns the MessageBoxResult for the button the user pressed.
 */
using System.Windows;

namespace HdmbComparer.UIServices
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

        public MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(text, caption, button, icon);
        }

        /// <summary>
        /// The overloads that take an owner window show the box for that window. The ones above
        /// leave the owner to WPF.
        /// </summary>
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

        public MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button,
            MessageBoxImage image)
        {
            return MessageBox.Show(owner, text, caption, button, image);
        }
    }
}
