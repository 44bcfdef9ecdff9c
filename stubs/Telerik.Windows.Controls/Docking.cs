// Stand-in for Telerik's docking layout (RadDocking, RadSplitContainer, RadPaneGroup, RadPane in
// Telerik.Windows.Controls) as plain WPF layout: the docking control docks its split containers in
// a DockPanel, a split container lays its pane groups side by side (Orientation), a pane group is a
// TabControl and a pane a TabItem with a Header and the pane's Content.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadDocking : ItemsControl
    {
        public RadDocking()
        {
            ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(DockPanel)));
        }
    }

    public class RadSplitContainer : ItemsControl
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            nameof(Orientation), typeof(Orientation), typeof(RadSplitContainer),
            new PropertyMetadata(Orientation.Horizontal, (d, e) => ((RadSplitContainer)d).UpdatePanel()));

        public RadSplitContainer()
        {
            UpdatePanel();
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        private void UpdatePanel()
        {
            var panel = new FrameworkElementFactory(typeof(UniformGrid));
            panel.SetValue(Orientation == Orientation.Horizontal ? UniformGrid.RowsProperty : UniformGrid.ColumnsProperty, 1);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }

    public class RadPaneGroup : TabControl
    {
    }

    public class RadPane : TabItem
    {
    }
}
