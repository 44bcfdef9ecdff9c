/*
 * View-model base that keeps a list of delayed properties so they can all be committed or rolled
 * back together.
 */
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class VizViewModelBase : NotifyPropertyChanged
    {
        List<IDelayedProperty> _delayedProperties = new List<IDelayedProperty>();

        public void CommitAllDelayedProperties()
        {
            // Items are committed and rolled back in registration order. There is no
            // unregistering, and a property registered twice is processed twice.
            foreach (IDelayedProperty item in _delayedProperties)
            {
                item.Commit();
            }
        }

        public void RollbackAllDelayedProperties()
        {
            foreach (IDelayedProperty item in _delayedProperties)
            {
                item.Rollback();
            }
        }

        protected internal virtual void RegisterDelayedProperty(IDelayedProperty prop)
        {
            _delayedProperties.Add(prop);
        }
    }
}
