/*
 * Supports saving and restoring object state through StorableConfig. It provides marker
 * attributes, a per-element config list for IList values, a StorableConfig subtype that handles
 * lists, and a loop detector over object property graphs. Saving keeps one config for each
 * storable element. Restoring either maps state onto the existing elements by index or clears the
 * list and adds newly created elements. RecursionChecker follows readable, non-indexed properties
 * that StorableConfig marks as stored recursively, and reports whether an object is reached again
 * along the current path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class NonStorablePropertyAttribute : Attribute { }
    public class StoreByReferenceAttribute : Attribute { }

    public class PropertyValueDictionary : Dictionary<String, Object> { }
    public class ListConfig : List<StorableConfig> {
        /// <summary>
        /// Throws on a null list. A config is created for every non-null element but is kept only
        /// when ItemIsStorable accepts the element, so this list can be shorter than the source;
        /// RestoreIList then sees differing counts and rebuilds the target.
        /// </summary>
        public void SaveIList(System.Collections.IList iList) {
            if (iList == null)
                throw new InvalidOperationException("cannot save list: source is null");

            // A null element is skipped, like other elements that are not storable.
            foreach (Object element in iList) {
                if (element == null)
                    continue;
                StorableConfig config = new StorableConfig(element.GetType());
                if (StorableConfig.ItemIsStorable(element)) {
                    config.MapStateFromSource(element);
                    this.Add(config);
                }
            }
        }
        /// <summary>
        /// When the counts match, elements are restored in place, matched by index. Value-type and
        /// string elements are taken from the stored state and written back, since changing a box
        /// alone would not reach the list. When the counts differ, the list is cleared and filled
        /// again.
        /// </summary>
        public void RestoreIList(System.Collections.IList iList) {
            if (iList == null)
                throw new InvalidOperationException("cannot be retored recursively: target is null");
            if (iList.Count == Count) {
                for (Int32 i = 0; i < Count; i++) {
                    if (iList[i].GetType().IsValueType || iList[i] is string) {
                        Object temp = iList[i];
                        // A boxed value is passed by ref so the mapped value can replace the box
                        // before being written back into the list.
                        this[i].MapStateToValueTarget(ref temp);
                        iList[i] = temp;
                    } else {
                        this[i].MapStateToTarget(iList[i]);
                    }
                }
            } else {
                ReplaceIListElements(iList);
            }
        }
        /// <summary>
        /// Requires a non-null target with the same non-zero count, and each stored type must equal
        /// the runtime type of the element at that index. Two empty lists therefore return false.
        /// </summary>
        public Boolean RestorableAsNested(System.Collections.IList iList) {
            if (iList != null && this.Count > 0 && iList.Count == this.Count) {
                for (Int32 i = 0; i < Count; i++) {
                    if (this[i].StoredType != iList[i].GetType())
                        return false;
                }
                return true;
            } else
                return false;
        }

        /// <summary>
        /// Throws on a null target. Elements are newly created from the configs, so the target ends
        /// with exactly Count items in stored order, whatever it held before.
        /// </summary>
        public void ReplaceIListElements(System.Collections.IList iList) {
            if (iList == null)
                throw new InvalidOperationException("cannot be restored recursively: target is null");
            // we clear iList and add all items
            iList.Clear();
            foreach (StorableConfig config in this) {
                iList.Add(config.CreateRestoredTarget());
            }
        }
    }
    public class NestedConfigCollection : Dictionary<String, StorableConfig> { }
    /// <summary>
    /// Stores a list's own properties through the base class and its elements in ListConfig. Each
    /// operation handles the base properties first and then the elements, and each throws when
    /// given something other than an IList.
    /// </summary>
    public class StorableIListConfig : StorableConfig {
        public StorableIListConfig(Type storedType) : base(storedType) { }
        public StorableIListConfig() : base() { }

        private ListConfig _listConfig = new ListConfig();
        public ListConfig ListConfig { get { return _listConfig; } set { _listConfig = value; } }


        public void MapStateFromList(System.Collections.IList value) {
            _listConfig.SaveIList(value);
        }
        public override void MapStateToTarget(Object target) {
            if (target is System.Collections.IList) {
                base.MapStateToTarget(target);
                _listConfig.RestoreIList(target as System.Collections.IList);
            } else
                throw new InvalidOperationException("IList target expected");
        }

        /// <summary>
        /// Nested restore needs base approval, an IList target and element types that match by
        /// index.
        /// </summary>
        protected override bool RestorableAsNested(object target) {
            return base.RestorableAsNested(target) && target is System.Collections.IList &&
                    _listConfig.RestorableAsNested(target as System.Collections.IList);
        }

        public override void MapStateFromSource(object source) {
            if (source is System.Collections.IList) {
                base.MapStateFromSource(source);
                MapStateFromList(source as System.Collections.IList);
            } else
                throw new InvalidOperationException("IList target expected");
        }
        /// <summary>
        /// Only checks for IList; it does not compare element types the way RestorableAsNested
        /// does.
        /// </summary>
        public Boolean CanReplaceElements(Object target) {
            return target is System.Collections.IList;
        }
        /// <summary>
        /// Unlike MapStateToTarget, which restores elements in place when the counts match, this
        /// always clears the target and refills it from the stored configs.
        /// </summary>
        public void ReplaceElements(Object target) {
            if (target is System.Collections.IList) {
                base.MapStateToTarget(target);
                _listConfig.ReplaceIListElements(target as System.Collections.IList);
            } else
                throw new InvalidOperationException("IList target expected");
        }
    }
    public class RecursionChecker {
        private readonly Object _target;
        private List<Object> _targets;
        public RecursionChecker(Object propertyValue) {
            _target = propertyValue;
        }
        /// <summary>
        /// Null, or an object whose type has no public properties, returns false at once. The
        /// visited list is reset on each read, so repeated reads give independent results.
        /// </summary>
        public bool HasLoop {
            get {
                if (_target == null || (_target.GetType().GetProperties().Length == 0))
                    return false;
                _targets = new List<object>();
                return TargetCreatesLoop(_target);
            }
        }
        /// <summary>
        /// Walks depth-first. _targets holds only the objects on the current path, because each one
        /// is removed before returning. An object reached by two separate branches is therefore not
        /// a loop; only one reached again from itself is. Example: A.P refers to B and B.Q refers
        /// to A, so A is found on the path and the result is true. Contains uses Equals, so an
        /// object equal to an ancestor also counts.
        /// </summary>
        private bool TargetCreatesLoop(Object element) {
            if (element == null || element.GetType().GetProperties().Length == 0)
                return false;
            if (_targets.Contains(element))
                return true;
            _targets.Add(element);
            PropertyInfo[] propertyInfos = element.GetType().GetProperties();
            foreach (PropertyInfo property in propertyInfos) {
                /* properties from base classes of the present object are also sent by GetProperties(),
                 * the same property with the same definition is basically being expected for each recursion
                 * this expectation is wrong and base class properties can be skipped
                 */
                if (propertyInfos.Count(pr => pr.Name == property.Name && pr.DeclaringType.IsSubclassOf(property.DeclaringType)) == 0) {
                    if (StorableConfig.PropertyStoredRecursively(property))
                        if (property.GetIndexParameters().Length == 0 && property.CanRead) {
                            // FileInfo and DirectoryInfo values are not followed.
                            if (!(property.PropertyType == typeof(FileInfo)) && !(property.PropertyType == typeof(DirectoryInfo))) {
                                Object value = property.GetValue(element, null);
                                if (value != null) {
                                    if (TargetCreatesLoop(value)) {
                                        _targets.Remove(element);
                                        return true;
                                    }
                                }
                            }
                        }
                }
            }
            _targets.Remove(element);
            return false;
        }
    }
}
