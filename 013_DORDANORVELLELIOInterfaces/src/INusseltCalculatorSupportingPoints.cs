/*
 * A Nusselt calculator backed by supporting points that can return them and generate raster and
 * curve point sets from them.
 */
using System;
using System.Collections.Generic;
using Dordanor.Net.Physics.Units;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface INusseltCalculatorSupportingPoints : INusseltCalculator
    {
        /// <summary>
        /// Each tuple is read as (inner Reynolds, outer Reynolds, Nusselt), following the property
        /// name.
        /// </summary>
        Tuple<double, double, double>[] ReynoldsInnerReynoldsOuterNusselt { get; }
        List<Tuple<Dimensionless, Dimensionless, Dimensionless>> CreateRasterPoints(int discretisationParameter);

        IDictionary<string, IEnumerable<Tuple<Dimensionless, Dimensionless>>> CreateCurvePointsInner(
            int numberOfCurvePoints, int numberOfCurves);

        IDictionary<string, IEnumerable<Tuple<Dimensionless, Dimensionless>>> CreateCurvePointsOuter(
            int numberOfCurvePoints, int numberOfCurves);
    }
}
