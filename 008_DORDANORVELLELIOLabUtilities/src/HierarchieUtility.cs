/*
 * Walks WPF element trees to find the nearest ancestor of a given type, either by following
 * logical parents or visual parents, or to find the first descendant of a type in the visual tree.
 * Every search starts from the element passed in and returns null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// To avoid the dependence of a MVVM Ligth Toolkit, in this simple case,
    /// we write the required function here
    /// </summary>
    public class HierarchieUtility
    {
        /// <summary>
        /// Follows FrameworkElement.Parent upward and stops at the first ancestor that is a T. If e
        /// has no FrameworkElement parent, the loop never runs and e itself is returned when it is
        /// a T.
        /// </summary>
        public static T GetParent<T>(FrameworkElement e)
            where T : class
        {
            FrameworkElement logicalItem = e;
            while (logicalItem.Parent is FrameworkElement)
            {
                logicalItem = logicalItem.Parent as FrameworkElement;
                if (logicalItem is T)
                    break;
            }
            return logicalItem as T;
        }

        /// <summary>
        /// LogicalTreeHelper also reaches parents that are not FrameworkElements. The start element
        /// is never tested, and the result is null once the root is passed.
        /// </summary>
        public static T GetParent<T>(DependencyObject e)
            where T : class
        {
            DependencyObject logicalItem = e;
            while((logicalItem = LogicalTreeHelper.GetParent(logicalItem))!=null)
            {
                if (logicalItem is T)
                    break;
            }
            return logicalItem as T;
        }

        /// <summary>
        /// Same search through VisualTreeHelper, so it crosses template boundaries that the logical
        /// tree does not.
        /// </summary>
        public static T GetVisualParent<T>(DependencyObject e)
            where T : class
        {
            DependencyObject visualItem = e;
            while ((visualItem = VisualTreeHelper.GetParent(visualItem)) != null)
            {
                if (visualItem is T)
                    break;
            }
            return visualItem as T;
        }

        /// <summary>
        /// Depth-first and pre-order: each child is tested before its own subtree, so the first
        /// match in child order wins. A null depObj yields null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        return (T)child;
                    }

                    T childItem = FindVisualChild<T>(child);
                    if (childItem != null) 
                        return childItem;
                }
            }
            return null;
        }
    }
}
