// Stand-in for Telerik UI for WPF's RadWizard, WizardPage and the wizard event arguments
// (Telerik.Windows.Controls.Wizard), as 015 DordanorVellelioLabIo's Excel import wizard uses them:
// a plain control showing one page at a time with Back, Next, Finish and Cancel buttons.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.Wizard;

namespace Telerik.Windows.Controls.Wizard
{
    public enum WizardDirection
    {
        Forward,
        Backward
    }

    public class NavigationButtonsEventArgs : EventArgs
    {
        public int SelectedPageIndex { get; set; }
    }

    public class SelectedPageChangingEventArgs : EventArgs
    {
        public WizardPage OldPage { get; set; }
        public WizardPage NewPage { get; set; }
        public WizardDirection Direction { get; set; }
        public bool Cancel { get; set; }
    }

    public class SelectedPageChangedEventArgs : EventArgs
    {
        public WizardPage OldPage { get; set; }
        public WizardPage NewPage { get; set; }
        public WizardDirection Direction { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    public class WizardPage : ContentControl
    {
        /// <summary>Position of the page in its wizard.</summary>
        public int Index { get; internal set; }
    }

    public class RadWizard : ContentControl
    {
        private readonly ContentControl _pageHost = new ContentControl();
        private WizardPage _selectedPage;

        public RadWizard()
        {
            WizardPages.CollectionChanged += (s, e) =>
            {
                for (var i = 0; i < WizardPages.Count; i++) WizardPages[i].Index = i;
            };

            // All four buttons are always shown and enabled, and there is no Help button, whereas
            // in Telerik's RadWizard each WizardPage can hide or disable them (AllowNext,
            // AllowFinish and the like) and a Help button is offered as well.
            var buttons = new StackPanel {Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right};
            buttons.Children.Add(NewButton("Back", () => Move(-1, WizardDirection.Backward)));
            buttons.Children.Add(NewButton("Next", () => Move(1, WizardDirection.Forward)));
            buttons.Children.Add(NewButton("Finish", () => Finish?.Invoke(this, new NavigationButtonsEventArgs {SelectedPageIndex = SelectedPageIndex})));
            buttons.Children.Add(NewButton("Cancel", () => Cancel?.Invoke(this, new NavigationButtonsEventArgs {SelectedPageIndex = SelectedPageIndex})));
            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(_pageHost);
            Content = panel;

            Loaded += (s, e) =>
            {
                if (_selectedPage == null && WizardPages.Count > 0) Show(WizardPages[0], WizardDirection.Forward);
            };
        }

        public ObservableCollection<WizardPage> WizardPages { get; } = new ObservableCollection<WizardPage>();

        /// <summary>
        /// This is read-only here, while Telerik's RadWizard lets SelectedPageIndex be set to
        /// change the page. It stays -1 until Loaded shows the first page.
        /// </summary>
        public int SelectedPageIndex => _selectedPage?.Index ?? -1;

        public event EventHandler<SelectedPageChangingEventArgs> SelectionChanging;
        public event EventHandler<SelectedPageChangedEventArgs> SelectionChanged;
        public event EventHandler<NavigationButtonsEventArgs> Finish;
        public event EventHandler<NavigationButtonsEventArgs> Cancel;

        private static Button NewButton(string text, Action click)
        {
            var button = new Button {Content = text, Margin = new Thickness(4), MinWidth = 75};
            button.Click += (s, e) => click();
            return button;
        }

        private void Move(int step, WizardDirection direction)
        {
            var index = SelectedPageIndex + step;
            if (index < 0 || index >= WizardPages.Count) return;

            var changing = new SelectedPageChangingEventArgs {OldPage = _selectedPage, NewPage = WizardPages[index], Direction = direction};
            SelectionChanging?.Invoke(this, changing);
            if (!changing.Cancel) Show(WizardPages[index], direction);
        }

        private void Show(WizardPage page, WizardDirection direction)
        {
            var oldPage = _selectedPage;
            _selectedPage = page;
            _pageHost.Content = page;
            SelectionChanged?.Invoke(this, new SelectedPageChangedEventArgs {OldPage = oldPage, NewPage = page, Direction = direction});
        }
    }
}
