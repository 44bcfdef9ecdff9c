using HdmbComparer.ViewModels;

namespace HdmbComparer.Views
{
    /// <summary>
    /// Shows the accuracy the selected report entry was compared with.
    /// </summary>
    public partial class ComparisonDetailAccuracyGrid
    {
        public ComparisonDetailAccuracyGrid(IComparisonDetailAccuracyViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
