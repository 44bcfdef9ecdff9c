/*
 * Prism event carrying an update-check result: installed version, latest version, availability.
 */
using Prism.Events;

namespace FmuGenerator.Events
{
    public class CheckForUpdatesCompleted : PubSubEvent<CheckForUpdatesCompletedEventArgs> { }
}
