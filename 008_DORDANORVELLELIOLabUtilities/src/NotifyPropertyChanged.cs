/*
 * Base class that raises PropertyChanged for a property name, which the compiler fills in with the
 * calling member when it is omitted.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        /// <summary>
        /// This event will be fired upon property changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected internal virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The local copy keeps a handler removed between the null check and the call from
            // turning the call into a null dereference.
            var ev = PropertyChanged;
            if (ev != null)
            {
                ev(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
