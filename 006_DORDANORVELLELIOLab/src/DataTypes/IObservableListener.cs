namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// An interface for basic shallow notification that can be received independent of the observable type.
    /// </summary>
    public interface IObservableListener
    {
        /// <summary>
        /// Only the sender is passed, so listeners must query it for what changed.
        /// </summary>
        void ObservableChangedCallback(object sender);
    }
}
