/*
 * Captures an object's public property values through reflection and writes them back into another
 * instance, which also yields deep copies. MapStateFromSource filters the properties and keeps
 * plain values in PropertyCollection. For each reference value stored recursively, it builds a
 * nested StorableConfig, or a StorableIListConfig for lists. MapStateToTarget walks the target's
 * properties, tries a property's nested config first and only then writes the kept value. A value
 * type or string is held whole in _storedObject and handed back through MapStateToValueTarget.
 */
using System.Linq;
using DORDANOR.VELLELIO.Lab.DataTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    /// <summary>
    /// Snapshot of the storable public properties of an object of StoredType, for restoring later.
    /// Value types and strings are kept whole; reference-valued properties that are stored
    /// recursively get their own nested config.
    /// </summary>
    public class StorableConfig {

        #region public static methods 

        /// <summary>
        ///     Creates a deep copy of the specified <paramref name="source" /> object by storing
        ///     its storable properties and restoring them into a new instance of
        ///     <typeparamref name="T" />.
        /// </summary>
        /// <typeparam name="T">Type of the object to copy.</typeparam>
        /// <param name="source">The object to copy.</param>
        /// <returns>The new copy.</returns>
        public static T CreateDeepCopy<T>(T source) where T : new() {
            StorableConfig restorableObject;
            // A list source with at least one storable element is captured by the list config; any
            // other source, including an empty list, uses the plain property walk.
            if (ItemIsStorableIList(source)) {
                restorableObject = new StorableIListConfig(typeof(T));
            }
            else {
                restorableObject = new StorableConfig(typeof(T));
            }
            // StoredType is typeof(T), not the source's runtime type, so properties declared only
            // on a subclass of T are not copied; MapStateToTarget then accepts only a
            // reference-type T.
            restorableObject.MapStateFromSource(source);
            T target = new T();
            restorableObject.MapStateToTarget(target);
            return target;
        }

        /// <summary>
        /// Must run before any restore, as it fills either _storedObject or PropertyCollection and
        /// NestedConfigs; the source must be StoredType or a subclass, and a null source fails in
        /// CheckType.
        /// </summary>
        public virtual void MapStateFromSource(object source) {
            CheckType(source);
            // Value types and strings are kept as the object itself, so PropertyCollection stays
            // unset for them.
            if (StoredType.IsPrimitive || StoredType.IsValueType || StoredType == typeof(string)) {
                _storedObject = source;
            }
            else {
                PropertyCollection = new PropertyValueDictionary();
                PropertyInfo[] properties = StoredType.GetProperties();
                foreach (PropertyInfo property in properties) {
                    // GetProperties lists both a base property and a derived one hiding it with
                    // new; a property is skipped when one of the same name is declared in a
                    // subclass of its declaring type, so only the most derived is saved, e.g.
                    // Base.Name is dropped in favour of Derived.Name. Properties still at their
                    // DefaultValue are left out too, so the target keeps its own value.
                    if (properties.Count(pr => pr.Name == property.Name
                    && pr.DeclaringType.IsSubclassOf(property.DeclaringType)) == 0
                    && !PropertyHasDefaultValue(property, source)
                    && PropertyIsStorable(property, source)) {
                        SaveProperty(property, source);
                    }
                }
            }
        }

        public virtual void MapStateToTarget(object target) {
            CheckType(target);
            if (StoredType.IsValueType) {
                throw new InvalidOperationException("reference type expected");
            }

            MapStateToReferenceTarget(target);
        }

        /// <summary>
        /// Takes the target by ref because a value type or string cannot be changed in place: the
        /// held object replaces the variable. It throws if MapStateFromSource never ran and
        /// _storedObject is still null.
        /// </summary>
        public void MapStateToValueTarget(ref object target) {
            CheckType(target);

            if (StoredType.IsValueType || StoredType == typeof(string)) {
                if (_storedObject != null) {
                    target = _storedObject;
                }
                else {
                    throw new InvalidOperationException("stored object is null");
                }
            }
            else {
                throw new InvalidOperationException("value type expected");
            }
        }

        /// <summary>
        /// Iterates the target's runtime type, so properties found only on a subclass have nothing
        /// stored and are left alone. Nested paths are tried in order: build a fresh object into a
        /// null writable property, restore into an existing object of the exact stored type, or
        /// replace list elements. If none applies, the kept PropertyCollection value is written,
        /// sharing the source's reference.
        /// </summary>
        private void MapStateToReferenceTarget(object target) {
            foreach (PropertyInfo property in target.GetType().GetProperties()) {
                if (NestedConfigs != null && NestedConfigs.ContainsKey(property.Name)) {
                    object propertyValue = property.GetValue(target, null);
                    // A null target property, as in a fresh instance, gets its own restored object
                    // instead of the source's.
                    if (propertyValue == null && property.CanWrite && NestedConfigs[property.Name].StoredType.GetConstructor(Type.EmptyTypes) != null) {
                        property.SetValue(target, NestedConfigs[property.Name].CreateRestoredTarget(), null);
                        continue;
                    }
                    // Needs a non-null value of exactly the type recorded at save time; a derived
                    // or different object falls through to the list or plain-value paths.
                    if (NestedConfigs[property.Name].RestorableAsNested(propertyValue)) {
                        NestedConfigs[property.Name].MapStateToTarget(propertyValue);
                        continue;
                    }
                    // If we cant restore into the property value 
                    // we may still be able to restore the elements of it, 
                    // according to the StorableIListConfig
                    if (NestedConfigs[property.Name] is StorableIListConfig) {
                        StorableIListConfig storableIListConfig = NestedConfigs[property.Name] as StorableIListConfig;
                        if (storableIListConfig.CanReplaceElements(propertyValue)) {
                            storableIListConfig.ReplaceElements(propertyValue);
                            continue;
                        }
                    }
                }

                if (PropertyCollection.ContainsKey(property.Name) && property.CanWrite) {
                    RestorePropertyToTarget(property, target);
                }
            }
        }

        /// <summary>
        /// Returns whether the <paramref name="target"/> could be used as restoration target for
        /// the current object to be restored as a nested object.
        /// Derived types may override this behavior.
        /// </summary>
        /// <param name="target">
        ///     The object to check whether it
        ///     can be restored with the data in this object
        /// </param>
        /// <returns>
        ///     <see langword="true" /> if it is not <see langword="null" />, is exactly of the stored type
        ///     and the stored type is a reference type other than string, false other wise.
        /// </returns>
        protected virtual bool RestorableAsNested(object target) {
            return target != null && StoredType == target.GetType() && !StoredType.IsValueType && StoredType != typeof(string);
        }

        /// <summary>
        /// Builds a fresh StoredType through its parameterless constructor (an empty string for a
        /// string) and fills it with the stored state.
        /// </summary>
        public object CreateRestoredTarget() {
            // For a string, CreateStoredType gives string.Empty, which passes CheckType and is
            // then replaced by the held string; other value types are replaced the same way.
            // Reference types need a public parameterless constructor for
            // Activator.CreateInstance.
            object target = CreateStoredType();
            if (target.GetType().IsValueType || target is string) {
                MapStateToValueTarget(ref target);
            }
            else {
                MapStateToTarget(target);
            }
            return target;
        }

        #endregion //public methods


        #region private members and private functions 
        /// <summary>
        /// Set only for value types and strings; stays null for reference-type configs.
        /// </summary>
        private object _storedObject;

        private readonly WriteOnce<Type> _storedType = new WriteOnce<Type>();

        /// <summary>
        /// Leaves PropertyCollection and NestedConfigs null; MapStateFromSource creates the
        /// dictionary and SaveProperty creates the nested collection only when a recursive value
        /// turns up.
        /// </summary>
        public StorableConfig(Type storedType) {
            _storedType.Value = storedType;
        }

        /// <summary>
        /// Creates empty collections but no StoredType, which must be set before CheckType or any
        /// mapping can work.
        /// </summary>
        public StorableConfig() {
            PropertyCollection = new PropertyValueDictionary();
            NestedConfigs = new NestedConfigCollection();
        }

        private PropertyValueDictionary PropertyCollection { get; set; }

        private NestedConfigCollection NestedConfigs { get; set; }

        /// <summary>
        /// Accepts the exact stored type or any subclass; a type that only implements an interface
        /// StoredType does not pass. A null argument throws NullReferenceException at GetType.
        /// </summary>
        private void CheckType(object source) {
            if (source.GetType() != StoredType && !source.GetType().IsSubclassOf(StoredType)) {
                throw new InvalidOperationException("Type mismatch: expected <" + StoredType + ">, received <" + source.GetType() + ">");
            }
        }

        private object CreateStoredType() {
            return StoredType == typeof(string) ? string.Empty : Activator.CreateInstance(StoredType);
        }

        public Type StoredType {
            get { return _storedType; }
            set { _storedType.Value = value; }
        }

        /// <summary>
        /// Nulls and storable types are kept only in PropertyCollection; other values also get a
        /// nested config built from the value's runtime type rather than the declared property
        /// type.
        /// </summary>
        private void SaveProperty(PropertyInfo property, object source) {
            object value = property.GetValue(source, null);
            if (value != null && PropertyStoredRecursively(property)) {
                if( NestedConfigs == null) {
                    NestedConfigs = new NestedConfigCollection();
                }

                if (value is IList) {
                    StorableIListConfig storableConfig = new StorableIListConfig(value.GetType());
                    storableConfig.MapStateFromSource((IList)value);

                    NestedConfigs[property.Name] = storableConfig;
                }
                else {
                    NestedConfigs[property.Name] = new StorableConfig(value.GetType());
                    NestedConfigs[property.Name].MapStateFromSource(value);
                }
            }
            //we keep the values even if we may restore it through nested configs.
            if (property.CanWrite) {
                // Kept alongside any nested config as the fallback for MapStateToReferenceTarget;
                // read-only properties can only be restored through nested configs.
                PropertyCollection[property.Name] = property.GetValue(source, null);
            }
        }

        /// <summary>
        /// True for anything neither marked StoreByReference nor a string or non-pointer value
        /// type, for example a List&lt;int&gt; or a class instance.
        /// </summary>
        public static bool PropertyStoredRecursively(PropertyInfo property) {
            return
                    !property.IsDefined(typeof(StoreByReferenceAttribute), true)
                    && !PropertyIsOfStorableType(property.PropertyType);
        }

        /// <summary>
        /// Checks run in order and the first match decides: hidden designer serialization, FileInfo
        /// or DirectoryInfo, NonStorablePropertyAttribute or no getter exclude the property. A
        /// writable, non-indexed string or value type is accepted at once.
        /// </summary>
        private static bool PropertyIsStorable(PropertyInfo property, object source) {
            if (property.IsDefined(typeof(DesignerSerializationVisibilityAttribute), true)) {
                foreach (object attribute in property.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), true)) {
                    if (((DesignerSerializationVisibilityAttribute)attribute).Visibility == DesignerSerializationVisibility.Hidden) {
                        return false;
                    }
                }
            }

            if (property.PropertyType == typeof(FileInfo) || property.PropertyType == typeof(DirectoryInfo)) {
                return false;
            }

            if (property.IsDefined(typeof(NonStorablePropertyAttribute), true) || !property.CanRead) {
                return false;
            }
            if (PropertyIsOfStorableType(property.PropertyType) && property.CanWrite && property.GetIndexParameters().Length == 0) {
                return true;
            }

            if (property.PropertyType.IsArray) {
                // An array counts as storable once any one element is storable; a null array
                // does not.
                return PropertyIsStorableArray(property, source);
            }
            else {
                // Indexed properties cannot be read without arguments, so they are never stored.
                if (property.GetIndexParameters().Length != 0) {
                    return false;
                }

                if (PropertyStoredRecursively(property)) {
                    // Looping values are dropped before ItemHasStorableProperties would walk into
                    // them. A null value is accepted, so null is kept and later written back over
                    // a non-null target value.
                    if (new RecursionChecker(property.GetValue(source, null)).HasLoop) {
                        return false;
                    }

                    object porpertyValue = property.GetValue(source, null);

                    return
                        porpertyValue == null
                        || ItemIsStorableIList(porpertyValue)
                        || ItemHasStorableProperties(porpertyValue);
                }
                else {
                    // Reached for StoreByReference properties and for read-only strings or value
                    // types; only the latter get the loop check, and otherwise the property is
                    // accepted.
                    object porpertyValue = property.GetValue(source, null);
                    if (!property.IsDefined(typeof(StoreByReferenceAttribute), true)
                        && new RecursionChecker(porpertyValue).HasLoop) {
                        return false;
                    }
                    else {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Shared with PropertyIsStorable and ItemIsStorable, so these checks recurse into nested
        /// values; one storable property or list element is enough. Unlike in PropertyIsStorable, a
        /// null value gives false here.
        /// </summary>
        private static bool ItemHasStorableProperties(object porpertyValue) {
            if (porpertyValue == null) {
                return false;
            }
            if (ItemIsStorableIList(porpertyValue)) {
                return true;
            }
            PropertyInfo[] properties = porpertyValue.GetType().GetProperties();
            if (properties.Length != 0) {
                foreach (PropertyInfo innerProperty in properties) {
                    if (PropertyIsStorable(innerProperty, porpertyValue)) {
                        return true;
                    }
                }
            }

            return false;
        }

        private static bool PropertyIsStorableArray(PropertyInfo property, object source) {
            if (property.PropertyType.IsArray) {
                // Elements go through ItemIsStorable, so nulls are ignored: new object[] { null, 3
                // } counts as storable because of the 3.
                foreach (object item in (Array)property.GetValue(source, null) ?? Array.Empty<object>()) {
                    if (ItemIsStorable(item)){
                        return true;
                    }
                }
                return false;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Example: a List&lt;string&gt; holding null and "a" is storable because of "a"; an empty
        /// list, an all-null list or a non-list is not.
        /// </summary>
        private static bool ItemIsStorableIList(object item) {
            if (item == null) {
                return false;
            }

            IList list;

            if (item is IList) {
                list = item as IList;
            }
            else {
                return false;
            }

            foreach (object listItem in list) {
                if(ItemIsStorable(listItem)) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Decided on the runtime type: a boxed int or a string is storable directly, any other
        /// object only if it is a storable list or has a storable property.
        /// </summary>
        public static bool ItemIsStorable(object item) {
            if (item == null) {
                return false;
            }
            if (PropertyIsOfStorableType(item.GetType())) {
                return true;
            }
            else{ 
                return ItemHasStorableProperties(item); 
            }
        }

        /// <summary>
        /// Strings and value types other than IntPtr and UIntPtr, so int, DateTime and enums
        /// qualify while List&lt;int&gt; does not.
        /// </summary>
        private static bool PropertyIsOfStorableType(Type type) {
            if (type == typeof(string)) {
                return true;
            }
            return
                (type.IsValueType || type.IsPrimitive)
                && (
                    type != typeof(UIntPtr)
                    && type != typeof(IntPtr)
                 );
            
        }

        /// <summary>
        /// Equals compares boxed values with their types: [DefaultValue(0)] on an int holding 0
        /// matches and the property is skipped, but on a double holding 0.0 the boxed int 0 does
        /// not equal 0.0, so the value is saved. A null default never matches.
        /// </summary>
        private bool PropertyHasDefaultValue(PropertyInfo property, object source) {
            if (property.IsDefined(typeof(DefaultValueAttribute), true)) {
                foreach (object attribute in property.GetCustomAttributes(typeof(DefaultValueAttribute), true)) {
                    object defaultValue = (attribute as DefaultValueAttribute).Value;
                    object propertyValue = property.GetValue(source, null);
                    if (defaultValue != null && defaultValue.Equals(propertyValue)) {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Writes only when the target's Equals says the values differ: a null target with a stored
        /// value is set, a non-null target with a stored null is set to null, and equal values or
        /// two nulls leave the setter uncalled.
        /// </summary>
        private void RestorePropertyToTarget(PropertyInfo property, object target) {
            object targetPropertyValue = property.GetValue(target, null);
            object storedValue = PropertyCollection[property.Name];
            if (
                    (targetPropertyValue == null && storedValue != null)
                ||
                    (
                        targetPropertyValue != null
                        && !targetPropertyValue.Equals(storedValue)
                    )
                ) {
                property.SetValue(target, PropertyCollection[property.Name], null);
            }
        }
        #endregion //private functions and function parameters
    }
}
