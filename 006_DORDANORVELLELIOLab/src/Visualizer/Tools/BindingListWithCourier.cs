/*
 * A VizBindingList that relays each of its ListChanged events through its own EventCourier, so
 * subscribers register with the courier instead of with the list.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using System.ComponentModel;
using System.Linq;

namespace Visualizer.Tools
{
    public class BindingListWithCourier<T> : VizBindingList<T>, IBindingListWithCourier
    {
        public EventCourier<System.ComponentModel.ListChangedEventHandler, ListChangedEventArgs> Courier
        {
            get { return _Courier; }
        }

        private EventCourier<System.ComponentModel.ListChangedEventHandler, ListChangedEventArgs> _Courier = new EventCourier<System.ComponentModel.ListChangedEventHandler, ListChangedEventArgs>();

        public BindingListWithCourier() { ListChanged += Courier.SourceEventHandler; }
        public BindingListWithCourier(T[] t) : base(t) { ListChanged += Courier.SourceEventHandler; }

        /// <summary>
        /// The copy is built from an array snapshot of the items and gets a fresh courier of its
        /// own, so subscribers of this list are not carried over.
        /// </summary>
        public IBindingListWithCourier Copy() { return new BindingListWithCourier<T>(this.ToArray()); }

        public void Dispose()
        {
            this.ListChanged -= Courier.SourceEventHandler;
            _Courier.Dispose();
        }//end dispose.
    }//end class.
}//end NS.
