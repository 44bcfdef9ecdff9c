/*
 * Configures the base browse command with a filter naming .scs files.
 */
namespace FmuGenerator.Commands
{
    public class BrowseSimulationModelCommand : BrowseFileCommand
    {
        public BrowseSimulationModelCommand() : base("Scs Files(*.scs;) | *.scs;", null)
        {

        }
    }
}
