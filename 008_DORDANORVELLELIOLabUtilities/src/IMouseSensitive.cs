/*
 * Contract for receiving mouse move, press, release, enter and leave notifications and exposing an
 * IsMouseDown state.
 */
using System.Windows.Input;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IMouseSensitive
    {
        void OnMouseMove(MouseButtonState mouseButtonState);
        void OnMouseDown();
        void OnMouseUp();
        void OnMouseLeave();
        void OnMouseEnter();
        bool IsMouseDown { get; }
    }
}
