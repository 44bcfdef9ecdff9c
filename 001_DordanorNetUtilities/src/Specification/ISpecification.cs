/*
 * Contract for an object that reports whether a subject satisfies a condition.
 */
namespace Dordanor.Net.Utilities.Specification
{
    public interface ISpecification<in T>
    {
        bool IsSatisfiedBy(T subject);
    }
}
