// Stand-in for Telerik's ChildrenOfType<T>() extension (Telerik.Windows.Controls): all descendants
// of an element that are of type T, found by walking the visual tree. Where an element has no
// visual children yet (its template is not applied, e.g. right after InitializeComponent) its
// logical children are walked instead.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
        {
            var found = new List<T>();
            var pending = new Stack<DependencyObject>(Children(element).Reverse());
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                if (current is T match)
                {
                    found.Add(match);
                }
                foreach (var child in Children(current).Reverse())
                {
                    pending.Push(child);
                }
            }
            return found;
        }

        private static IEnumerable<DependencyObject> Children(DependencyObject element)
        {
            var count = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(element) : 0;
            if (count > 0)
            {
                return Enumerable.Range(0, count).Select(i => VisualTreeHelper.GetChild(element, i)).ToList();
            }
            return LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>().ToList();
        }
    }
}
