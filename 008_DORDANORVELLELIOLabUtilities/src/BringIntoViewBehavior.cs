/*
 * Attached property that scrolls a Control into view when it is set to true, so a view model can
 * trigger scrolling through a binding. Setting it to false does nothing. The callback runs only on
 * a change, so the value must go back to false before another true will scroll again.
 */
using System.Windows;
using System.Windows.Controls;


namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class BringIntoViewBehavior
    {
        /// <summary>
        /// Registered with a default of false and owned by this class. Any Control can use it
        /// through the Get and Set accessors.
        /// </summary>
        public static readonly DependencyProperty BringIntoViewAttachedProperty =
        DependencyProperty.RegisterAttached("BringIntoView", typeof(bool), typeof(BringIntoViewBehavior), new UIPropertyMetadata(false, OnBringIntoViewAttachedPropertyChanged));

        public static bool GetBringIntoView(Control target)
        {
            return (bool)target.GetValue(BringIntoViewAttachedProperty);
        }

        public static void SetBringIntoView(Control target, bool value)
        {
            target.SetValue(BringIntoViewAttachedProperty, value);
        }

        /// <summary>
        /// Fires on every change of the property; only a change to true scrolls the control into
        /// view.
        /// </summary>
        static void OnBringIntoViewAttachedPropertyChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            Control item = (Control)o;
            if ((bool)e.NewValue)
            {
                item.BringIntoView();
            }
        }
    }
}
