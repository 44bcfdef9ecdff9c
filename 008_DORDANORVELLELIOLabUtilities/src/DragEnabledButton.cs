/*
 * Button that accepts drags carrying a selection under the "VizTypeBase" data format and hands it
 * to bindable commands. DragEnter sets IsDragging, stores the selection and runs DragEnterCommand.
 * DragEnter and DragOver then set the allowed effect by asking DropDataCommand whether it can
 * execute the stored selection. Drop re-reads the selection from the event data and executes
 * DropDataCommand. DragLeave clears the dragging flag and the stored selection. IsDragging is a
 * dependency property, so styles can react to a drag in progress.
 */
using System.Windows.Controls;
using DORDANOR.VELLELIO.Lab.DataTypes;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class DragEnabledButton : Button
    {
        public DragEnabledButton()
            : base()
        {
            // Without AllowDrop the button would receive none of the drag events subscribed below.
            AllowDrop = true;
            DragEnter += DragEnabledButton_DragEnter;
            DragLeave += DragEnabledButton_DragLeave;
            DragOver += DragEnabledButton_DragOver;
            Drop += DragEnabledButton_Drop;
        }

        /// <summary>
        /// The current dragged selection. Only valid while dragging..
        /// </summary>
        protected VizTypeSelection DraggedSelection { get; private set; }

        void DragEnabledButton_DragLeave(object sender, DragEventArgs e)
        {
            IsDragging = false;
            DraggedSelection = null;
            e.Effects = DragDropEffects.All;
        }

        void DragEnabledButton_DragEnter(object sender, DragEventArgs e)
        {
            IsDragging = true;
            // The as-cast yields null for a missing format or a payload of another type. That null
            // is still passed to both commands' CanExecute.
            DraggedSelection = e.Data.GetData("VizTypeBase") as VizTypeSelection;

            // DragEnterCommand runs before the effects are computed, so it can change state that
            // DropDataCommand.CanExecute then sees.
            if (DragEnterCommand != null && DragEnterCommand.CanExecute(DraggedSelection))
                DragEnterCommand.Execute(DraggedSelection);

            UpdateDragEventEffects(e);
            e.Handled = true;
        }

        protected void UpdateDragEventEffects(DragEventArgs e)
        {
            VizTypeBase vtb = e.Data.GetData("VizTypeBase") as VizTypeBase;

            // The check uses the DraggedSelection stored at DragEnter, not the current event data,
            // so it relies on DragEnter having run first.
            if (DropDataCommand != null && DropDataCommand.CanExecute(DraggedSelection))
            {
                e.Effects = DragDropEffects.All;
                AllowDrop = true;
            }
            else
            {
                // None tells the drag source that this target would not accept the data.
                e.Effects = DragDropEffects.None;
            }
        }

        void DragEnabledButton_DragOver(object sender, DragEventArgs e)
        {
            // Recomputed on every move, so the effect follows changes in the command's CanExecute
            // while the drag hovers.
            UpdateDragEventEffects(e);
            e.Handled = true;
        }

        void DragEnabledButton_Drop(object sender, DragEventArgs e)
        {
            // Drop reads the selection afresh instead of using DraggedSelection. This handler
            // leaves IsDragging and DraggedSelection as they are.
            var selection = e.Data.GetData("VizTypeBase") as VizTypeSelection;

            if (DropDataCommand != null && DropDataCommand.CanExecute(selection))
                DropDataCommand.Execute(selection);

            // Marking the event handled keeps the drop from bubbling on to parent elements.
            e.Handled = true;
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for IsDragging.  This enables animation, styling, binding, etc...
        /// </summary>
        public static DependencyProperty IsDraggingProperty =
            DependencyProperty.Register("IsDragging", typeof(bool), typeof(DragEnabledButton), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// CLR wrapper only. Bindings and styles go through IsDraggingProperty directly, so logic
        /// added to this getter or setter would be skipped by them.
        /// </summary>
        public bool IsDragging
        {
            get { return (bool)GetValue(IsDraggingProperty); }
            set { SetValue(IsDraggingProperty, value); }
        }

        

        // Using a DependencyProperty as the backing store for DragEnterCommand.  This enables animation, styling, binding, etc...
        public static DependencyProperty DragEnterCommandProperty =
            DependencyProperty.Register("DragEnterCommand", typeof(ICommand), typeof(DragEnabledButton), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Receives DraggedSelection as its parameter, possibly null, each time a drag enters.
        /// </summary>
        public ICommand DragEnterCommand
        {
            get { return (ICommand)GetValue(DragEnterCommandProperty); }
            set { SetValue(DragEnterCommandProperty, value); }
        }



        // Using a DependencyProperty as the backing store for DropDataCommand.  This enables animation, styling, binding, etc...
        public static DependencyProperty DropDataCommandProperty =
            DependencyProperty.Register("DropDataCommand", typeof(ICommand), typeof(DragEnabledButton), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// CanExecute decides the drag effect during DragEnter and DragOver. Execute runs on Drop
        /// with the selection read from the dropped data.
        /// </summary>
        public ICommand DropDataCommand
        {
            get { return (ICommand)GetValue(DropDataCommandProperty); }
            set { SetValue(DropDataCommandProperty, value); }
        }
    } 
}
