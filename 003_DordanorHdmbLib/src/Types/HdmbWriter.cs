/*
 * Writes an object model into an HDMB document by reading its public properties and the Hdmb
 * attributes placed on them. Register must run first: it finds or creates the document type and
 * the component, keeps their groups in the private fields, registers the values, tables, table
 * groups and parts sections the attributes describe, and then writes the static values once. Each
 * later WriteResults call adds one iteration to the component and writes the model's dynamic
 * values into it. Registration and writing walk the model the same way: OutputRelevant properties
 * are descended into, and each attribute's output type selects the target group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Dordanor.HdmbLib.Atrributes;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.Translation;

namespace Dordanor.HdmbLib.Types
{
    public class HdmbWriter
    {
        #region Protected fields

        /// <summary>
        /// Root of the model that is walked; when a recursive call gets no data object, it falls
        /// back to this object.
        /// </summary>
        protected object Data;
        /// <summary>
        /// Passed to the document only when Register has to create a new type.
        /// </summary>
        protected IMultilingualDictionary MultilingualDictionary;
        /// <summary>
        /// May be null, since the constructor does not check it; Register assigns it to the type on
        /// every call.
        /// </summary>
        protected Icon Icon;

        protected IHdmbDocument HdmbDocument;

        #endregion

        #region Private fields

        /// <summary>
        /// Type-level group for Static values, taken from the type's StaticValues in Register.
        /// GetRegistrationGroup returns it when no explicit group is given.
        /// </summary>
        private IHdmbGroup _staticRegistrationGroup;
        /// <summary>
        /// Type-level group for Dynamic values, which is also the fallback in GetRegistrationGroup
        /// for any output type not matched earlier.
        /// </summary>
        private IHdmbGroup _dynamicRegistrationGroup;
        /// <summary>
        /// Instance group used both to register StaticInstanceSpecific items and, cast to a value
        /// group, to write them in GetWritingGroup.
        /// </summary>
        private IHdmbGroup _staticInstanceGroup;
        /// <summary>
        /// Component-level dynamic group, read through the component's IHdmbType view; used only to
        /// register DynamicInstanceSpecific items.
        /// </summary>
        private IHdmbGroup _dynamicInstanceRegistrationGroup;
        /// <summary>
        /// Write target for Static values, and the group that Register passes to both
        /// OutputStaticValues calls.
        /// </summary>
        private IHdmbValueGroup _staticValueGroup;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new HdmbWriter.
        /// </summary>
        /// <param name="hdmbDocument">The HDMB document.</param>
        /// <param name="objectToWrite">The object that should be output.</param>
        /// <param name="multilingualDictionary">A dictionary, holding the translations.</param>
        /// <param name="icon">An icon.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public HdmbWriter(IHdmbDocument hdmbDocument, object objectToWrite, IMultilingualDictionary multilingualDictionary, Icon icon)
        {
            // The icon is the only argument that isn't checked here; the other three must be
            // non-null because later calls use them without checks.
            if (hdmbDocument == null)
            {
                throw new ArgumentNullException(nameof(hdmbDocument));
            }
            if (objectToWrite == null)
            {
                throw new ArgumentNullException(nameof(objectToWrite));
            }
            if (multilingualDictionary == null)
            {
                throw new ArgumentNullException(nameof(multilingualDictionary));
            }

            HdmbDocument = hdmbDocument;
            Data = objectToWrite;
            MultilingualDictionary = multilingualDictionary;
            Icon = icon;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// This method is used to register a new type and Id.
        /// </summary>
        /// <param name="componentType">Type that should be used for registration.</param>
        /// <param name="componentId">Id that should be used for registration.</param>
        public void Register(string componentType, string componentId)
        {
            // Reuses an existing type with this id, so registering a second instance of the same
            // component type does not create the type again.
            var typeExists = HdmbDocument.TypeExists(componentType);
            HdmbType = typeExists 
                ? HdmbDocument.GetTypeByID(componentType) 
                : HdmbDocument.RegisterType(componentType, MultilingualDictionary);

            // These two fields must be set before the following RegisterValues call, because it
            // resolves groups through GetRegistrationGroup when no group is passed.
            _staticRegistrationGroup = HdmbType.StaticValues;
            _dynamicRegistrationGroup = HdmbType.DynamicValues;
            HdmbType.Icon = Icon;

            // First pass: registers only Dynamic and Static items, so they land in the type's
            // groups.
            RegisterValues(TypeSpecificOuputCollection);

            // Components are looked up by id like types, so a repeated Register with the same id
            // reuses the component.
            HdmbComponent = HdmbDocument.ComponentExists(componentId) 
                ? HdmbDocument.GetComponentByID(componentId) 
                : HdmbDocument.CreateComponent(componentType, componentId);
            _staticValueGroup = HdmbComponent.GetStaticVal();
            _staticInstanceGroup = HdmbComponent.GetStaticVal();
            _dynamicInstanceRegistrationGroup = ((IHdmbType)HdmbComponent).DynamicValues;

            // Second pass, run only after the instance groups above are set: registers
            // DynamicInstanceSpecific and StaticInstanceSpecific items.
            RegisterValues(InstanceSpecificOuputCollection);

            // Static values are written once at registration time. WriteResults later skips both
            // static output types.
            OutputStaticValues(HdmbOutputType.Static, _staticValueGroup);
            OutputStaticValues(HdmbOutputType.StaticInstanceSpecific, _staticValueGroup);
        }

        /// <summary>
        /// This method is used to write the results.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Registration is required.</exception>
        public void WriteResults()
        {
            // HdmbComponent is only set by Register, so this guard enforces the required call
            // order.
            if (HdmbComponent == null)
            {
                throw new InvalidOperationException("Registration is required.");
            }

            // The new iteration is needed before writing, because dynamic values without an
            // explicit group go to the component's save iteration in GetWritingGroup.
            HdmbComponent.AddIteration();

            OutputDynamicValues();
        }

        #endregion

        #region Private methods, Registrations

        /// <summary>
        /// Set by Register to the found or newly registered document type.
        /// </summary>
        protected IHdmbType HdmbType { get; set; }

        /// <summary>
        /// Null until Register runs; WriteResults and GetWritingGroup depend on it.
        /// </summary>
        protected IHdmbComponent HdmbComponent { get; set; }

        /// <summary>
        /// Walks the public properties of data, or of Data when data is null, and registers each
        /// attributed property whose output type is in outputTypes. The checks run in a fixed
        /// order: OutputRelevant, parts, table group, table, and then plain output attributes, so a
        /// property is handled by the first kind that matches. A null group lets each item choose
        /// its own group from its output type.
        /// </summary>
        private void RegisterValues(
            ICollection<HdmbOutputType> outputTypes, 
            IHdmbGroup group = null, 
            object data = null
            )
        {
            var componentModel = data ?? Data;

            foreach(var propertyInfo in GetProperties(data ?? Data))
            {
                if (IsOutputRelevant(propertyInfo))
                {
                    var value = propertyInfo.GetValue(componentModel);
                    if (value != null)
                    {
                        // Descends into a nested model object with the same output types and
                        // group. A null nested value is skipped, so its attributes register
                        // nothing.
                        RegisterValues(outputTypes, group, value);
                    }
                }
                else if (IsPartsSection(propertyInfo))
                {
                    HdmbPartsAttribute outputAttribute;
                    string name;
                    object value;
                    if (TryGetPartsAttribute(propertyInfo, componentModel, out name, out outputAttribute, out value)
                        && outputTypes.Contains(outputAttribute.OutputType))
                    {
                        // Parts sections are registered even when their value is null.
                        // RegisterSubGroup then creates the named subgroup but no values.
                        RegisterSubGroup(outputTypes, name, outputAttribute, value, group);
                    }
                }
                else if (IsTableGroupSection(propertyInfo))
                {
                    var value = propertyInfo.GetValue(componentModel);
                    string name;
                    HdmbTableGroupAttribute outputAttribute;
                    if (value != null && TryGetTableGroupAttribute(propertyInfo, out name, out outputAttribute)
                        && outputTypes.Contains(outputAttribute.OutputType))
                    {
                        RegisterTableGroup(name, outputAttribute, value, group);
                    }
                }
                else if (IsTableSection(propertyInfo))
                {
                    var value = propertyInfo.GetValue(componentModel);
                    string name;
                    HdmbTableAttribute outputAttribute;
                    if (value != null && TryGetTableAttribute(propertyInfo, out name, out outputAttribute)
                        && outputTypes.Contains(outputAttribute.OutputType))
                    {
                        RegisterTable(name, outputAttribute, value, group);
                    }
                }
                else
                {
                    var outputAttributes = GetOutputAttributes(propertyInfo)
                        .Where(info => outputTypes.Contains(info.OutputAttribute.OutputType));

                    foreach (var info in outputAttributes)
                    {
                        // For a property declared as the IQuantity interface, the runtime type of
                        // the current value is registered instead, so the concrete quantity type
                        // decides the unit. A null value registers nothing for that property.
                        if (propertyInfo.PropertyType.Name == "IQuantity")
                        {
                            var value = propertyInfo.GetValue(componentModel);
                            if (value != null)
                            {
                                RegisterValue(info.Name, value.GetType(), info.OutputAttribute, group);
                            }
                        }
                        else
                        {
                            // Any other property registers with its declared type. One entry is
                            // registered for each matching HdmbOutput attribute on it.
                            RegisterValue(info.Name, info.Type, info.OutputAttribute, group);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers a subgroup named after the property or its TranslationId, and inside it one
        /// table for each dictionary entry, with the entry's key as the table name. Every table
        /// gets a table attribute copied from the group attribute, so all tables share the same
        /// output type, row count, visibility and column names. A value that isn't an IDictionary
        /// registers nothing.
        /// </summary>
        private void RegisterTableGroup(
            string name, 
            HdmbTableGroupAttribute tableGroupAttribute, 
            object value,
            IHdmbGroup group = null
            )
        {
            var componentGroup = group ?? GetRegistrationGroup(tableGroupAttribute);
            if (componentGroup != null)
            {
                var dictionaryValue = value as IDictionary;
                if (dictionaryValue != null)
                {
                    var tableGroup = componentGroup.RegisterSubGroup(name);
                    if (tableGroup != null)
                    {
                        foreach (DictionaryEntry kvp in dictionaryValue)
                        {
                            var tableName = kvp.Key as string;
                            var tableAttribute = new HdmbTableAttribute(tableName, tableGroupAttribute.OutputType, tableGroupAttribute.RowCount, tableGroupAttribute.Visibility, tableGroupAttribute.ColumnNames.ToArray()); 

                            RegisterTable(tableName, tableAttribute, kvp.Value, tableGroup);
                        }
                    }
                }
            }     
        }

        /// <summary>
        /// Registers one table with the attribute's row count and derives its columns from the
        /// list's element type. For example, a List&lt;Tuple&lt;string, double&gt;&gt; with column
        /// names "Name" and "Factor" gives a string column "Name" and a dimensionless double column
        /// "Factor". The i-th generic argument of the element type is paired with the i-th column
        /// name.
        /// </summary>
        private void RegisterTable(
            string name, 
            HdmbTableAttribute tableAttribute, 
            object subElement, 
            IHdmbGroup group = null
            )
        {
            var componentGroup = group ?? GetRegistrationGroup(tableAttribute);
            if (componentGroup != null)
            {
                var table = componentGroup.RegisterTable(name, tableAttribute.RowCount);
                var baseType = table as IHdmbBaseType;
                // The Hidden tag is added only when the registered table also implements
                // IHdmbBaseType.
                if (baseType != null && tableAttribute.Visibility == HdmbVisibility.Hidden)
                {
                    baseType.RegisterTag(HdmbVisibility.Hidden.ToString());
                }

                var list = subElement as IEnumerable;
                if (list != null)
                {
                    // Only the first generic argument of the collection type is used, so a
                    // non-generic collection or an element type with no generic arguments yields a
                    // table without columns.
                    var type = list.GetType().GenericTypeArguments.FirstOrDefault();
                    if (type != null)
                    {
                        var types = type.GenericTypeArguments;
                        int i = 0;

                        foreach (var elementType in types)
                        {
                            RegisterColumn(tableAttribute.ColumnNames[i], elementType, tableAttribute, table);
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lays out parts as subgroup name, then one subgroup per output attribute of the element
        /// properties, then one value named by each part's Id. For example, parts with Ids "A" and
        /// "B" and a Mass property with one matching attribute give name/Mass/A and name/Mass/B.
        /// Only IPartElement items count, and the first one serves as the pattern for all property
        /// shapes.
        /// </summary>
        private void RegisterSubGroup(
            ICollection<HdmbOutputType> outputTypes, 
            string name, 
            HdmbPartsAttribute partsAttribute, 
            object subElement, 
            IHdmbGroup group = null
            )
        {
            var componentGroup = group ?? GetRegistrationGroup(partsAttribute);
            if (componentGroup != null)
            {
                var subGroup = componentGroup.RegisterSubGroup(name);
                if (partsAttribute.Visibility == HdmbVisibility.Hidden)
                {
                    subGroup.RegisterTag(HdmbVisibility.Hidden.ToString());
                }

                var list = subElement as IEnumerable;
                if (list != null)
                {
                    // OfType silently drops items that are not IPartElement, so they get no
                    // values.
                    var partElements = list.OfType<IPartElement>().ToList();
                    var ids = partElements.Select(el => el.Id).ToList();

                    var elementExample = partElements.FirstOrDefault();
                    if (elementExample != null)
                    {
                        foreach (var propertyInfo in elementExample.GetType().GetProperties())
                        {
                            var outputAttributes = GetOutputAttributes(propertyInfo)
                                .Where(info => outputTypes.Contains(info.OutputAttribute.OutputType));


                            foreach (var info in outputAttributes)
                            {
                                // The subgroup is named by the attribute's TranslationId or
                                // property name, and it is created even when the id list is empty.
                                var valueGroup = subGroup.RegisterSubGroup(info.Name);

                                foreach (var id in ids)
                                {
                                    // The part Id is the value name, so RegisterValue's
                                    // DoesIDExist check collapses duplicate ids into one value.
                                    RegisterValue(id, info.Type, info.OutputAttribute, valueGroup);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private methods, Writing data

        /// <summary>
        /// Writes parts data into the same nesting that RegisterSubGroup created: the subgroup
        /// named by name, then one subgroup per output attribute, then one value per part Id.
        /// Properties are read by name from each element's runtime type. With a null
        /// hdmbValueGroup, the target comes from the parts attribute's output type through
        /// GetWritingGroup.
        /// </summary>
        private void OutputSubGroup(
            ICollection<HdmbOutputType> outputTypes,
            string name,
            HdmbPartsAttribute partsAttribute,
            IHdmbValueGroup hdmbValueGroup = null,
            object data = null
            )
        {
            var componentGroup = hdmbValueGroup ?? GetWritingGroup(partsAttribute);
            if (componentGroup != null)
            {
                var subGroup = componentGroup.GetSubGroup(name);
                var list = data as IEnumerable;
                if (list != null)
                {
                    var partElements = list.OfType<IPartElement>().ToList();
                    var ids = partElements.Select(el => el.Id).ToList();

                    var elementExample = partElements.FirstOrDefault();
                    if (elementExample != null)
                    {
                        foreach (var propertyInfo in elementExample.GetType().GetProperties())
                        {
                            var outputAttributes = GetOutputAttributes(propertyInfo)
                                .Where(info => outputTypes.Contains(info.OutputAttribute.OutputType));

                            foreach (var info in outputAttributes)
                            {
                                var group = subGroup.GetSubGroup(info.Name);
                                foreach (var id in ids)
                                {
                                    var currentId = id;
                                    // The element is searched by Id, so when Ids repeat, each of
                                    // them writes the value of the first element with that Id.
                                    var value = partElements.FirstOrDefault(el => el.Id == currentId);
                                    if (value != null)
                                    {
                                        var readValue = value.GetType().GetProperty(propertyInfo.Name).GetValue(value);
                                        SetValue(id, info.Type, readValue, info.OutputAttribute, group);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers one named scalar value in group, or in the group chosen by the attribute's
        /// output type when group is null. Only string, bool and IQuantity types are accepted; any
        /// other type throws ArgumentException. A name that already exists in the group is left
        /// unchanged, so repeated registration on a reused type or component adds nothing.
        /// </summary>
        private void RegisterValue(
            string name,
            Type type,
            HdmbOutputAttribute outputAttribute,
            IHdmbGroup group = null
            )
        {
            var componentGroup = group ?? GetRegistrationGroup(outputAttribute);
            if (componentGroup != null)
            {
                if (type == typeof(string))
                {
                    if (!componentGroup.DoesIDExist(name))
                    {
                        var baseType = componentGroup.RegisterStringValue(name, 256);
                        if (outputAttribute.Visibility == HdmbVisibility.Hidden)
                        {
                            baseType.RegisterTag(HdmbVisibility.Hidden.ToString());
                        }
                    }
                }
                else if (type == typeof(bool))
                {
                    if (!componentGroup.DoesIDExist(name))
                    {
                        var baseType = componentGroup.RegisterBoolValue(name);
                        if (outputAttribute.Visibility == HdmbVisibility.Hidden)
                        {
                            baseType.RegisterTag(HdmbVisibility.Hidden.ToString());
                        }
                    }
                }
                else if (type.GetInterface("IQuantity") != null)
                {
                    // The display unit comes from the concrete quantity type, which is why callers
                    // pass the runtime type for IQuantity-declared properties.
                    var unit = Net.Physics.Units.UnitProvider.Default.GetDisplayUnit(type);

                    if (!componentGroup.DoesIDExist(name))
                    {
                        // Unlike strings and bools, float values get their unit metadata set
                        // instead of a Hidden tag, so the Visibility setting is not applied here.
                        var baseTypeValue = componentGroup.RegisterFloatValue(name, unit) as IHdmbBaseTypeValue;
                        SetOutputValueAttributes(baseTypeValue, type, outputAttribute);
                    }
                }
                else
                {
                    throw new ArgumentException("The given type is unknown.");
                }
            }
        }

        /// <summary>
        /// Adds one column to a registered table, chosen by the column's element type: string,
        /// IQuantity as float with its display unit, or double with the Dimensionless display unit.
        /// Any other type throws. A null table skips the column silently. The Hidden tag follows
        /// the table's visibility, so all columns of a hidden table are tagged.
        /// </summary>
        private void RegisterColumn(
            string name,
            Type type,
            HdmbTableAttribute tableAttribute,
            IHdmbTable table
            )
        {
            if (table != null)
            {
                IHdmbBaseType baseType;
                if (type == typeof(string))
                {
                    baseType = table.RegisterStringColumn(name, 256);
                }
                else if (type.GetInterface("IQuantity") != null)
                {
                    var unit = Net.Physics.Units.UnitProvider.Default.GetDisplayUnit(type);
                    baseType = table.RegisterFloatColumn(name, unit);
                }
                else if (type == typeof(double))
                {
                    var unit = Net.Physics.Units.UnitProvider.Default.GetDisplayUnit(typeof(Net.Physics.Units.Dimensionless));
                    baseType = table.RegisterDoubleColumn(name, unit);
                }
                else
                {
                    throw new ArgumentException("The given type is unknown.");
                }
                if (tableAttribute.Visibility == HdmbVisibility.Hidden)
                {
                    baseType.RegisterTag(HdmbVisibility.Hidden.ToString());
                }
            }
        }

        /// <summary>
        /// Stores the quantity type's simple name as the unit group, together with the attribute's
        /// two context values in their ToString form.
        /// </summary>
        private void SetOutputValueAttributes(
            IHdmbBaseTypeValue baseTypeValue,
            Type type,
            HdmbOutputAttribute outputAttribute
            )
        {
            baseTypeValue.UnitGroup = type.Name;
            baseTypeValue.UnitInfo1 = outputAttribute.HxContext.ToString();
            baseTypeValue.UnitInfo2 = outputAttribute.ValueContext.ToString();
        }


        /// <summary>
        /// Entry used by WriteResults: no group, so each value goes where GetWritingGroup sends it,
        /// starting from the root model Data.
        /// </summary>
        protected void OutputDynamicValues()
        {
            OutputDynamicValues(null, null);
        }

        protected void OutputDynamicValues(IHdmbValueGroup hdmbValueGroup)
        {
            OutputDynamicValues(hdmbValueGroup, null);
        }

        /// <summary>
        /// Writes the current values of every property whose output type is neither Static nor
        /// StaticInstanceSpecific, descending into OutputRelevant properties with the same group.
        /// When hdmbValueGroup is null, each value's target comes from its attribute, which for
        /// dynamic types is the component's save iteration.
        /// </summary>
        protected void OutputDynamicValues(IHdmbValueGroup hdmbValueGroup, object data)
        {
            var componentModel = data ?? Data;

            foreach (var propertyInfo in GetProperties(componentModel))
            {
                if (IsOutputRelevant(propertyInfo))
                {
                    var value = propertyInfo.GetValue(componentModel);
                    if (value != null)
                    {
                        OutputDynamicValues(hdmbValueGroup, value);
                    }
                }
                else if (IsPartsSection(propertyInfo))
                {
                    HdmbPartsAttribute outputAttribute;
                    string name;
                    object value;
                    if (TryGetPartsAttribute(propertyInfo, componentModel, out name, out outputAttribute, out value))
                    {
                        // Parts sections declared as Dynamic are written with the type-specific
                        // output types, and all others with the instance-specific output types.
                        var partsOutputTypes = outputAttribute.OutputType == HdmbOutputType.Dynamic
                            ? TypeSpecificOuputCollection
                            : InstanceSpecificOuputCollection;
                        OutputSubGroup(partsOutputTypes, name, outputAttribute, hdmbValueGroup, value);
                    }
                }
                else
                {
                    var outputAttributes = GetOutputAttributes(propertyInfo);
                    foreach (var info in outputAttributes)
                    {
                        if (info.OutputAttribute.OutputType != HdmbOutputType.Static 
                            && info.OutputAttribute.OutputType != HdmbOutputType.StaticInstanceSpecific)
                        {
                            if (propertyInfo.PropertyType.Name == "IQuantity")
                            {
                                var value = propertyInfo.GetValue(componentModel);
                                if (value != null)
                                {
                                    // As in registration, the runtime type of the value decides
                                    // how an IQuantity-declared property is written.
                                    SetValue(info.Name, value.GetType(), propertyInfo.GetValue(componentModel), info.OutputAttribute, hdmbValueGroup);
                                }
                            }
                            else
                            {
                                SetValue(info.Name, info.Type, propertyInfo.GetValue(componentModel), info.OutputAttribute, hdmbValueGroup);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one value by type: a string is written only when it is non-null, a bool only when
        /// the value really is a bool, and an IQuantity as its numeric value narrowed to float, for
        /// example 2.5 as 2.5f. Other combinations throw ArgumentException. The value name must
        /// match a name registered earlier in the target group.
        /// </summary>
        private void SetValue(
            string name,
            Type type,
            object value,
            HdmbOutputAttribute outputAttribute,
            IHdmbValueGroup hdmbValueGroup = null
            )
        {
            var componentGroup = hdmbValueGroup ?? GetWritingGroup(outputAttribute);

            if (type == typeof(string))
            {
                if (value != null)
                {
                    componentGroup.SetStringValue(name, (string)value);
                }
            }
            else if (type == typeof(bool) && value is bool)
            {
                componentGroup.SetBoolValue(name, (bool)value);
            }
            else if (type.GetInterface("IQuantity") != null && value.GetType().GetInterface("IQuantity") != null)
            {
                var readValue = (Net.Physics.Units.IQuantity)value;
                var floatValue = Convert.ToSingle(readValue.Value);

                componentGroup.SetFloatValue(name, floatValue);
            }
            else
            {
                throw new ArgumentException("The given type is unknown.");
            }
        }

        /// <summary>
        /// Convenience overload that starts from the root model Data.
        /// </summary>
        protected void OutputStaticValues(
            HdmbOutputType type, 
            IHdmbValueGroup hdmbValueGroup
            )
        {
            OutputStaticValues(type, hdmbValueGroup, null);
        }

        /// <summary>
        /// Writes only the items whose output type equals type exactly, including parts, table
        /// groups and tables, into hdmbValueGroup, descending into OutputRelevant properties. A
        /// null group writes nothing at all, because there is no fallback to GetWritingGroup here.
        /// </summary>
        protected void OutputStaticValues(
            HdmbOutputType type,
            IHdmbValueGroup hdmbValueGroup,
            object data
            )
        {
            if (hdmbValueGroup != null)
            {
                var componentModel = data ?? Data;

                foreach (var propertyInfo in GetProperties(componentModel))
                {
                    if (IsOutputRelevant(propertyInfo))
                    {
                        var value = propertyInfo.GetValue(componentModel);
                        if (value != null)
                        {
                            OutputStaticValues(type, hdmbValueGroup, value);
                        }
                    }
                    else if (IsPartsSection(propertyInfo))
                    {
                        HdmbPartsAttribute outputAttribute;
                        string name;
                        object value;
                        if (TryGetPartsAttribute(propertyInfo, componentModel, out name, out outputAttribute, out value)
                            && outputAttribute.OutputType == type)
                        {
                            // Wrapping the single type in a collection makes OutputSubGroup write
                            // only the part properties whose attributes carry this same output
                            // type.
                            OutputSubGroup(new Collection<HdmbOutputType> { type }, name, outputAttribute, hdmbValueGroup, value);
                        }
                    }
                    else if (IsTableGroupSection(propertyInfo))
                    {
                        string name;
                        HdmbTableGroupAttribute outputAttribute;
                        if (propertyInfo.GetValue(componentModel) != null 
                            && TryGetTableGroupAttribute(propertyInfo, out name, out outputAttribute) 
                            && outputAttribute.OutputType == type)
                        {
                            // The table group is looked up under the same name that
                            // RegisterTableGroup used, which is the TranslationId or else the
                            // property name.
                            SetTableGroupData(hdmbValueGroup.GetSubGroup(name), outputAttribute, propertyInfo.GetValue(componentModel));
                        }
                    }
                    else if (IsTableSection(propertyInfo))
                    {
                        string name;
                        HdmbTableAttribute outputAttribute;
                        if (propertyInfo.GetValue(componentModel) != null 
                            && TryGetTableAttribute(propertyInfo, out name, out outputAttribute) 
                            && outputAttribute.OutputType == type)
                        {
                            SetTableData(hdmbValueGroup.GetTable(name), outputAttribute, propertyInfo.GetValue(componentModel));
                        }
                    }
                    else
                    {
                        var outputAttributes = GetOutputAttributes(propertyInfo);
                        foreach (var info in outputAttributes)
                        {
                            if (info.OutputAttribute.OutputType == type)
                            {
                                SetValue(info.Name, info.Type, propertyInfo.GetValue(componentModel), info.OutputAttribute, hdmbValueGroup);
                            }
                        }
                    }
                }
            }
        }

       /// <summary>
       /// Mirrors RegisterTableGroup: each dictionary entry's key names a table in group, and the
       /// table is filled using an attribute rebuilt from the group attribute. A null group or a
       /// non-dictionary value writes nothing.
       /// </summary>
       private void SetTableGroupData(IHdmbValueGroup group, HdmbTableGroupAttribute tableGroupAttribute, object value)
        {
            if (group != null)
            {
                var dictionaryValue = value as IDictionary;
                if (dictionaryValue != null)
                {
                    foreach (DictionaryEntry kvp in dictionaryValue)
                    {
                        var tableName = kvp.Key as string;
                        var valueTable = group.GetTable(tableName);
                        var tableAttribute = new HdmbTableAttribute(tableName, tableGroupAttribute.OutputType, tableGroupAttribute.RowCount, tableGroupAttribute.Visibility, tableGroupAttribute.ColumnNames.ToArray());

                        SetTableData(valueTable, tableAttribute, kvp.Value);
                    }
                }
            }
        }

       /// <summary>
       /// Fills one row per list element, reading tuple-style properties Item1 to ItemN, where N is
       /// the attribute's column count. Item i goes to the column at index i-1. For example, a
       /// second element ("x", 3.0) writes "x" and 3.0 into row 1 of the first two columns. Item
       /// types other than string, double and IQuantity are skipped without an error.
       /// </summary>
       private void SetTableData(IHdmbValueTable valueTable, HdmbTableAttribute tableAttribute, object data)
       {
           var list = data as IEnumerable;
           if (list != null)
           {
               int numberOfColumns = tableAttribute.ColumnCount;
               int row = 0;

               foreach (var element in list)
               {
                   for (int i = 1; i <= numberOfColumns; i++)
                   {
                       var propertyName = "Item" + i;
                       var propInfo = element.GetType().GetProperty(propertyName);
                       var type = propInfo.PropertyType;
                       var value = propInfo.GetValue(element);

                       if (type == typeof(string))
                       {
                           valueTable.SetStringArrayItem(tableAttribute[i - 1], row, (string)value);
                       }
                       else if (type == typeof(double))
                       {
                           valueTable.SetDoubleArrayItem(tableAttribute[i - 1], row, (double)value);
                       }
                       else if (type.GetInterface("IQuantity") != null)
                       {
                           var readValue = (Net.Physics.Units.IQuantity)value;
                           var floatValue = Convert.ToSingle(readValue.Value);

                           valueTable.SetFloatArrayItem(tableAttribute[i - 1], row, floatValue);
                       }
                   }
                   // The row index advances for every element, even when none of its items had a
                   // supported type.
                   row++;
               }
           }
       }

        private IHdmbGroup GetRegistrationGroup(HdmbOutputAttribute outputAttribute)
        {
            return GetRegistrationGroup(outputAttribute.OutputType);
        }

        private IHdmbGroup GetRegistrationGroup(HdmbTableAttribute tableAttribute)
        {
            return GetRegistrationGroup(tableAttribute.OutputType);
        }

        private IHdmbGroup GetRegistrationGroup(HdmbTableGroupAttribute tableGroupAttribute)
        {
            return GetRegistrationGroup(tableGroupAttribute.OutputType);
        }

        private IHdmbGroup GetRegistrationGroup(HdmbPartsAttribute partsAttribute)
        {
            return GetRegistrationGroup(partsAttribute.OutputType);
        }

        /// <summary>
        /// Maps an output type to a registration group: StaticInstanceSpecific to the instance
        /// static group, DynamicInstanceSpecific to the component's dynamic group, Static to the
        /// type's static group, and anything else to the type's dynamic group.
        /// </summary>
        private IHdmbGroup GetRegistrationGroup(HdmbOutputType outputType)
        {
            if (outputType == HdmbOutputType.DynamicInstanceSpecific || outputType == HdmbOutputType.StaticInstanceSpecific)
            {
                return outputType ==HdmbOutputType.StaticInstanceSpecific 
                    ? _staticInstanceGroup : _dynamicInstanceRegistrationGroup;
            }
            return outputType == HdmbOutputType.Static 
                ? _staticRegistrationGroup : _dynamicRegistrationGroup;
        }

        /// <summary>
        /// Static values go to the component's static value group and StaticInstanceSpecific values
        /// to the instance group viewed as a value group. Every other type goes to the current save
        /// iteration, so WriteResults must add an iteration before it writes.
        /// </summary>
        private IHdmbValueGroup GetWritingGroup(HdmbOutputAttribute outputAttribute)
        {
            if (outputAttribute.OutputType == HdmbOutputType.Static)
            {
                return _staticValueGroup;
            }
            if (outputAttribute.OutputType == HdmbOutputType.StaticInstanceSpecific)
            {
                return _staticInstanceGroup as IHdmbValueGroup;
            }
            return HdmbComponent.GetSaveIteration();
        }

        /// <summary>
        /// Same mapping as the HdmbOutputAttribute overload, applied to a parts attribute's output
        /// type.
        /// </summary>
        private IHdmbValueGroup GetWritingGroup(HdmbPartsAttribute partsAttribute)
        {
            if (partsAttribute.OutputType == HdmbOutputType.Static)
            {
                return _staticValueGroup;
            }
            if (partsAttribute.OutputType == HdmbOutputType.StaticInstanceSpecific)
            {
                return _staticInstanceGroup as IHdmbValueGroup;
            }
            return HdmbComponent.GetSaveIteration();
        }

        private bool IsPartsSection(PropertyInfo target)
        {
            return target != null && target.GetCustomAttribute<HdmbPartsAttribute>() != null;
        }

        /// <summary>
        /// A property that also carries a table group attribute does not count as a table here, so
        /// the table group handling wins.
        /// </summary>
        private bool IsTableSection(PropertyInfo target)
        {
            if (target != null)
            {
                var tableAttribute = target.GetCustomAttribute<HdmbTableAttribute>();
                var tableGroupAttribute = target.GetCustomAttribute<HdmbTableGroupAttribute>();
                return tableAttribute != null && tableGroupAttribute == null;
            }
            return false;
        }

        private bool IsTableGroupSection(PropertyInfo target)
        {
            return target != null && target.GetCustomAttribute<HdmbTableGroupAttribute>() != null;
        }

        private bool IsOutputRelevant(PropertyInfo target)
        {
            return target != null && target.GetCustomAttribute<OutputRelevantAttribute>() != null;
        }

        /// <summary>
        /// Returns one entry for each HdmbOutput attribute on the property. Each entry's name is
        /// the attribute's TranslationId or, when that is null, the property name, and its type is
        /// always the declared property type. A property without such attributes yields an empty
        /// list.
        /// </summary>
        private IEnumerable<HdmbOutputAttributeInformation> GetOutputAttributes(PropertyInfo target)
        {
            var list = new List<HdmbOutputAttributeInformation>();
            if (target != null)
            {
                var outputAttributes = target.GetCustomAttributes<HdmbOutputAttribute>();
                list.AddRange(outputAttributes.Select(
                    attribute => new HdmbOutputAttributeInformation
                    {
                        Type = target.PropertyType,
                        OutputAttribute = attribute,
                        Name = attribute.TranslationId ?? target.Name
                    }));
            }

            return list;
        }

        /// <summary>
        /// Unlike the table lookups, a parts section is always named by its property name, and its
        /// value is read from parent here. The value may be null.
        /// </summary>
        private bool TryGetPartsAttribute(PropertyInfo target, object parent, out string name, out HdmbPartsAttribute partsAttribute,
            out object subElement)
        {
            partsAttribute = null;
            name = null;
            subElement = null;
            if (target != null)
            {
                partsAttribute = target.GetCustomAttribute<HdmbPartsAttribute>();
                if (partsAttribute != null)
                {
                    name = target.Name;
                    subElement = target.GetValue(parent);

                    return true;
                }
            }
            return false;
        }

        private bool TryGetTableAttribute(PropertyInfo target, out string name, out HdmbTableAttribute tableAttribute)
        {
            tableAttribute = null;
            name = null;
            if (target != null)
            {
                tableAttribute = target.GetCustomAttribute<HdmbTableAttribute>();
                if (tableAttribute != null)
                {
                    name = tableAttribute.TranslationId ?? target.Name;
                    return true;
                }
            }
            return false;
        }

        private bool TryGetTableGroupAttribute(PropertyInfo target, out string name, out HdmbTableGroupAttribute tableGroupAttribute)
        {
            tableGroupAttribute = null;
            name = null;
            if (target != null)
            {
                tableGroupAttribute = target.GetCustomAttribute<HdmbTableGroupAttribute>();
                if (tableGroupAttribute != null)
                {
                    name = tableGroupAttribute.TranslationId ?? target.Name;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the public properties of the model's runtime type, excluding indexers, since
        /// GetValue is called later without index arguments.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetProperties(object componentModel)
        {
            return componentModel
                .GetType().
                GetProperties() // Get properties
                .Select(propertyInfo => new
                {
                    // Get their index parameters
                    propertyInfo = propertyInfo,
                    indexerParameters = propertyInfo.GetIndexParameters()
                }).Where(c => c.indexerParameters.Length == 0) // Index parameters needed to exclude indexers
                .Select(c => c.propertyInfo);
        }

        /// <summary>
        /// Output types handled at type level: Dynamic and Static. A new collection is returned on
        /// each access.
        /// </summary>
        private ICollection<HdmbOutputType> TypeSpecificOuputCollection
        {
            get
            {
                return new Collection<HdmbOutputType>
                {
                    HdmbOutputType.Dynamic,
                    HdmbOutputType.Static
                };
            }
        }

        /// <summary>
        /// Output types handled at component level: DynamicInstanceSpecific and
        /// StaticInstanceSpecific.
        /// </summary>
        private ICollection<HdmbOutputType> InstanceSpecificOuputCollection
        {
            get
            {
                return new Collection<HdmbOutputType>
                {
                    HdmbOutputType.DynamicInstanceSpecific,
                    HdmbOutputType.StaticInstanceSpecific
                };
            }
        }

        #endregion
    }
}
