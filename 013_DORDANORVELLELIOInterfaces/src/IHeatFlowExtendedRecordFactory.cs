/*
 * Declares a factory that builds an IHeatFlowExtendedRecord from each side's mass flow, entry and
 * exit states, and the exchanged heat power.
 */
using Dordanor.Net.Physics.Units;
using DORDANOR.VELLELIO.Interfaces.DataTypes;

namespace DORDANOR.VELLELIO.Interfaces
{
    public interface IHeatFlowExtendedRecordFactory
    {
        IHeatFlowExtendedRecord Create(MassFlow innerMassFlow, MediumState innerEntryConditions, MediumState innerExitConditions,
            MassFlow outerMassFlow, MediumState outerEntryConditions, MediumState outerExitConditions, Power exchangedHeat);
    }
}
