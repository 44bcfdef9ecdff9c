using System.Windows;

namespace HdmbComparer.UIServices
{
    /// <summary>
    /// Interface for the message box service.
    /// </summary>
    public interface IMessageBoxService
    {
        /// <summary>
        /// Shows a message box in an own window.
        /// </summary>
        MessageBoxResult Show(string text);

        /// <summary>
        /// Shows a message box in an own window.
        /// </summary>
        MessageBoxResult Show(string text, string caption);

        /// <summary>
        /// Shows a message box in an own window.
        /// </summary>
        MessageBoxResult Show(string text, string caption, MessageBoxButton button);

        /// <summary>
        /// Shows a message box in an own window.
        /// </summary>
        MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage image);

        /// <summary>
        /// Shows a message box with the specified owner.
        /// </summary>
        MessageBoxResult Show(Window owner, string text);

        /// <summary>
        /// Shows a message box with the specified owner and title text.
        /// </summary>
        MessageBoxResult Show(Window owner, string text, string caption);

        /// <summary>
        /// Shows a message box with the specified owner, title text and dialog buttons.
        /// </summary>
        MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button);

        /// <summary>
        /// Shows a message box with the specified owner, title text, dialog buttons and image.
        /// </summary>
        MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage image);
    }
}
