// Stand-in for Telerik's docking layout (RadDocking, RadSplitContainer, RadPaneGroup, RadPane in
// Telerik.Windows.Controls) as plain WPF layout: the docking control docks its split containers in
// a DockPanel, a split container lays its pane groups side by side, a pane group is a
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
        public RadSplitContainer()
        {
            var panel = new FrameworkElementFactory(typeof(UniformGrid));
            panel.SetValue(UniformGrid.RowsProperty, 1);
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
