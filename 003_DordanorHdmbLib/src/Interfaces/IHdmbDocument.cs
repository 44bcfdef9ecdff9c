/*
 * Document contract. A document can load a whole file or only its structure, both returning an
 * int. Components, iteration ranges, single iterations or static data are then loaded on demand.
 * Types are registered, with or without a multilingual dictionary, and components are created
 * typed or untyped. Types and components are found by id, and the document can save its structure
 * or one component's data as XML, change language and close. Progress arrives through
 * HdmbProgressInfo as a percentage and message, and HdmbState reports Ok or Corrupt.
 */
using Dordanor.HdmbLib.Types;

namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbDocument
    {
        event HdmbProgressInfoEventHandler HdmbProgressInfo;
        int Load(string fileName);
        int LoadStructure(string fileName);
        void LoadComponent(string componentID);
        void LoadCompIterationStep(string componentID, int iterationStep, int startIteration);
        IHdmbValueGroup LoadCompIteration(string componentID, long iterationNr);
        IHdmbType RegisterType(string typeId);
        IHdmbType RegisterType(string typeId, Dordanor.Translation.IMultilingualDictionary multilingualDictionary);        
        IHdmbComponent CreateComponent(string typeId, string componentId);        
        IHdmbComponent CreateUntypedComponent(string componentId);
        bool TypeExists(string id);
        bool ComponentExists(string id);
        IHdmbType GetTypeByID(string id);
        IHdmbComponent GetComponentByID(string id);
        bool SaveAsXml(string fileName);
        bool SaveDataAsXml(string fileName, string componentID);
        bool SetFileName(string fileName);
        bool Close();
        bool ChangeLanguage(string lang);
        string[] GetComponentList();
        IHdmbValueGroup LoadCompStaticData(string componentID);
        HdmbDocumentState HdmbState { get; }
    }
}
