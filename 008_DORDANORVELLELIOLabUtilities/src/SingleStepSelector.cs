/*
 * Single-selection form of SimulationStepSelector: SelectionText gets real dependency-property
 * storage whose changes run the base sync, and MultipleSelectionAllowed is always false.
 */
using System.Windows;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class SingleStepSelector : SimulationStepSelector
    {
        public SingleStepSelector()
        {
        }

        protected static bool IsValidSelectionText(object value)
        {
            return SimulationStepSelectionUtil.TryParseSelection((string) value, false);
        }

        public override string SelectionText
        {
            get => GetValue(SelectionTextProperty) as string;
            set => SetValue(SelectionTextProperty, value);
        }

        public override bool MultipleSelectionAllowed => false;

        /// <summary>
        /// A text the validation callback rejects makes SetValue throw an ArgumentException, so the
        /// sync never sees it.
        /// </summary>
        public static DependencyProperty SelectionTextProperty = DependencyProperty.Register(nameof(SelectionText),
            typeof (string), typeof (SingleStepSelector),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnSelectionTextChanged), IsValidSelectionText);
    }
}
