/*
 * Folds values one at a time with a binary function. The first Add stores its operand as Result,
 * and each later Add sets Result to combine(Result, operand). Before any Add, Result is
 * default(T).
 */
using System;

namespace Dordanor.Net.Utilities
{
    public class Combinator<T>
    {
        private readonly Func<T, T, T> _combine;
        private bool _added;

        public Combinator(Func<T, T, T> combine)
        {
            _combine = combine;
            Result = default(T);
        }

        public void Add(T operand)
        {
            if (!_added)
            {
                _added = true;
                Result = operand;
            }
            else
            {
                Result = _combine(Result, operand);
            }
        }

        public T Result { get; private set; }
    }
}
