/*
 * Solves a vector equation by simple iteration; maxIterations defaults to Int32.MaxValue, so by
 * default there is no practical limit.
 */
using System;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IVectorEquationSolver
    {
        Tuple<double[], double[]> SolveBySimpleIterations(Func<double[], double[]> function,
            double[] initialApproach, double[] epsilon, int maxIterations = Int32.MaxValue);
    }
}
