/*
 * Wraps a Predicate<T> as an ISpecification and builds new specifications from existing ones with
 * Not, And and Or. A composed specification keeps references to its parts and evaluates them on
 * each IsSatisfiedBy call.
 */
using System;

namespace Dordanor.Net.Utilities.Specification
{
    public class Specification<T> : ISpecification<T>
    {
        private readonly Predicate<T> _isSatisfiedBy;

        public Specification(Predicate<T> isSatisfiedBy)
        {
            _isSatisfiedBy = isSatisfiedBy;
        }

        public static ISpecification<T> Not(ISpecification<T> specification)
        {
            return new Specification<T>(el => !specification.IsSatisfiedBy(el));
        }

        public static ISpecification<T> And(ISpecification<T> x, ISpecification<T> y)
        {
            return CreateCombinedSpecification(x, y, (a, b) => a && b);
        }

        public static ISpecification<T> Or(ISpecification<T> x, ISpecification<T> y)
        {
            return CreateCombinedSpecification(x, y, (a, b) => a || b);
        }

        public bool IsSatisfiedBy(T subject)
        {
            return _isSatisfiedBy(subject);
        }

        /// <summary>
        /// If one side is null, the other is returned unchanged, so And(x, null) is x itself; two
        /// nulls throw.
        /// </summary>
        private static ISpecification<T> CreateCombinedSpecification(ISpecification<T> x, ISpecification<T> y,
            Func<bool, bool, bool> combination)
        {
            if (x == null && y == null)
            {
                throw new InvalidOperationException("at least one validator must be not null");
            }

            if (x == null)
            {
                return y;
            }

            if (y == null)
            {
                return x;
            }

            // Both sides are evaluated before combination runs, so And and Or do not
            // short-circuit.
            return new Specification<T>(el => combination(x.IsSatisfiedBy(el), y.IsSatisfiedBy(el)));
        }
    }
}
