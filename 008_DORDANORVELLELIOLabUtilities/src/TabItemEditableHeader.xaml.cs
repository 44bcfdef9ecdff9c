/*
 * A tab header that shows its text read-only and switches to an editable box on double-click or
 * when the edited control raises RequestEdit. Entering edit mode stores the current text in
 * OldText and raises PreEdit. Leaving it by Return, Escape or loss of focus checks the text with
 * the edited control and raises PostEdit. Rejected text is put back to OldText. PreEdit and
 * PostEdit go to local handlers first and then to the edited control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.Utilities
{                           
    /// <summary>
    /// Interaction logic for TabItemEditableHeader.xaml
    /// </summary>
    public partial class TabItemEditableHeader : UserControl, IPrePostEditNotification
    {
        /// <summary>
        /// Holds the text from when editing started; validation passes it as the old value, and
        /// OnPostEdit resets it to empty.
        /// </summary>
        string OldText;
        public TabItemEditableHeader()
        {
            InitializeComponent();
        }



        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(TabItemEditableHeader), new FrameworkPropertyMetadata(OnTextChanged));

        /// <summary>
        /// Runs on every change of Text and checks the new value with the edited control. A
        /// rejected value sets the invalid-name tooltip and throws; an accepted one clears the
        /// tooltip.
        /// </summary>
        static void OnTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var thisControl = (TabItemEditableHeader)obj;
            bool isValidInput = thisControl.IsValidInput(args.NewValue.ToString());
            if (!isValidInput)
            {
                thisControl.ToolTip = Resource.InvalidName;
                throw new Exception();
            }
            else
            {
                thisControl.ToolTip = null;
            }
        }

        /// <summary>
        /// Fills an EventArgsItemEdit, lets the edited control judge it and reads back
        /// IsValidInput, which starts as true. With no edited control, any text passes.
        /// </summary>
        private bool IsValidInput(string newText)
        {
            if (EditedControl != null)
            {
                EventArgsItemEdit e = new EventArgsItemEdit() { NewText = newText, OldText=OldText, EditedItem=EditedControl };
                EditedControl.OnValidateInput(e);
                return e.IsValidInput;
            }
            return true;
       }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty EditedControlProperty =
            DependencyProperty.Register("EditedControl", typeof(IEditTarget), typeof(TabItemEditableHeader), new FrameworkPropertyMetadata( OnEditedControlChanged));

        /// <summary>
        /// Moves the RequestEdit subscription from the previous edited control to the new one, so
        /// only the current control can put this header into edit mode.
        /// </summary>
        static void OnEditedControlChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            IEditTarget old = args.OldValue as IEditTarget;
            IEditTarget newVal = args.NewValue as IEditTarget;
            TabItemEditableHeader header = (TabItemEditableHeader)obj;
            if (old != null)
            {
                old.RequestEdit -= header.EditedControl_RequestEdit;
            }
            if (newVal != null)
            {
                newVal.RequestEdit += header.EditedControl_RequestEdit;
            }
        }

        void EditedControl_RequestEdit(object sender, EventArgsItemEdit e)
        {
            EditMode = true;
        }

        public IEditTarget EditedControl
        {
            get { return GetValue(EditedControlProperty) as IEditTarget ; }
            set { SetValue(EditedControlProperty, value); }
        }

        /// <summary>
        /// Marking the event handled stops the double-click from routing on to enclosing elements.
        /// </summary>
        private void ThisControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            EditMode = true;
            e.Handled = true;
        }

        bool _editMode;
        /// <summary>
        /// True shows the box and hides the block; false does the reverse.
        /// </summary>
        private bool EditMode
        {
            get { return _editMode; }
            set 
            {
                ThisBlock.Visibility = value ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
                ThisBox.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

                // Only a change from false to true starts an edit, so setting true again while
                // editing does not raise PreEdit again or reset the selection.
                if (value && _editMode == false)
                {
                    var param = new EventArgsItemEdit() { OldText = Text };
                    OnPreEdit(param);
                    FocusManager.SetFocusedElement(this, ThisBox);
                    Keyboard.Focus(ThisBox);
                    ThisBox.CaretIndex = this.Text.Length;
                    ThisBox.SelectAll();
                }

                // Read before the field changes, so it holds the previous mode. A second false,
                // such as a focus loss right after Return, finds it false and raises no second
                // PostEdit.
                var fireEvent = EditMode;
                _editMode = value;

                if (!value && fireEvent)
                {
                    EventArgsItemEdit param = null;
                    // OldText still holds the text from before the edit at this point, because
                    // OnPostEdit clears it only afterwards.
                    if (IsValidInput(Text))
                    {
                        param = new EventArgsItemEdit() { OldText = OldText, NewText=Text };
                    }
                    else
                    {
                        // Rejected text is rolled back, and PostEdit then reports no change by
                        // giving the old text as both values.
                        Text = OldText;
                        param = new EventArgsItemEdit() { OldText = OldText, NewText = OldText };
                    }

                    OnPostEdit(param);
                }
            }
        }

        private void ThisBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            EditMode = false;
        }

        private void ThisBox_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = OnKeyUp (e.Key);
        }

        /// <summary>
        /// Returns whether the key was used: Return commits, Escape cancels, and any other key
        /// passes through.
        /// </summary>
        private bool OnKeyUp(Key key)
        {
            switch (key)
            {
                case Key.Return:
                    EditMode = false;
                    return true;
                case Key.Escape:
                    // Puts the stored text back into the box before leaving edit mode.
                    ThisBox.Text = OldText;
                    EditMode = false;
                    return true;
                default:
                    return false;
            }
        }

        #region IPrePostEditNotification Members

        public event ItemEditHandler PreEdit;

        public event ItemEditHandler PostEdit;

        public event ItemEditHandler ValidateInput;

        /// <summary>
        /// OldText is stored before any handler runs, so it records the text as it was when editing
        /// began.
        /// </summary>
        public void OnPreEdit(EventArgsItemEdit e)
        {
            OldText = Text;
            if (PreEdit != null)
            {
                PreEdit(this, e);
            }
            if (EditedControl != null)
            {
                EditedControl.OnPreEdit(e);
            }
        }

        /// <summary>
        /// OldText is cleared before the handlers run, but the argument still carries the old
        /// value.
        /// </summary>
        public void OnPostEdit(EventArgsItemEdit e)
        {
            OldText = string.Empty;
            if (PostEdit != null)
            {
                PostEdit(this, e);
            }
            if (EditedControl != null)
            {
                EditedControl.OnPostEdit(e);
            }
        }

        /// <summary>
        /// Raises only this header's own event; IsValidInput calls this method on the edited
        /// control, not on the header.
        /// </summary>
        public void OnValidateInput(EventArgsItemEdit e)
        {
            if (ValidateInput != null)
            {
                ValidateInput(this, e);
            }
        }
        #endregion
    }
}
