namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// IViewTreeElement decorates objects that may appear in the view tree
    /// in some state and as hosted content in other states. 
    /// </summary>
    public interface IViewTreeElement
    {
        /// <summary>
        /// False while the object is hosted as content instead of appearing in the view tree.
        /// </summary>
        bool IsInTree { get; }
    }
}
