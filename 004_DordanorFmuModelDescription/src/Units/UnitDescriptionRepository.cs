/*
 * Holds unit descriptions in a list and finds them by exact, case-sensitive name. When several
 * entries share a name, the first one is returned. When no entry matches, the result is null.
 * Unity uses the path constructor, which loads a JSON array. The parameterless constructor starts
 * with an empty list that is filled through AddUnitDescription.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Unity;

namespace Dordanor.Fmu.ModelDescription.Units
{
    public class UnitDescriptionRepository : IUnitDescriptionRepository
    {
        private readonly List<UnitDescription> _unitDescriptions;

        public UnitDescriptionRepository()
        {
            _unitDescriptions = new List<UnitDescription>();
        }

        [InjectionConstructor]
        public UnitDescriptionRepository(string importFilePath)
        {
            // Opened read-only. The using declaration closes the stream when the constructor ends.
            using var stream = new FileStream(path: importFilePath, mode: FileMode.Open, access: FileAccess.Read);
            var serializer =
                new DataContractJsonSerializer(type: typeof(List<UnitDescription>));
            _unitDescriptions = (List<UnitDescription>) serializer.ReadObject(stream: stream);
        }

        internal void AddUnitDescription(UnitDescription unitDescription)
            => _unitDescriptions.Add(item: unitDescription);

        public UnitDescription GetUnitDescription(string unitName)
            => _unitDescriptions
                .FirstOrDefault(predicate: el => el.Name == unitName);
    }
}
