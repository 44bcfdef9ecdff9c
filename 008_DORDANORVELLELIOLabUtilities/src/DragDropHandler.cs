/*
 * Declares the drag callback carrying a VizTypeSelection, the mouse-button choices, and an
 * interface exposing that callback as OnDrag.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public delegate void DragDropHandler(DORDANOR.VELLELIO.Lab.DataTypes.VizTypeSelection values);
    
    public enum DragMouseButton
    {
        Left = 0, 
        Right = 1, 
        Middle = 2
    }

    public interface IDataDrag
    {
        event DragDropHandler OnDrag;
    }
}
