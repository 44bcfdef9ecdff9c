/*
 * Adds the (Reynolds, zeta) supporting-point pairs behind the model.
 */
using System;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IPressureDifferenceModelSupportingPoints : IPressureDifferenceModel
    {
        Tuple<Double, Double>[] ReynoldsZeta { get; }
    }
}
