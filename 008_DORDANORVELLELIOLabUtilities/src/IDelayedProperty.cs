/*
 * Contract for pending values that are committed or rolled back, with a validity check.
 */
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public interface IDelayedProperty
    {
        void Commit();
        void Rollback();
        bool IsValid { get; }
    }
}
