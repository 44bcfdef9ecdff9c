/*
 * Contract for processing a single WPF key and returning a boolean result.
 */
using System.Windows.Input;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IKeyboardInputProcessor
    {
        bool ProcessKeyInput(Key key);
    }
}
