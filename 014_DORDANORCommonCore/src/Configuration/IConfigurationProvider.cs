/*
 * Exposes the project configuration object to consumers needing its settings.
 */
namespace DORDANOR.Common.Core.Configuration
{
    public interface IConfigurationProvider
    {
        SimulationProjectConfiguration Configuration { get; }
    }
}
