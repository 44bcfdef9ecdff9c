// Stand-in for Telerik's RadButton and RadDropDownButton (Telerik.Windows.Controls): WPF buttons.
// The drop-down button opens a popup below itself that shows DropDownContent; IsOpen tells and sets
// whether the popup is open.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button
    {
    }

    public class RadDropDownButton : Button
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(RadDropDownButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((RadDropDownButton)d)._popup.IsOpen = (bool)e.NewValue));

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent), typeof(object), typeof(RadDropDownButton),
            new PropertyMetadata(null, (d, e) => ((RadDropDownButton)d).OnDropDownContentChanged(e.OldValue, e.NewValue)));

        private readonly Popup _popup;
        private readonly ContentPresenter _presenter = new ContentPresenter();

        public RadDropDownButton()
        {
            _popup = new Popup
            {
                Child = new Border
                {
                    Child = _presenter,
                    BorderThickness = new Thickness(1),
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    Background = SystemColors.ControlBrush
                },
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            // As a logical child the popup and the drop-down content take over this button's
            // DataContext.
            AddLogicalChild(_popup);
            _popup.Closed += (s, e) => IsOpen = false;
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public object DropDownContent
        {
            get => GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }

        protected override System.Collections.IEnumerator LogicalChildren
        {
            get
            {
                yield return _popup;
                if (DropDownContent != null) yield return DropDownContent;
            }
        }

        /// <summary>
        /// The drop-down content is also this button's logical child, so ElementName bindings in it
        /// find the names of the window around the button.
        /// </summary>
        private void OnDropDownContentChanged(object oldContent, object newContent)
        {
            RemoveLogicalChild(oldContent);
            _presenter.Content = newContent;
            AddLogicalChild(newContent);
        }

        protected override void OnClick()
        {
            base.OnClick();
            IsOpen = !IsOpen;
        }
    }
}
