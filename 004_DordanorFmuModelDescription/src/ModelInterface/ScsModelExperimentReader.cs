/*
 * Reads the default experiment from an SCS file's simulation parameters. A model is rejected
 * unless its "Stationaer" value is present and not positive. After that, the start, end and step
 * values must all be present, and they are returned unchanged in a ModelExperiment.
 */
using System;
using Dordanor.Diagnostics;
using Dordanor.Fmu.Common;
using Dordanor.Fmu.Common.Exceptions;
using Dordanor.Fmu.ModelDescription.ModelDefinition;
using Dordanor.Vellelio.Io.ScsFileAccess;
using Unity;

namespace Dordanor.Fmu.ModelDescription.ModelInterface
{
    public class ScsModelExperimentReader : IModelExperimentReader
    {
        [Dependency]
        public ILogger Logger { get; set; }

        public ModelExperiment Read(IDataSource dataSource)
        {
            Logger?.Info(CallerMemberInfo.Create(),
                $"Try to read the model experiment from data source {dataSource.FileName}.");
            // Each call builds its own analyzer, so the file is parsed again, separately from the
            // interface reader.
            var reader = new ScsFileAnalyzer(scsFile: new ScsFile(fileName: dataSource.FileName));
            var stationaer = reader.SimulationParameters.GetFirstNumericValue(designator: "Stationaer").Value;
            // A value of 0 passes. A value of 1 or a missing value throws
            // FmuInvalidSimulationModelException before any time value is read.
            if(!stationaer.HasValue || stationaer.Value > 0d)
                throw new FmuInvalidSimulationModelException();
            var startTime = reader.SimulationParameters.GetFirstNumericValue(designator: "STARTZEIT").Value;
            var endTime = reader.SimulationParameters.GetFirstNumericValue(designator: "ENDZEIT").Value;
            var stepSize = reader.SimulationParameters.GetFirstNumericValue(designator: "ZEITSCHRITT").Value;
            // If any one of the three is missing, the whole read fails. No partial experiment is
            // returned.
            if(!(startTime.HasValue && endTime.HasValue && stepSize.HasValue))
                throw new InvalidOperationException(
                    message: $"Read the model experiment from the data source {dataSource.FileName} failed.");
            Logger?.Info(CallerMemberInfo.Create(),
                $"Successfully read the model experiment from data source {dataSource.FileName}.");
            return new ModelExperiment
                {
                    StartTime = startTime.Value,
                    StopTime = endTime.Value,
                    StepSize = stepSize.Value,
                };
        }
    }
}
