/*
 * A TabControl that takes its style from a XAML resource dictionary embedded in this assembly,
 * caches it statically, and re-raises the edit notifications that its tab items forward to it. It
 * also reports CanChangeSelection, derived from the item count, through PropertyChanged whenever
 * the items change.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Windows.Markup;
using System.Globalization;
using System.Windows.Input;
using System.ComponentModel;
namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class TabControlDc : TabControl, IEditTarget, IPrePostEditNotification, INotifyPropertyChanged
    {
        /// <summary>
        /// Static caches shared by every TabControlDc and TabItemDc. The assembly and resource set
        /// are fetched once, and only the dictionary can be reset.
        /// </summary>
        static ResourceDictionary _rDictionary;
        static Assembly _resourceAssembly;
        static ResourceSet _resourceSet;

        public ObservableCollection<VizMenuItem<ICommand>> MenuOptions { get; private set; }
        public TabControlDc()
        {
            MenuOptions = new ObservableCollection<VizMenuItem<ICommand>>();

            // Constructing the control triggers the first load of the dictionary if it is not
            // cached yet.
            Style = TabControlDc.GetResourceDictionary()["TabControlDc"] as System.Windows.Style;
        }

        /// <summary>
        /// Returns null here, and so does CloseAllTabsCommand; derived classes may override either.
        /// </summary>
        public virtual ICommand NewTabCommand
        {
            get
            {
                return null;
            }
        }
        public virtual ICommand CloseAllTabsCommand
        {
            get { return null; }
        }


        /// <summary>
        /// Needed if themes should be changed at runtime
        /// </summary>
        public static void ResetResourceDictionary()
        {
            // Only the parsed dictionary is cleared. The next GetResourceDictionary call re-parses
            // the XAML from the already cached resource set.
            _rDictionary = null;
        }

        /// <summary>
        /// Since resources are loaded multiple times, 
        /// it is important to cache the resource dictionary
        /// </summary>
        /// <returns>A resource dictionary with known resources</returns>
        internal static ResourceDictionary GetResourceDictionary()
        {
            if (_rDictionary == null)
            {
                string resourceName = "tabcontroldictionary.xaml";

                //We want to avoid unnecessary reflection, so we only fetch it the first time this is called.
                if (TabControlDc._resourceAssembly == null)
                    TabControlDc._resourceAssembly = Assembly.GetAssembly(typeof(TabControlDc));

                // The ".g" resource set is where WPF build output stores an assembly's resources.
                string resourceSetName = TabControlDc._resourceAssembly.GetName().Name + ".g";

                //We want to avoid unnecessary disk-access when reading resources, so we only fetch it the first time this is called.
                if (TabControlDc._resourceSet == null)
                    TabControlDc._resourceSet = new ResourceManager(resourceSetName, TabControlDc._resourceAssembly).
                                                GetResourceSet(CultureInfo.CurrentCulture,
                                                               true,
                                                               true);

                // Entry keys are lower-case paths with spaces encoded as %20. The resource set is
                // bound to the culture that was current on the first call.
                _rDictionary =
                    (ResourceDictionary)XamlReader.Load(_resourceSet.GetObject("ui%20tools/tab%20control/" + resourceName, true) as UnmanagedMemoryStream);
            }
            return _rDictionary;
        }

        /// <summary>
        /// Derived from the item count, so it has no backing notification of its own.
        /// </summary>
        public bool CanChangeSelection
        {
            get { return Items.Count > 0; }
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Raised on every item change so bindings re-read CanChangeSelection.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CanChangeSelection"));
        }

        #region IEditTarget


        public event ItemEditHandler PreEdit;
        public event ItemEditHandler PostEdit;

        public event ItemEditHandler ValidateInput;

        public event ItemEditHandler RequestEdit;

        /// <summary>
        /// Each On* method raises its event with this control as sender, and only if handlers are
        /// attached.
        /// </summary>
        public void OnPreEdit(EventArgsItemEdit e)
        {
            if (PreEdit != null)
                PreEdit(this, e);
        }

        public void OnPostEdit(EventArgsItemEdit e)
        {
            if (PostEdit != null)
                PostEdit(this, e);
        }

        public void OnValidateInput(EventArgsItemEdit e)
        {

            if (ValidateInput != null) ValidateInput(this, e);
        }

        public void OnRequestEdit(EventArgsItemEdit e)
        {
            if (RequestEdit != null) RequestEdit(this, e);
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
