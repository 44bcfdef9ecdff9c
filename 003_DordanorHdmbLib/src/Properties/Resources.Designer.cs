namespace Dordanor.HdmbLib.Properties {
    using System;
    
    
    /// <summary>
    ///  Strongly typed resources class. Provides localized access to strings.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///  Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dordanor.HdmbLib.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Overrides the current thread's CurrentUICulture property for all
        ///  resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Array has not the same dimensions as the file!.
        /// </summary>
        internal static string ArrayDimensionError {
            get {
                return ResourceManager.GetString("ArrayDimensionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Array can not be cast to long!.
        /// </summary>
        internal static string ArrayToLong {
            get {
                return ResourceManager.GetString("ArrayToLong", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Array can not be cast to short!.
        /// </summary>
        internal static string ArrayToShort {
            get {
                return ResourceManager.GetString("ArrayToShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to bool.
        /// </summary>
        internal static string BoolValue {
            get {
                return ResourceManager.GetString("BoolValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Cannot construct HDMB.Net Main Library Message!.
        /// </summary>
        internal static string CannotConstructMessage {
            get {
                return ResourceManager.GetString("CannotConstructMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Columns.
        /// </summary>
        internal static string Columns {
            get {
                return ResourceManager.GetString("Columns", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Component.
        /// </summary>
        internal static string Component {
            get {
                return ResourceManager.GetString("Component", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to ComponentID.
        /// </summary>
        internal static string ComponentID {
            get {
                return ResourceManager.GetString("ComponentID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to hdm.
        /// </summary>
        internal static string DataFileExtension {
            get {
                return ResourceManager.GetString("DataFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to DataPool.
        /// </summary>
        internal static string DataPool {
            get {
                return ResourceManager.GetString("DataPool", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to VELLELIO.LAB.DataType.
        /// </summary>
        internal static string DataRelationShipTypeDyn {
            get {
                return ResourceManager.GetString("DataRelationShipTypeDyn", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to VELLELIO.LAB.DataType.Static.
        /// </summary>
        internal static string DataRelationShipTypeStat {
            get {
                return ResourceManager.GetString("DataRelationShipTypeStat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to yyyy-MM-dd HH\:mm\:ss.
        /// </summary>
        internal static string DateFormat {
            get {
                return ResourceManager.GetString("DateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to DateTime.
        /// </summary>
        internal static string DateValue {
            get {
                return ResourceManager.GetString("DateValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to de.
        /// </summary>
        internal static string DE {
            get {
                return ResourceManager.GetString("DE", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to en.
        /// </summary>
        internal static string DefaultLanguage {
            get {
                return ResourceManager.GetString("DefaultLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to empty.
        /// </summary>
        internal static string DefaultTableString {
            get {
                return ResourceManager.GetString("DefaultTableString", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to n.a.
        /// </summary>
        internal static string DefaultTranslation {
            get {
                return ResourceManager.GetString("DefaultTranslation", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to double[].
        /// </summary>
        internal static string DoubleArray {
            get {
                return ResourceManager.GetString("DoubleArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to double.
        /// </summary>
        internal static string DoubleValue {
            get {
                return ResourceManager.GetString("DoubleValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to __UserInformation__.
        /// </summary>
        internal static string DynamicGroupID {
            get {
                return ResourceManager.GetString("DynamicGroupID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Empty ID is not allowed!.
        /// </summary>
        internal static string EmptyIDNotAllowed {
            get {
                return ResourceManager.GetString("EmptyIDNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to en.
        /// </summary>
        internal static string EN {
            get {
                return ResourceManager.GetString("EN", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to utf-8.
        /// </summary>
        internal static string Encoding {
            get {
                return ResourceManager.GetString("Encoding", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Index of positional argument out of range!.
        /// </summary>
        internal static string ErrArrayOutOfRangeInArray {
            get {
                return ResourceManager.GetString("ErrArrayOutOfRangeInArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Index of group type argument out of range!.
        /// </summary>
        internal static string ErrArrayOutOfRangeInGroup {
            get {
                return ResourceManager.GetString("ErrArrayOutOfRangeInGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Index of linear table row argument out of range!.
        /// </summary>
        internal static string ErrArrayOutOfRangeInTable {
            get {
                return ResourceManager.GetString("ErrArrayOutOfRangeInTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Can not open package!.
        /// </summary>
        internal static string ErrCannotOpenPackage {
            get {
                return ResourceManager.GetString("ErrCannotOpenPackage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Failed to load HDMB system document..
        /// </summary>
        internal static string ErrFailedToLoad {
            get {
                return ResourceManager.GetString("ErrFailedToLoad", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Failed to save HDMB system document..
        /// </summary>
        internal static string ErrFailedToSave {
            get {
                return ResourceManager.GetString("ErrFailedToSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Addressed column does not exist! Remaining values for the table are dropped!.
        /// </summary>
        internal static string ErrorColIDNotExists {
            get {
                return ResourceManager.GetString("ErrorColIDNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Addressed column type ID wrong! Remaining values are dropped from this column!.
        /// </summary>
        internal static string ErrorColIDWithType {
            get {
                return ResourceManager.GetString("ErrorColIDWithType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Component already exists! Cannot Add -&gt; Throw Exception!.
        /// </summary>
        internal static string ErrorComponentExists {
            get {
                return ResourceManager.GetString("ErrorComponentExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Component does not exist! Cannot delete -&gt; skip this component!.
        /// </summary>
        internal static string ErrorComponentNotExists {
            get {
                return ResourceManager.GetString("ErrorComponentNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid component ID! Remaining values are dropped from this component!.
        /// </summary>
        internal static string ErrorInvalidComponentID {
            get {
                return ResourceManager.GetString("ErrorInvalidComponentID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid function parameter set for linear table too small array!.
        /// </summary>
        internal static string ErrorInvalidParamsOnTable {
            get {
                return ResourceManager.GetString("ErrorInvalidParamsOnTable", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid function parameter set for linear table array - really to small array!.
        /// </summary>
        internal static string ErrorInvalidParamsOnTableArray {
            get {
                return ResourceManager.GetString("ErrorInvalidParamsOnTableArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Undefined base type identifer is not allowed for creating component instance data!.
        /// </summary>
        internal static string ErrorNullRefDictionary {
            get {
                return ResourceManager.GetString("ErrorNullRefDictionary", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Null parameter reference detected on method of assembly!.
        /// </summary>
        internal static string ErrorNullRefOnMethod {
            get {
                return ResourceManager.GetString("ErrorNullRefOnMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Wrong or invalid parameter detected on method of assembly!.
        /// </summary>
        internal static string ErrorOnMethod {
            get {
                return ResourceManager.GetString("ErrorOnMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Cannot read data for unregistered type!.
        /// </summary>
        internal static string ErrorReadComponentData {
            get {
                return ResourceManager.GetString("ErrorReadComponentData", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Cannot read components from unregistered type! Remaining components data are dropped!.
        /// </summary>
        internal static string ErrorReadComponentInfo {
            get {
                return ResourceManager.GetString("ErrorReadComponentInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Cannot read values from unregistered type! Type values is dropped!.
        /// </summary>
        internal static string ErrorReadTypeInfo {
            get {
                return ResourceManager.GetString("ErrorReadTypeInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type already exists and is flagged as locked!.
        /// </summary>
        internal static string ErrorTypeIsLocked {
            get {
                return ResourceManager.GetString("ErrorTypeIsLocked", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Unknown relationship type!.
        /// </summary>
        internal static string ExceptionNoSuchValidRelType {
            get {
                return ResourceManager.GetString("ExceptionNoSuchValidRelType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to 1.0.
        /// </summary>
        internal static string ExtTypeRelationShipType {
            get {
                return ResourceManager.GetString("ExtTypeRelationShipType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Filled Tables.
        /// </summary>
        internal static string FilledTables {
            get {
                return ResourceManager.GetString("FilledTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Filename already set!.
        /// </summary>
        internal static string FilnameAlreadySet {
            get {
                return ResourceManager.GetString("FilnameAlreadySet", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to float[].
        /// </summary>
        internal static string FloatArray {
            get {
                return ResourceManager.GetString("FloatArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to float.
        /// </summary>
        internal static string FloatValue {
            get {
                return ResourceManager.GetString("FloatValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to General.
        /// </summary>
        internal static string General {
            get {
                return ResourceManager.GetString("General", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Group.
        /// </summary>
        internal static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to en-US.
        /// </summary>
        internal static string HdmbCulture {
            get {
                return ResourceManager.GetString("HdmbCulture", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to hdml.
        /// </summary>
        internal static string HdmbFormatFileExtension {
            get {
                return ResourceManager.GetString("HdmbFormatFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to ico.
        /// </summary>
        internal static string IconExtension {
            get {
                return ResourceManager.GetString("IconExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Relation.
        /// </summary>
        internal static string IconRelationship {
            get {
                return ResourceManager.GetString("IconRelationship", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to ID.
        /// </summary>
        internal static string ID {
            get {
                return ResourceManager.GetString("ID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Index of function parameter entry is out of table or array range!.
        /// </summary>
        internal static string IndexOutOfRange {
            get {
                return ResourceManager.GetString("IndexOutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Instance.
        /// </summary>
        internal static string Instance {
            get {
                return ResourceManager.GetString("Instance", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Component type instance already present! Cloned instance is discarded!.
        /// </summary>
        internal static string InstanceAlreadyExist {
            get {
                return ResourceManager.GetString("InstanceAlreadyExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to int.
        /// </summary>
        internal static string IntegerValue {
            get {
                return ResourceManager.GetString("IntegerValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid filename!.
        /// </summary>
        internal static string InvalidFileName {
            get {
                return ResourceManager.GetString("InvalidFileName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid ID.
        /// </summary>
        internal static string InvalidID {
            get {
                return ResourceManager.GetString("InvalidID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid ID has value type.
        /// </summary>
        internal static string InvalidIDValueType {
            get {
                return ResourceManager.GetString("InvalidIDValueType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Iterations.
        /// </summary>
        internal static string Iterations {
            get {
                return ResourceManager.GetString("Iterations", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to HDMB file language not set! Change language setting in order to load this file!.
        /// </summary>
        internal static string LanguageNotSet {
            get {
                return ResourceManager.GetString("LanguageNotSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Length.
        /// </summary>
        internal static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No column found for value type of column ID!.
        /// </summary>
        internal static string LogColumnNotFound {
            get {
                return ResourceManager.GetString("LogColumnNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to The pattern for filename is not valid, the name must not end with &quot;.&quot; char!.
        /// </summary>
        internal static string LogFilenameNotValid {
            get {
                return ResourceManager.GetString("LogFilenameNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to New type named &quot;{0}&quot; registered for HDMB system!.
        /// </summary>
        internal static string LogNewTypeRegistered {
            get {
                return ResourceManager.GetString("LogNewTypeRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No valid size argument for array of type &quot;{0}&quot;!.
        /// </summary>
        internal static string LogNoValidArrayCount {
            get {
                return ResourceManager.GetString("LogNoValidArrayCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No valid function parameter set for array of linear table &quot;{0}&quot;!.
        /// </summary>
        internal static string LogNoValidParamsForTableArray {
            get {
                return ResourceManager.GetString("LogNoValidParamsForTableArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No valid size argument for linear table of type &quot;{0}&quot;!.
        /// </summary>
        internal static string LogNoValidTableCount {
            get {
                return ResourceManager.GetString("LogNoValidTableCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No valid size argument for column table or array of type &quot;{0}&quot;!.
        /// </summary>
        internal static string LogNoValidTableOrArrayCount {
            get {
                return ResourceManager.GetString("LogNoValidTableOrArrayCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Set function parameters of type &quot;{0}&quot;!.
        /// </summary>
        internal static string LogReceivedTypeValues {
            get {
                return ResourceManager.GetString("LogReceivedTypeValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Registered new column with type identifier &quot;{0}&quot; in &quot;{1}&quot;!.
        /// </summary>
        internal static string LogRegisteredColumn {
            get {
                return ResourceManager.GetString("LogRegisteredColumn", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to &quot;{0}&quot; column.
        /// </summary>
        internal static string LogRegisteredColumnIsModified {
            get {
                return ResourceManager.GetString("LogRegisteredColumnIsModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Registered new class named &quot;{0}&quot;!.
        /// </summary>
        internal static string LogRegisteredType {
            get {
                return ResourceManager.GetString("LogRegisteredType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Validated and requested type &quot;{0}&quot; info, return values!.
        /// </summary>
        internal static string LogReturnedTypeValues {
            get {
                return ResourceManager.GetString("LogReturnedTypeValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Set value is not valid or out of range!.
        /// </summary>
        internal static string LogSetValueIsNullOrNotValid {
            get {
                return ResourceManager.GetString("LogSetValueIsNullOrNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Requested type &quot;{0}&quot; already exists in database! New type is dropped!.
        /// </summary>
        internal static string LogTypeAlreadyExists {
            get {
                return ResourceManager.GetString("LogTypeAlreadyExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type identifier for desire type is null or empty!.
        /// </summary>
        internal static string LogTypeExistsEmptyOrNull {
            get {
                return ResourceManager.GetString("LogTypeExistsEmptyOrNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type identifer was null or invalid!.
        /// </summary>
        internal static string LogTypeIDNotValid {
            get {
                return ResourceManager.GetString("LogTypeIDNotValid", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type &quot;{0}&quot; is modified.
        /// </summary>
        internal static string LogTypeIsModified {
            get {
                return ResourceManager.GetString("LogTypeIsModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Lock requested type &quot;{0}&quot;!.
        /// </summary>
        internal static string LogTypeLockEmptyOrNull {
            get {
                return ResourceManager.GetString("LogTypeLockEmptyOrNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to long[].
        /// </summary>
        internal static string LongArray {
            get {
                return ResourceManager.GetString("LongArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to long.
        /// </summary>
        internal static string LongValue {
            get {
                return ResourceManager.GetString("LongValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No such file!.
        /// </summary>
        internal static string NoSuchFile {
            get {
                return ResourceManager.GetString("NoSuchFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No valid method name!.
        /// </summary>
        internal static string NoValidFunctionName {
            get {
                return ResourceManager.GetString("NoValidFunctionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Iterator position is not valid in table iteration!.
        /// </summary>
        internal static string NOVALIDITERATIONPOS {
            get {
                return ResourceManager.GetString("NOVALIDITERATIONPOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to No valid parameter array at method for linear table!.
        /// </summary>
        internal static string NoValidParamsAtMethod {
            get {
                return ResourceManager.GetString("NoValidParamsAtMethod", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to None.
        /// </summary>
        internal static string OutputPosition {
            get {
                return ResourceManager.GetString("OutputPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Loading package base file..
        /// </summary>
        internal static string ProgressBarText {
            get {
                return ResourceManager.GetString("ProgressBarText", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to ResourcePool.
        /// </summary>
        internal static string ResourcePool {
            get {
                return ResourceManager.GetString("ResourcePool", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Rows.
        /// </summary>
        internal static string Rows {
            get {
                return ResourceManager.GetString("Rows", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Start to save HDMB System!.
        /// </summary>
        internal static string StartSavingThreadMessage {
            get {
                return ResourceManager.GetString("StartSavingThreadMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to __SummarizedInformation__.
        /// </summary>
        internal static string StaticGroupID {
            get {
                return ResourceManager.GetString("StaticGroupID", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to string.
        /// </summary>
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to string[].
        /// </summary>
        internal static string StringArray {
            get {
                return ResourceManager.GetString("StringArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to StringLength.
        /// </summary>
        internal static string StringLength {
            get {
                return ResourceManager.GetString("StringLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to String.
        /// </summary>
        internal static string StringValue {
            get {
                return ResourceManager.GetString("StringValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Table.
        /// </summary>
        internal static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Tables or Arrays.
        /// </summary>
        internal static string TableArray {
            get {
                return ResourceManager.GetString("TableArray", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Tables only.
        /// </summary>
        internal static string TableCount {
            get {
                return ResourceManager.GetString("TableCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Row.
        /// </summary>
        internal static string TableRowCount {
            get {
                return ResourceManager.GetString("TableRowCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type already registered!.
        /// </summary>
        internal static string TypeAlreadyRegistered {
            get {
                return ResourceManager.GetString("TypeAlreadyRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to hdmt.
        /// </summary>
        internal static string TypeFileExtension {
            get {
                return ResourceManager.GetString("TypeFileExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Wrong typeID for column. Use empty string instead!.
        /// </summary>
        internal static string TypeIDforUntypedComponent {
            get {
                return ResourceManager.GetString("TypeIDforUntypedComponent", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Type file not found!.
        /// </summary>
        internal static string TypeNotFound {
            get {
                return ResourceManager.GetString("TypeNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to TypePool.
        /// </summary>
        internal static string TypePool {
            get {
                return ResourceManager.GetString("TypePool", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to LabAutomation.Types.
        /// </summary>
        internal static string TypeRelationShipType {
            get {
                return ResourceManager.GetString("TypeRelationShipType", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Unit.
        /// </summary>
        internal static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to UnitGroup.
        /// </summary>
        internal static string UnitGroup {
            get {
                return ResourceManager.GetString("UnitGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Unit_Info_1.
        /// </summary>
        internal static string UnitInfo1 {
            get {
                return ResourceManager.GetString("UnitInfo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Unit_Info_2.
        /// </summary>
        internal static string UnitInfo2 {
            get {
                return ResourceManager.GetString("UnitInfo2", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Value.
        /// </summary>
        internal static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to ID does not exist in the value/component database!.
        /// </summary>
        internal static string ValueIDNotFound {
            get {
                return ResourceManager.GetString("ValueIDNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Values.
        /// </summary>
        internal static string Values {
            get {
                return ResourceManager.GetString("Values", resourceCulture);
            }
        }
        
        /// <summary>
        ///  Looks up a localized string similar to Invalid ID detected on writing binary file! Identifier is not present in database and will be dropped from output file!.
        /// </summary>
        internal static string WrongValueID {
            get {
                return ResourceManager.GetString("WrongValueID", resourceCulture);
            }
        }
    }
}
