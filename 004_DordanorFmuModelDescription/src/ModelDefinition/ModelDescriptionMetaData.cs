/*
 * Identity data supplied by the caller. The factory copies FmuName into ModelName and
 * ModelIdentifier into CoSimulation, and passes Guid through unchanged as a string.
 */
using System;

namespace Dordanor.Fmu.ModelDescription.ModelDefinition
{
    public class ModelDescriptionMetaData
    {
        public string ModelIdentifier { get; set; }

        public string Guid { get; set; }

        public string FmuDescription { get; set; }

        public string Author { get; set; }

        public string Version { get; set; }

        public string FmuName { get; set; }
    }
}
