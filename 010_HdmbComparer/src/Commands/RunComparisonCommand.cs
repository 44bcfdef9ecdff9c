using System;
using System.Windows.Input;
using HdmbComparer.Comparison;
using HdmbComparer.ViewModels;
using Unity;

namespace HdmbComparer.Commands
{
    /// <summary>
    /// Defines the logic to run the comparison.
    /// </summary>
    public class RunComparisonCommand : ICommand
    {
        /// <summary>
        /// Gets or sets the <see cref="IAsyncHdmbFileComparer"/> instance.
        /// </summary>
        [Dependency]
        public IAsyncHdmbFileComparer HdmbFileComparer { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IDataSourcesProvider"/> instance.
        /// </summary>
        [Dependency]
        public IDataSourcesProvider DataSourcesProvider { get; set; }

        /// <summary>
        /// Determines whether the command can be executed.
        /// </summary>
        /// <param name="parameter"> Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>True if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Executes the command logic.
        /// </summary>
        /// <param name="parameter"> Data used by the command. If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // Not awaited; outcome arrives through the comparer's completion events.
            HdmbFileComparer.CompareAsync(DataSourcesProvider.ReferenceFilePath, DataSourcesProvider.ComparativeFilePath);
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }
    }
}
