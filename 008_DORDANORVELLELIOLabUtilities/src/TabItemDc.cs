/*
 * Tab item that styles itself from the shared TabControlDc dictionary and offers a CloseCommand
 * that removes it from its parent. It raises edit notifications and forwards pre-edit, post-edit
 * and validation events to the nearest TabControlDc ancestor.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class TabItemDc : TabItem, IEditTarget, IPrePostEditNotification
    {
        RelayCommand _cmdCloseCommand;

        public TabItemDc()
        {
            // Makes bindings in the item's own template, such as CloseCommand and IsDelitable,
            // resolve against the item itself.
            DataContext = this;
            Style = TabControlDc.GetResourceDictionary()["TabItemDc"] as System.Windows.Style;
            IsDelitable = true;
            PreviewMouseRightButtonUp += TabItemDc_PreviewMouseRightButtonUp;
        }

        private void TabItemDc_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Right-clicking selects this tab first, so whatever the right-click opens acts on the
            // tab that was clicked.
            if (this.Parent is TabControl)
                (this.Parent as TabControl).SelectedItem = this;
        }

        /// <summary>
        /// Registered without metadata, so the default is false. The constructor sets it to true.
        /// </summary>
        public static readonly DependencyProperty IsDelitableProperty = DependencyProperty.Register("IsDelitable", typeof(bool), typeof(TabItemDc), null);

        public bool IsDelitable
        {
            get { return (bool)GetValue(IsDelitableProperty); }
            set { SetValue(IsDelitableProperty, value); }
        }

        public ICommand CloseCommand
        {
            get
            {
                // Created lazily on first access, then reused.
                if (_cmdCloseCommand == null)
                    _cmdCloseCommand = new RelayCommand((param) => this.CloseTab_Execute(param), (param) => this.CloseTab_CanExecute(param));
                return _cmdCloseCommand;
            }
        }

        void CloseTab_Execute(object parm)
        {
            TabControl parent = this.Parent as TabControl;
            // Expects the item to be a direct logical child of a TabControl. Persistent data is
            // marked dirty only when data sources exist.
            if (VizPersistentData.Data.DataSourcesCount > 0) VizPersistentData.Data.IsDirty = true;
            parent.Items.Remove(this);
        }

        bool CloseTab_CanExecute(object parm)
        {
            return IsDelitable;
        }

        #region IPrePostEditNotification


        public event ItemEditHandler RequestEdit;

        public event ItemEditHandler PreEdit;
        public event ItemEditHandler PostEdit;

        public event ItemEditHandler ValidateInput;

        public void OnPreEdit(EventArgsItemEdit e)
        {
            e.EditedItem = this;
            if (PreEdit != null)
                PreEdit(this, e);

            // The FrameworkElement overload is chosen and walks Parent links. Without a
            // TabControlDc ancestor, the event stays local to the tab.
            TabControlDc tc = HierarchieUtility.GetParent<TabControlDc>(this);
            if (tc != null)
                tc.OnPreEdit(e);
        }

        public void OnPostEdit(EventArgsItemEdit e)
        {
            e.EditedItem = this;
            if (PostEdit != null)
                PostEdit(this, e);

            TabControlDc tc = HierarchieUtility.GetParent<TabControlDc>(this);
            if (tc != null)
                tc.OnPostEdit(e);
        }

        public void OnValidateInput(EventArgsItemEdit e)
        {
            e.EditedItem = this;
            if (ValidateInput != null) ValidateInput(this, e);

            TabControlDc tc = HierarchieUtility.GetParent<TabControlDc>(this);
            if (tc != null)
                tc.OnValidateInput(e);
        }

        public void OnRequestEdit(EventArgsItemEdit e)
        {
            e.EditedItem = this;
            // Unlike the other three, a request to edit is not forwarded to the tab control.
            if (RequestEdit != null) RequestEdit(this, e);
        }


        #endregion
    }
}
