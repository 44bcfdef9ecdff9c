/*
 * Component contract built on the base type. It exposes static and dynamic value groups and lets
 * iterations be added, fetched by number or fetched as the save iteration. It reports the
 * iteration count, start and step, along with a component ID and a settable multilingual
 * dictionary.
 */
using Dordanor.Translation;

namespace Dordanor.HdmbLib.Interfaces
{
    public interface IHdmbComponent : IHdmbBaseType
    {
        IHdmbValueGroup GetStaticVal();
        IHdmbValueGroup AddIteration();
        IHdmbValueGroup GetSaveIteration();
        IHdmbValueGroup GetIteration(int interationNr);
        IHdmbValueGroup DynamicValues { get; }
        IHdmbValueGroup StaticValues { get; }
        string ComponentID { get; }
        int IterationCount { get; }
        int IterationStart { get; }
        int IterationStep { get; }
        IMultilingualDictionary MultilingualDictionary { get; set; }
        void RegisterTag(string tag);
    }
}
