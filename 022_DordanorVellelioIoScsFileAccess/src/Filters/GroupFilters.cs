using System;
using System.Linq;
using Dordanor.Io.NeutralFile;

namespace Dordanor.Vellelio.Io.ScsFileAccess.Filters
{
    /// <summary>
    /// Predicates over the blocks of a cooling-system file.
    /// </summary>
    public static class GroupFilters
    {
        /// <summary>
        /// Accepts a group only when every filter accepts it.
        /// </summary>
        public static Predicate<IObjectGroup> And(params Predicate<IObjectGroup>[] filters)
        {
            return group => filters.All(filter => filter(group));
        }

        /// <summary>
        /// Accepts a group whose ID text the filter function accepts; groups without ID are
        /// rejected.
        /// </summary>
        public static Predicate<IObjectGroup> ControllerId(Func<string, bool> filterFunction)
        {
            return group =>
            {
                var id = group.GetFirstTextValueOrNull("ID")?.Value;
                return id != null && filterFunction(id);
            };
        }

        /// <summary>
        /// Accepts a group that holds the named property and whose numeric value (null when not
        /// numeric) the filter function accepts.
        /// </summary>
        public static Predicate<IObjectGroup> ContainsProperty(string name, Func<double?, bool> filterFunction)
        {
            return group =>
            {
                var property = group[name];
                return property != null && filterFunction(property.Numeric?.Value);
            };
        }
    }
}
