/*
 * Looks up a generated FMU's GUID by SCS version and FMI standard. The records are loaded once
 * from a JSON file when the repository is constructed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Unity;

namespace FmuGenerator.Util
{
    public class FmuGuidRepository : IFmuGuidRepository
    {
        [InjectionConstructor]
        public FmuGuidRepository(string importFilePath)
        {
            // The file is read fully in the constructor. A missing or malformed file makes
            // construction throw.
            using (FileStream fileStream = new FileStream(importFilePath, FileMode.Open, FileAccess.Read))
            {
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<FmuVersioningRecord>));
                _versioningRecords = (List<FmuVersioningRecord>)serializer.ReadObject(fileStream);
            }
        }

        public string GetGuid(string scsVersion, string fmiStandard)
        {
            // Returns the first record whose two strings match exactly, by ordinal and
            // case-sensitive comparison. It returns null when there is no match.
            return _versioningRecords.FirstOrDefault(el => el.ScsVersion == scsVersion && el.FmiStandard == fmiStandard)?.Guid;
        }

        private readonly List<FmuVersioningRecord> _versioningRecords;
    }

    /// <summary>
    /// One JSON entry. The DataMember names must match the JSON keys.
    /// </summary>
    public class FmuVersioningRecord
    {
        [DataMember(Name = "ScsVersion")]
        public string ScsVersion { get; set; }

        [DataMember(Name = "FmiStandard")]
        public string FmiStandard { get; set; }

        [DataMember(Name = "Guid")]
        public string Guid { get; set; }
    }
}
