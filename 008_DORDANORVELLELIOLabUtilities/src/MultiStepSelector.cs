/*
 * Step selector that accepts multi-step selection text. It overrides the base control's
 * SelectionText with its own dependency property, whose validation parses the text with multiple
 * selection allowed. Text that fails parsing is rejected by the property system before it is
 * stored and before OnSelectionTextChanged runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// An <see cref="ISimulationStepSelector"/> allowing selection of multiple items using,
    /// <see cref="SimulationStepSelectionUtil.TryParseSelection(string,bool)"/>.
    /// </summary>
    public class MultiStepSelector : SimulationStepSelector
    {
        public MultiStepSelector()
        {
            //Set defaults
            _tbSelection.ToolTip = Dordanor.Multilingual.Resource.MultipleStepSelectionToolTip;
        }

        /// <summary>
        /// Check the validity of the selection text.
        /// </summary>
        protected static bool IsValidSelectionText(object value)
        {
            // Validation callback. The cast assumes a string, and parsing runs with multiple
            // selection permitted.
            return SimulationStepSelectionUtil.TryParseSelection((string)value, true);
        }

        /// <summary>
        /// Binds two-way by default and starts as an empty string. WPF validates that default at
        /// registration, so the empty string must pass IsValidSelectionText.
        /// </summary>
        public static readonly DependencyProperty SelectionTextProperty =
            DependencyProperty.Register("SelectionText", typeof(string), typeof(MultiStepSelector),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectionTextChanged), IsValidSelectionText);


        public override string SelectionText
        {
            get { return GetValue(SelectionTextProperty) as string; }
            set { SetValue(SelectionTextProperty, value); }
        }

        /// <summary>
        /// Always true, unlike a single-step selector.
        /// </summary>
        public override bool MultipleSelectionAllowed
        {
            get { return true; }
        }
    }
}
