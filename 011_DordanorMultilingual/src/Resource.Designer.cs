namespace Dordanor.Multilingual {
    using System;
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dordanor.Multilingual.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string _ABLUFT_ {
            get {
                return ResourceManager.GetString("[ABLUFT]", resourceCulture);
            }
        }
        
        public static string _of_ {
            get {
                return ResourceManager.GetString("_of_", resourceCulture);
            }
        }
        
        public static string _UMLUFT_ {
            get {
                return ResourceManager.GetString("[UMLUFT]", resourceCulture);
            }
        }
        
        public static string ABLUFT {
            get {
                return ResourceManager.GetString("ABLUFT", resourceCulture);
            }
        }
        
        public static string Abort {
            get {
                return ResourceManager.GetString("Abort", resourceCulture);
            }
        }
        
        public static string Absolute {
            get {
                return ResourceManager.GetString("Absolute", resourceCulture);
            }
        }
        
        public static string Acceleration {
            get {
                return ResourceManager.GetString("Acceleration", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddDataView {
            get {
                return ResourceManager.GetString("AddDataView", resourceCulture);
            }
        }
        
        public static string AddFile3p {
            get {
                return ResourceManager.GetString("AddFile3p", resourceCulture);
            }
        }
        
        public static string AddFileQst {
            get {
                return ResourceManager.GetString("AddFileQst", resourceCulture);
            }
        }
        
        public static string AddNewTab {
            get {
                return ResourceManager.GetString("AddNewTab", resourceCulture);
            }
        }
        
        public static string AddTablesTitle {
            get {
                return ResourceManager.GetString("AddTablesTitle", resourceCulture);
            }
        }
        
        public static string AddVizTypeProgressTitle {
            get {
                return ResourceManager.GetString("AddVizTypeProgressTitle", resourceCulture);
            }
        }
        
        public static string AddYAxis {
            get {
                return ResourceManager.GetString("AddYAxis", resourceCulture);
            }
        }
        
        public static string AirPath {
            get {
                return ResourceManager.GetString("AirPath", resourceCulture);
            }
        }
        
        public static string AirPathChart {
            get {
                return ResourceManager.GetString("AirPathChart", resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        public static string AllFilesFilter {
            get {
                return ResourceManager.GetString("AllFilesFilter", resourceCulture);
            }
        }
        
        public static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        public static string ApplicationSettings {
            get {
                return ResourceManager.GetString("ApplicationSettings", resourceCulture);
            }
        }
        
        public static string ApplicationSettingsTitle {
            get {
                return ResourceManager.GetString("ApplicationSettingsTitle", resourceCulture);
            }
        }
        
        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }
        
        public static string ApplySelection {
            get {
                return ResourceManager.GetString("ApplySelection", resourceCulture);
            }
        }
        
        public static string ApplySelectionMultipleDlgText {
            get {
                return ResourceManager.GetString("ApplySelectionMultipleDlgText", resourceCulture);
            }
        }
        
        public static string ApplySelectionMultipleDlgTitle {
            get {
                return ResourceManager.GetString("ApplySelectionMultipleDlgTitle", resourceCulture);
            }
        }
        
        public static string ApplyTemplate {
            get {
                return ResourceManager.GetString("ApplyTemplate", resourceCulture);
            }
        }
        
        public static string ApplyTitle {
            get {
                return ResourceManager.GetString("ApplyTitle", resourceCulture);
            }
        }
        
        public static string ApplyToAllSeries {
            get {
                return ResourceManager.GetString("ApplyToAllSeries", resourceCulture);
            }
        }
        
        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }
        
        public static string As_2D_VellelioFan {
            get {
                return ResourceManager.GetString("As_2D_VellelioFan", resourceCulture);
            }
        }
        
        public static string As_2D_VellelioWK_I {
            get {
                return ResourceManager.GetString("As_2D_VellelioWK_I", resourceCulture);
            }
        }
        
        public static string As_2D_VellelioWK_O {
            get {
                return ResourceManager.GetString("As_2D_VellelioWK_O", resourceCulture);
            }
        }
        
        public static string As_3D_VellelioWK {
            get {
                return ResourceManager.GetString("As_3D_VellelioWK", resourceCulture);
            }
        }
        
        public static string As_AirPathChart {
            get {
                return ResourceManager.GetString("As_AirPathChart", resourceCulture);
            }
        }
        
        public static string As_Areas_VellelioWK {
            get {
                return ResourceManager.GetString("As_Areas_VellelioWK", resourceCulture);
            }
        }
        
        public static string As2DChart {
            get {
                return ResourceManager.GetString("As2DChart", resourceCulture);
            }
        }
        
        public static string AsClassificationChart {
            get {
                return ResourceManager.GetString("AsClassificationChart", resourceCulture);
            }
        }
        
        public static string Assign {
            get {
                return ResourceManager.GetString("Assign", resourceCulture);
            }
        }
        
        public static string AsTable {
            get {
                return ResourceManager.GetString("AsTable", resourceCulture);
            }
        }
        
        public static string AsTables {
            get {
                return ResourceManager.GetString("AsTables", resourceCulture);
            }
        }
        
        public static string Auto {
            get {
                return ResourceManager.GetString("Auto", resourceCulture);
            }
        }
        
        public static string AutoRangeToolTip {
            get {
                return ResourceManager.GetString("AutoRangeToolTip", resourceCulture);
            }
        }
        
        public static string Axes {
            get {
                return ResourceManager.GetString("Axes", resourceCulture);
            }
        }
        
        public static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }
        
        public static string AxisType {
            get {
                return ResourceManager.GetString("AxisType", resourceCulture);
            }
        }
        
        public static string AxisXp {
            get {
                return ResourceManager.GetString("AxisXp", resourceCulture);
            }
        }
        
        public static string AxisYp {
            get {
                return ResourceManager.GetString("AxisYp", resourceCulture);
            }
        }
        
        public static string AxisZn {
            get {
                return ResourceManager.GetString("AxisZn", resourceCulture);
            }
        }
        
        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }
        
        public static string BarChart {
            get {
                return ResourceManager.GetString("BarChart", resourceCulture);
            }
        }
        
        public static string BarSeries {
            get {
                return ResourceManager.GetString("BarSeries", resourceCulture);
            }
        }
        
        public static string BarValues {
            get {
                return ResourceManager.GetString("BarValues", resourceCulture);
            }
        }
        
        public static string BarWidth {
            get {
                return ResourceManager.GetString("BarWidth", resourceCulture);
            }
        }
        
        public static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        public static string BrowseFile {
            get {
                return ResourceManager.GetString("BrowseFile", resourceCulture);
            }
        }
        
        public static string BrowseSelectionDlgTitle {
            get {
                return ResourceManager.GetString("BrowseSelectionDlgTitle", resourceCulture);
            }
        }
        
        public static string BrowseTemplateDlgTitle {
            get {
                return ResourceManager.GetString("BrowseTemplateDlgTitle", resourceCulture);
            }
        }
        
        public static string Build {
            get {
                return ResourceManager.GetString("Build", resourceCulture);
            }
        }
        
        public static string BuildDateTime {
            get {
                return ResourceManager.GetString("BuildDateTime", resourceCulture);
            }
        }
        
        public static string CabineLayer {
            get {
                return ResourceManager.GetString("CabineLayer", resourceCulture);
            }
        }
        
        public static string CabineViewFront {
            get {
                return ResourceManager.GetString("CabineViewFront", resourceCulture);
            }
        }
        
        public static string CabineViewSide {
            get {
                return ResourceManager.GetString("CabineViewSide", resourceCulture);
            }
        }
        
        public static string CabineViewTop {
            get {
                return ResourceManager.GetString("CabineViewTop", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string ChangeUnit {
            get {
                return ResourceManager.GetString("ChangeUnit", resourceCulture);
            }
        }
        
        public static string Chart2D {
            get {
                return ResourceManager.GetString("Chart2D", resourceCulture);
            }
        }
        
        public static string Chart2DLineSeries {
            get {
                return ResourceManager.GetString("Chart2DLineSeries", resourceCulture);
            }
        }
        
        public static string Chart3D {
            get {
                return ResourceManager.GetString("Chart3D", resourceCulture);
            }
        }
        
        public static string Chart3dClassification {
            get {
                return ResourceManager.GetString("Chart3dClassification", resourceCulture);
            }
        }
        
        public static string Chart3dCondours {
            get {
                return ResourceManager.GetString("Chart3dCondours", resourceCulture);
            }
        }
        
        public static string Chart3dIsolines {
            get {
                return ResourceManager.GetString("Chart3dIsolines", resourceCulture);
            }
        }
        
        public static string Chart3dMesh {
            get {
                return ResourceManager.GetString("Chart3dMesh", resourceCulture);
            }
        }
        
        public static string Chart3dMeshWireframe {
            get {
                return ResourceManager.GetString("Chart3dMeshWireframe", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoBack {
            get {
                return ResourceManager.GetString("Chart3dOrthoBack", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoBottom {
            get {
                return ResourceManager.GetString("Chart3dOrthoBottom", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoFront {
            get {
                return ResourceManager.GetString("Chart3dOrthoFront", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoLeft {
            get {
                return ResourceManager.GetString("Chart3dOrthoLeft", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoRight {
            get {
                return ResourceManager.GetString("Chart3dOrthoRight", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoRotated {
            get {
                return ResourceManager.GetString("Chart3dOrthoRotated", resourceCulture);
            }
        }
        
        public static string Chart3dOrthoTop {
            get {
                return ResourceManager.GetString("Chart3dOrthoTop", resourceCulture);
            }
        }
        
        public static string Chart3dStyle {
            get {
                return ResourceManager.GetString("Chart3dStyle", resourceCulture);
            }
        }
        
        public static string Chart3dSurface {
            get {
                return ResourceManager.GetString("Chart3dSurface", resourceCulture);
            }
        }
        
        public static string Chart3dWireframe {
            get {
                return ResourceManager.GetString("Chart3dWireframe", resourceCulture);
            }
        }
        
        public static string ChartProperties {
            get {
                return ResourceManager.GetString("ChartProperties", resourceCulture);
            }
        }
        
        public static string Circle {
            get {
                return ResourceManager.GetString("Circle", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string CloseAllButThisTab {
            get {
                return ResourceManager.GetString("CloseAllButThisTab", resourceCulture);
            }
        }
        
        public static string CloseAllTabs {
            get {
                return ResourceManager.GetString("CloseAllTabs", resourceCulture);
            }
        }
        
        public static string CloseTab {
            get {
                return ResourceManager.GetString("CloseTab", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string Component {
            get {
                return ResourceManager.GetString("Component", resourceCulture);
            }
        }
        
        public static string Components {
            get {
                return ResourceManager.GetString("Components", resourceCulture);
            }
        }
        
        public static string Cone {
            get {
                return ResourceManager.GetString("Cone", resourceCulture);
            }
        }
        
        public static string ConnectPoints {
            get {
                return ResourceManager.GetString("ConnectPoints", resourceCulture);
            }
        }
        
        public static string CoolerPart {
            get {
                return ResourceManager.GetString("CoolerPart", resourceCulture);
            }
        }
        
        public static string Coolerparts {
            get {
                return ResourceManager.GetString("Coolerparts", resourceCulture);
            }
        }
        
        public static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        
        public static string CouldNotLoadFile {
            get {
                return ResourceManager.GetString("CouldNotLoadFile", resourceCulture);
            }
        }
        
        public static string Cross {
            get {
                return ResourceManager.GetString("Cross", resourceCulture);
            }
        }
        
        public static string CustomizeUnitCategorySettings {
            get {
                return ResourceManager.GetString("CustomizeUnitCategorySettings", resourceCulture);
            }
        }
        
        public static string Cylinder {
            get {
                return ResourceManager.GetString("Cylinder", resourceCulture);
            }
        }
        
        public static string DataCursor {
            get {
                return ResourceManager.GetString("DataCursor", resourceCulture);
            }
        }
        
        public static string DataFileDoesNotExist {
            get {
                return ResourceManager.GetString("DataFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string DataFileExtFilter {
            get {
                return ResourceManager.GetString("DataFileExtFilter", resourceCulture);
            }
        }
        
        public static string DataSeries {
            get {
                return ResourceManager.GetString("DataSeries", resourceCulture);
            }
        }
        
        public static string DataSeriesSingular {
            get {
                return ResourceManager.GetString("DataSeriesSingular", resourceCulture);
            }
        }
        
        public static string DataSource {
            get {
                return ResourceManager.GetString("DataSource", resourceCulture);
            }
        }
        
        public static string DataView {
            get {
                return ResourceManager.GetString("DataView", resourceCulture);
            }
        }
        
        public static string DefaultDataFileFileExt {
            get {
                return ResourceManager.GetString("DefaultDataFileFileExt", resourceCulture);
            }
        }
        
        public static string DefaultProjectFileExt {
            get {
                return ResourceManager.GetString("DefaultProjectFileExt", resourceCulture);
            }
        }
        
        public static string DefaultTemplateFileExt {
            get {
                return ResourceManager.GetString("DefaultTemplateFileExt", resourceCulture);
            }
        }
        
        public static string DefaultUnitCategorySettings {
            get {
                return ResourceManager.GetString("DefaultUnitCategorySettings", resourceCulture);
            }
        }
        
        public static string DeleteColomn {
            get {
                return ResourceManager.GetString("DeleteColomn", resourceCulture);
            }
        }
        
        public static string DeleteDataFile {
            get {
                return ResourceManager.GetString("DeleteDataFile", resourceCulture);
            }
        }
        
        public static string DeleteDataView {
            get {
                return ResourceManager.GetString("DeleteDataView", resourceCulture);
            }
        }
        
        public static string DeletedSelectedDocuments {
            get {
                return ResourceManager.GetString("DeletedSelectedDocuments", resourceCulture);
            }
        }
        
        public static string DeleteFollowingDatafiles {
            get {
                return ResourceManager.GetString("DeleteFollowingDatafiles", resourceCulture);
            }
        }
        
        public static string DeleteRow {
            get {
                return ResourceManager.GetString("DeleteRow", resourceCulture);
            }
        }
        
        public static string Density {
            get {
                return ResourceManager.GetString("Density", resourceCulture);
            }
        }
        
        public static string DimLess {
            get {
                return ResourceManager.GetString("DimLess", resourceCulture);
            }
        }
        
        public static string Display {
            get {
                return ResourceManager.GetString("Display", resourceCulture);
            }
        }
        
        public static string DisplayCell {
            get {
                return ResourceManager.GetString("DisplayCell", resourceCulture);
            }
        }
        
        public static string DisplayModules {
            get {
                return ResourceManager.GetString("DisplayModules", resourceCulture);
            }
        }
        
        public static string DisplayPart {
            get {
                return ResourceManager.GetString("DisplayPart", resourceCulture);
            }
        }
        
        public static string DisplayValue {
            get {
                return ResourceManager.GetString("DisplayValue", resourceCulture);
            }
        }
        
        public static string DoNotUseIdentifier {
            get {
                return ResourceManager.GetString("DoNotUseIdentifier", resourceCulture);
            }
        }
        
        public static string DoNotUseUnits {
            get {
                return ResourceManager.GetString("DoNotUseUnits", resourceCulture);
            }
        }
        
        public static string DotChart {
            get {
                return ResourceManager.GetString("DotChart", resourceCulture);
            }
        }
        
        public static string DragDataHere {
            get {
                return ResourceManager.GetString("DragDataHere", resourceCulture);
            }
        }
        
        public static string DropLogScalingNotPosssible {
            get {
                return ResourceManager.GetString("DropLogScalingNotPosssible", resourceCulture);
            }
        }
        
        public static string DynamicNodeName {
            get {
                return ResourceManager.GetString("DynamicNodeName", resourceCulture);
            }
        }
        
        public static string DynamicViscosity {
            get {
                return ResourceManager.GetString("DynamicViscosity", resourceCulture);
            }
        }
        
        public static string Editor {
            get {
                return ResourceManager.GetString("Editor", resourceCulture);
            }
        }
        
        public static string EditTabName {
            get {
                return ResourceManager.GetString("EditTabName", resourceCulture);
            }
        }
        
        public static string ElectricCapacity {
            get {
                return ResourceManager.GetString("ElectricCapacity", resourceCulture);
            }
        }
        
        public static string ElectricCharge {
            get {
                return ResourceManager.GetString("ElectricCharge", resourceCulture);
            }
        }
        
        public static string ElectricCurrent {
            get {
                return ResourceManager.GetString("ElectricCurrent", resourceCulture);
            }
        }
        
        public static string ElectricEntropy {
            get {
                return ResourceManager.GetString("ElectricEntropy", resourceCulture);
            }
        }
        
        public static string ElectricResistance {
            get {
                return ResourceManager.GetString("ElectricResistance", resourceCulture);
            }
        }
        
        public static string Element {
            get {
                return ResourceManager.GetString("Element", resourceCulture);
            }
        }
        
        public static string Ellipse {
            get {
                return ResourceManager.GetString("Ellipse", resourceCulture);
            }
        }
        
        public static string Emission {
            get {
                return ResourceManager.GetString("Emission", resourceCulture);
            }
        }
        
        public static string EndValue {
            get {
                return ResourceManager.GetString("EndValue", resourceCulture);
            }
        }
        
        public static string EndValueClasses {
            get {
                return ResourceManager.GetString("EndValueClasses", resourceCulture);
            }
        }
        
        public static string Energy {
            get {
                return ResourceManager.GetString("Energy", resourceCulture);
            }
        }
        
        public static string EnterSearchTerm {
            get {
                return ResourceManager.GetString("EnterSearchTerm", resourceCulture);
            }
        }
        
        public static string Enthalpy {
            get {
                return ResourceManager.GetString("Enthalpy", resourceCulture);
            }
        }
        
        public static string ErrorDecimalPlacesOutOfRange {
            get {
                return ResourceManager.GetString("ErrorDecimalPlacesOutOfRange", resourceCulture);
            }
        }
        
        public static string ErrorMessageSettingValidation {
            get {
                return ResourceManager.GetString("ErrorMessageSettingValidation", resourceCulture);
            }
        }
        
        public static string ErrorMessageSettingValidations {
            get {
                return ResourceManager.GetString("ErrorMessageSettingValidations", resourceCulture);
            }
        }
        
        public static string ErrorUseScientificOutOfRange {
            get {
                return ResourceManager.GetString("ErrorUseScientificOutOfRange", resourceCulture);
            }
        }
        
        public static string ExcelDataFileFileExt {
            get {
                return ResourceManager.GetString("ExcelDataFileFileExt", resourceCulture);
            }
        }
        
        public static string ExcelDisplayName {
            get {
                return ResourceManager.GetString("ExcelDisplayName", resourceCulture);
            }
        }
        
        public static string ExcelFileExtFilter {
            get {
                return ResourceManager.GetString("ExcelFileExtFilter", resourceCulture);
            }
        }
        
        public static string ExpandAll {
            get {
                return ResourceManager.GetString("ExpandAll", resourceCulture);
            }
        }
        
        public static string ExportAllToExcel {
            get {
                return ResourceManager.GetString("ExportAllToExcel", resourceCulture);
            }
        }
        
        public static string ExportToExcel {
            get {
                return ResourceManager.GetString("ExportToExcel", resourceCulture);
            }
        }
        
        public static string ExportToExcelQuestion {
            get {
                return ResourceManager.GetString("ExportToExcelQuestion", resourceCulture);
            }
        }
        
        public static string ExtendedSettings {
            get {
                return ResourceManager.GetString("ExtendedSettings", resourceCulture);
            }
        }
        
        public static string FailedToDocumentBecauseOfFileSize {
            get {
                return ResourceManager.GetString("FailedToDocumentBecauseOfFileSize", resourceCulture);
            }
        }
        
        public static string FailedToExportDiagramToExcel {
            get {
                return ResourceManager.GetString("FailedToExportDiagramToExcel", resourceCulture);
            }
        }
        
        public static string FailedToExportToExcel {
            get {
                return ResourceManager.GetString("FailedToExportToExcel", resourceCulture);
            }
        }
        
        public static string FailedToExportToExcelBecauseOfVersion {
            get {
                return ResourceManager.GetString("FailedToExportToExcelBecauseOfVersion", resourceCulture);
            }
        }
        
        public static string FailedToLoadProjectFile {
            get {
                return ResourceManager.GetString("FailedToLoadProjectFile", resourceCulture);
            }
        }
        
        public static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        public static string FanEfficiencySeries {
            get {
                return ResourceManager.GetString("FanEfficiencySeries", resourceCulture);
            }
        }
        
        public static string FanOperatingPointsChart {
            get {
                return ResourceManager.GetString("FanOperatingPointsChart", resourceCulture);
            }
        }
        
        public static string FieldHasToContainExcelFile {
            get {
                return ResourceManager.GetString("FieldHasToContainExcelFile", resourceCulture);
            }
        }
        
        public static string FieldHasToContainExistingFile {
            get {
                return ResourceManager.GetString("FieldHasToContainExistingFile", resourceCulture);
            }
        }
        
        public static string FieldMustNotBeEmpty {
            get {
                return ResourceManager.GetString("FieldMustNotBeEmpty", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileAlreadyInProjectFromat {
            get {
                return ResourceManager.GetString("FileAlreadyInProjectFromat", resourceCulture);
            }
        }
        
        public static string FileLoadApplyTemplateDialogTitle {
            get {
                return ResourceManager.GetString("FileLoadApplyTemplateDialogTitle", resourceCulture);
            }
        }
        
        public static string FileLoadDialogTitle {
            get {
                return ResourceManager.GetString("FileLoadDialogTitle", resourceCulture);
            }
        }
        
        public static string FileLoadedFromat {
            get {
                return ResourceManager.GetString("FileLoadedFromat", resourceCulture);
            }
        }
        
        public static string FileLoadingAborted {
            get {
                return ResourceManager.GetString("FileLoadingAborted", resourceCulture);
            }
        }
        
        public static string FileNotSupported {
            get {
                return ResourceManager.GetString("FileNotSupported", resourceCulture);
            }
        }
        
        public static string FileSaveDialogTitle {
            get {
                return ResourceManager.GetString("FileSaveDialogTitle", resourceCulture);
            }
        }
        
        public static string FindAll {
            get {
                return ResourceManager.GetString("FindAll", resourceCulture);
            }
        }
        
        public static string FindNext {
            get {
                return ResourceManager.GetString("FindNext", resourceCulture);
            }
        }
        
        public static string FindPrevious {
            get {
                return ResourceManager.GetString("FindPrevious", resourceCulture);
            }
        }
        
        public static string FlowNumberSeries {
            get {
                return ResourceManager.GetString("FlowNumberSeries", resourceCulture);
            }
        }
        
        public static string Frequency {
            get {
                return ResourceManager.GetString("Frequency", resourceCulture);
            }
        }
        
        public static string FrontLayer1 {
            get {
                return ResourceManager.GetString("FrontLayer1", resourceCulture);
            }
        }
        
        public static string FrontLayer2 {
            get {
                return ResourceManager.GetString("FrontLayer2", resourceCulture);
            }
        }
        
        public static string FrontLayer3 {
            get {
                return ResourceManager.GetString("FrontLayer3", resourceCulture);
            }
        }
        
        public static string FrontLayer4 {
            get {
                return ResourceManager.GetString("FrontLayer4", resourceCulture);
            }
        }
        
        public static string GeneralSettings {
            get {
                return ResourceManager.GetString("GeneralSettings", resourceCulture);
            }
        }
        
        public static string HdmbDisplayName {
            get {
                return ResourceManager.GetString("HdmbDisplayName", resourceCulture);
            }
        }
        
        public static string Headercols {
            get {
                return ResourceManager.GetString("Headercols", resourceCulture);
            }
        }
        
        public static string Headerrows {
            get {
                return ResourceManager.GetString("Headerrows", resourceCulture);
            }
        }
        
        public static string HeatCapacity {
            get {
                return ResourceManager.GetString("HeatCapacity", resourceCulture);
            }
        }
        
        public static string HeatTransitionCoefficient {
            get {
                return ResourceManager.GetString("HeatTransitionCoefficient", resourceCulture);
            }
        }
        
        public static string HideDifferences {
            get {
                return ResourceManager.GetString("HideDifferences", resourceCulture);
            }
        }
        
        public static string HighlightTimeStep {
            get {
                return ResourceManager.GetString("HighlightTimeStep", resourceCulture);
            }
        }
        
        public static string Histogram {
            get {
                return ResourceManager.GetString("Histogram", resourceCulture);
            }
        }
        
        public static string HistogramAbs {
            get {
                return ResourceManager.GetString("HistogramAbs", resourceCulture);
            }
        }
        
        public static string HistogramRelative {
            get {
                return ResourceManager.GetString("HistogramRelative", resourceCulture);
            }
        }
        
        public static string ImageFileExtFilter {
            get {
                return ResourceManager.GetString("ImageFileExtFilter", resourceCulture);
            }
        }
        
        public static string Insert1Dchart {
            get {
                return ResourceManager.GetString("Insert1Dchart", resourceCulture);
            }
        }
        
        public static string Insert2Dchart {
            get {
                return ResourceManager.GetString("Insert2Dchart", resourceCulture);
            }
        }
        
        public static string Insert3Dchart {
            get {
                return ResourceManager.GetString("Insert3Dchart", resourceCulture);
            }
        }
        
        public static string InsertTable {
            get {
                return ResourceManager.GetString("InsertTable", resourceCulture);
            }
        }
        
        public static string InvalidFormat {
            get {
                return ResourceManager.GetString("InvalidFormat", resourceCulture);
            }
        }
        
        public static string InvalidInput {
            get {
                return ResourceManager.GetString("InvalidInput", resourceCulture);
            }
        }
        
        public static string InvalidName {
            get {
                return ResourceManager.GetString("InvalidName", resourceCulture);
            }
        }
        
        public static string InvalidNumberOfClasses {
            get {
                return ResourceManager.GetString("InvalidNumberOfClasses", resourceCulture);
            }
        }
        
        public static string InvalidRange {
            get {
                return ResourceManager.GetString("InvalidRange", resourceCulture);
            }
        }
        
        public static string InvalidStepSize {
            get {
                return ResourceManager.GetString("InvalidStepSize", resourceCulture);
            }
        }
        
        public static string KinematicViscosity {
            get {
                return ResourceManager.GetString("KinematicViscosity", resourceCulture);
            }
        }
        
        public static string VellelioLab_Trouble {
            get {
                return ResourceManager.GetString("VellelioLab_Trouble", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string LeftMouseButtonScrollsDiagram {
            get {
                return ResourceManager.GetString("LeftMouseButtonScrollsDiagram", resourceCulture);
            }
        }
        
        public static string LeftMouseButtonZoomsDiagram {
            get {
                return ResourceManager.GetString("LeftMouseButtonZoomsDiagram", resourceCulture);
            }
        }
        
        public static string Legend {
            get {
                return ResourceManager.GetString("Legend", resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }
        
        public static string Linear {
            get {
                return ResourceManager.GetString("Linear", resourceCulture);
            }
        }
        
        public static string LineChart {
            get {
                return ResourceManager.GetString("LineChart", resourceCulture);
            }
        }
        
        public static string LineEditors {
            get {
                return ResourceManager.GetString("LineEditors", resourceCulture);
            }
        }
        
        public static string LineSeries {
            get {
                return ResourceManager.GetString("LineSeries", resourceCulture);
            }
        }
        
        public static string LineStyle {
            get {
                return ResourceManager.GetString("LineStyle", resourceCulture);
            }
        }
        
        public static string LineWidth {
            get {
                return ResourceManager.GetString("LineWidth", resourceCulture);
            }
        }
        
        public static string LoadedProject {
            get {
                return ResourceManager.GetString("LoadedProject", resourceCulture);
            }
        }
        
        public static string LoadingOfFilesFailed {
            get {
                return ResourceManager.GetString("LoadingOfFilesFailed", resourceCulture);
            }
        }
        
        public static string LoadingProject {
            get {
                return ResourceManager.GetString("LoadingProject", resourceCulture);
            }
        }
        
        public static string LoadNewFile3p {
            get {
                return ResourceManager.GetString("LoadNewFile3p", resourceCulture);
            }
        }
        
        public static string Logarithmic {
            get {
                return ResourceManager.GetString("Logarithmic", resourceCulture);
            }
        }
        
        public static string LogScalingNotPosssible {
            get {
                return ResourceManager.GetString("LogScalingNotPosssible", resourceCulture);
            }
        }
        
        public static string MainMenuBar {
            get {
                return ResourceManager.GetString("MainMenuBar", resourceCulture);
            }
        }
        
        public static string MainTabHeader {
            get {
                return ResourceManager.GetString("MainTabHeader", resourceCulture);
            }
        }
        
        public static string MajorGridLines {
            get {
                return ResourceManager.GetString("MajorGridLines", resourceCulture);
            }
        }
        
        public static string MakeAllSelectionsOnSameWorksheet {
            get {
                return ResourceManager.GetString("MakeAllSelectionsOnSameWorksheet", resourceCulture);
            }
        }
        
        public static string Marker {
            get {
                return ResourceManager.GetString("Marker", resourceCulture);
            }
        }
        
        public static string Mass {
            get {
                return ResourceManager.GetString("Mass", resourceCulture);
            }
        }
        
        public static string MassFlow {
            get {
                return ResourceManager.GetString("MassFlow", resourceCulture);
            }
        }
        
        public static string Massflow_inner {
            get {
                return ResourceManager.GetString("Massflow_inner", resourceCulture);
            }
        }
        
        public static string Massflow_outer {
            get {
                return ResourceManager.GetString("Massflow_outer", resourceCulture);
            }
        }
        
        public static string MassFluxDensity {
            get {
                return ResourceManager.GetString("MassFluxDensity", resourceCulture);
            }
        }
        
        public static string MaxDecimalPlaces {
            get {
                return ResourceManager.GetString("MaxDecimalPlaces", resourceCulture);
            }
        }
        
        public static string MaxSignificant {
            get {
                return ResourceManager.GetString("MaxSignificant", resourceCulture);
            }
        }
        
        public static string MinorGridLines {
            get {
                return ResourceManager.GetString("MinorGridLines", resourceCulture);
            }
        }
        
        public static string MinorTicks {
            get {
                return ResourceManager.GetString("MinorTicks", resourceCulture);
            }
        }
        
        public static string MixingRatio {
            get {
                return ResourceManager.GetString("MixingRatio", resourceCulture);
            }
        }
        
        public static string MoveToNewYAxis {
            get {
                return ResourceManager.GetString("MoveToNewYAxis", resourceCulture);
            }
        }
        
        public static string MultipleSeriesHit {
            get {
                return ResourceManager.GetString("MultipleSeriesHit", resourceCulture);
            }
        }
        
        public static string MultipleStepSelectionToolTip {
            get {
                return ResourceManager.GetString("MultipleStepSelectionToolTip", resourceCulture);
            }
        }
        
        public static string New {
            get {
                return ResourceManager.GetString("New", resourceCulture);
            }
        }
        
        public static string NewAxis {
            get {
                return ResourceManager.GetString("NewAxis", resourceCulture);
            }
        }
        
        public static string NewLineShiftEnter {
            get {
                return ResourceManager.GetString("NewLineShiftEnter", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string Nodes {
            get {
                return ResourceManager.GetString("Nodes", resourceCulture);
            }
        }
        
        public static string NoMatchingElementsFoundInSelection {
            get {
                return ResourceManager.GetString("NoMatchingElementsFoundInSelection", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string NumberOfClasses {
            get {
                return ResourceManager.GetString("NumberOfClasses", resourceCulture);
            }
        }
        
        public static string Nusselt {
            get {
                return ResourceManager.GetString("Nusselt", resourceCulture);
            }
        }
        
        public static string NusseltDiagram2D {
            get {
                return ResourceManager.GetString("NusseltDiagram2D", resourceCulture);
            }
        }
        
        public static string NusseltDiagram2dInner {
            get {
                return ResourceManager.GetString("NusseltDiagram2dInner", resourceCulture);
            }
        }
        
        public static string NusseltDiagram2dInnerPerPart {
            get {
                return ResourceManager.GetString("NusseltDiagram2dInnerPerPart", resourceCulture);
            }
        }
        
        public static string NusseltDiagram2dOuter {
            get {
                return ResourceManager.GetString("NusseltDiagram2dOuter", resourceCulture);
            }
        }
        
        public static string NusseltDiagram2dOuterPerPart {
            get {
                return ResourceManager.GetString("NusseltDiagram2dOuterPerPart", resourceCulture);
            }
        }
        
        public static string NusseltDiagram3D {
            get {
                return ResourceManager.GetString("NusseltDiagram3D", resourceCulture);
            }
        }
        
        public static string NusseltDiagram3DPerPart {
            get {
                return ResourceManager.GetString("NusseltDiagram3DPerPart", resourceCulture);
            }
        }
        
        public static string NusseltNumber {
            get {
                return ResourceManager.GetString("NusseltNumber", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string Open3p {
            get {
                return ResourceManager.GetString("Open3p", resourceCulture);
            }
        }
        
        public static string OpenningFile {
            get {
                return ResourceManager.GetString("OpenningFile", resourceCulture);
            }
        }
        
        public static string OperatingPointDiagrams {
            get {
                return ResourceManager.GetString("OperatingPointDiagrams", resourceCulture);
            }
        }
        
        public static string OperatingPoints {
            get {
                return ResourceManager.GetString("OperatingPoints", resourceCulture);
            }
        }
        
        public static string Parts {
            get {
                return ResourceManager.GetString("Parts", resourceCulture);
            }
        }
        
        public static string PerModuleSubTitle {
            get {
                return ResourceManager.GetString("PerModuleSubTitle", resourceCulture);
            }
        }
        
        public static string PieMenu2D_VellelioWK_I {
            get {
                return ResourceManager.GetString("PieMenu2D_VellelioWK_I", resourceCulture);
            }
        }
        
        public static string PieMenu2D_VellelioWK_O {
            get {
                return ResourceManager.GetString("PieMenu2D_VellelioWK_O", resourceCulture);
            }
        }
        
        public static string PieMenu2DChart {
            get {
                return ResourceManager.GetString("PieMenu2DChart", resourceCulture);
            }
        }
        
        public static string PieMenu3D_VellelioWK {
            get {
                return ResourceManager.GetString("PieMenu3D_VellelioWK", resourceCulture);
            }
        }
        
        public static string PieMenuAreas_VellelioWK {
            get {
                return ResourceManager.GetString("PieMenuAreas_VellelioWK", resourceCulture);
            }
        }
        
        public static string Plus {
            get {
                return ResourceManager.GetString("Plus", resourceCulture);
            }
        }
        
        public static string PointCursor {
            get {
                return ResourceManager.GetString("PointCursor", resourceCulture);
            }
        }
        
        public static string PointSeries {
            get {
                return ResourceManager.GetString("PointSeries", resourceCulture);
            }
        }
        
        public static string Position {
            get {
                return ResourceManager.GetString("Position", resourceCulture);
            }
        }
        
        public static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        public static string PowerDensity {
            get {
                return ResourceManager.GetString("PowerDensity", resourceCulture);
            }
        }
        
        public static string Pressure {
            get {
                return ResourceManager.GetString("Pressure", resourceCulture);
            }
        }
        
        public static string Pressure_differences {
            get {
                return ResourceManager.GetString("Pressure_differences", resourceCulture);
            }
        }
        
        public static string Pressure_differences_inner {
            get {
                return ResourceManager.GetString("Pressure_differences_inner", resourceCulture);
            }
        }
        
        public static string Pressure_differences_outer {
            get {
                return ResourceManager.GetString("Pressure_differences_outer", resourceCulture);
            }
        }
        
        public static string Pressure_inner {
            get {
                return ResourceManager.GetString("Pressure_inner", resourceCulture);
            }
        }
        
        public static string Pressure_outer {
            get {
                return ResourceManager.GetString("Pressure_outer", resourceCulture);
            }
        }
        
        public static string PressureNumberSeries {
            get {
                return ResourceManager.GetString("PressureNumberSeries", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string PrintAbort {
            get {
                return ResourceManager.GetString("PrintAbort", resourceCulture);
            }
        }
        
        public static string ProgressControlDialog {
            get {
                return ResourceManager.GetString("ProgressControlDialog", resourceCulture);
            }
        }
        
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        public static string ProjectFileDoesNotExist {
            get {
                return ResourceManager.GetString("ProjectFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string ProjectFileExtFilter {
            get {
                return ResourceManager.GetString("ProjectFileExtFilter", resourceCulture);
            }
        }
        
        public static string ProjectLoaded {
            get {
                return ResourceManager.GetString("ProjectLoaded", resourceCulture);
            }
        }
        
        public static string ProjectTemplateFileExtFilter {
            get {
                return ResourceManager.GetString("ProjectTemplateFileExtFilter", resourceCulture);
            }
        }
        
        public static string ProvidedValueIsNoSelection {
            get {
                return ResourceManager.GetString("ProvidedValueIsNoSelection", resourceCulture);
            }
        }
        
        public static string PumpOperatingPointsChart {
            get {
                return ResourceManager.GetString("PumpOperatingPointsChart", resourceCulture);
            }
        }
        
        public static string Pyramid {
            get {
                return ResourceManager.GetString("Pyramid", resourceCulture);
            }
        }
        
        public static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        public static string ReadyPoint {
            get {
                return ResourceManager.GetString("ReadyPoint", resourceCulture);
            }
        }
        
        public static string RecentFiles {
            get {
                return ResourceManager.GetString("RecentFiles", resourceCulture);
            }
        }
        
        public static string RecentProjects {
            get {
                return ResourceManager.GetString("RecentProjects", resourceCulture);
            }
        }
        
        public static string Redo {
            get {
                return ResourceManager.GetString("Redo", resourceCulture);
            }
        }
        
        public static string ReferToHelpForFurtherInformation {
            get {
                return ResourceManager.GetString("ReferToHelpForFurtherInformation", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string Relative {
            get {
                return ResourceManager.GetString("Relative", resourceCulture);
            }
        }
        
        public static string RemoveDataView {
            get {
                return ResourceManager.GetString("RemoveDataView", resourceCulture);
            }
        }
        
        public static string RemoveYAxis {
            get {
                return ResourceManager.GetString("RemoveYAxis", resourceCulture);
            }
        }
        
        public static string Resampling {
            get {
                return ResourceManager.GetString("Resampling", resourceCulture);
            }
        }
        
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        public static string ResetToAutoToolTip {
            get {
                return ResourceManager.GetString("ResetToAutoToolTip", resourceCulture);
            }
        }
        
        public static string RestartApplicationForEffect {
            get {
                return ResourceManager.GetString("RestartApplicationForEffect", resourceCulture);
            }
        }
        
        public static string ResultsUpToDate {
            get {
                return ResourceManager.GetString("ResultsUpToDate", resourceCulture);
            }
        }
        
        public static string Revolution {
            get {
                return ResourceManager.GetString("Revolution", resourceCulture);
            }
        }
        
        public static string Revolutions {
            get {
                return ResourceManager.GetString("Revolutions", resourceCulture);
            }
        }
        
        public static string ReynoldsI {
            get {
                return ResourceManager.GetString("ReynoldsI", resourceCulture);
            }
        }
        
        public static string ReynoldsI_Pr {
            get {
                return ResourceManager.GetString("ReynoldsI_Pr", resourceCulture);
            }
        }
        
        public static string ReynoldsIMVsPrandtl {
            get {
                return ResourceManager.GetString("ReynoldsIMVsPrandtl", resourceCulture);
            }
        }
        
        public static string ReynoldsNumberOfInnerFlow {
            get {
                return ResourceManager.GetString("ReynoldsNumberOfInnerFlow", resourceCulture);
            }
        }
        
        public static string ReynoldsNumberOfOuterFlow {
            get {
                return ResourceManager.GetString("ReynoldsNumberOfOuterFlow", resourceCulture);
            }
        }
        
        public static string ReynoldsO {
            get {
                return ResourceManager.GetString("ReynoldsO", resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }
        
        public static string Rotate {
            get {
                return ResourceManager.GetString("Rotate", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAs3p {
            get {
                return ResourceManager.GetString("SaveAs3p", resourceCulture);
            }
        }
        
        public static string SaveAsImage {
            get {
                return ResourceManager.GetString("SaveAsImage", resourceCulture);
            }
        }
        
        public static string SaveAsTemplate {
            get {
                return ResourceManager.GetString("SaveAsTemplate", resourceCulture);
            }
        }
        
        public static string SaveConfigurationFailed {
            get {
                return ResourceManager.GetString("SaveConfigurationFailed", resourceCulture);
            }
        }
        
        public static string SavedProjectFomat {
            get {
                return ResourceManager.GetString("SavedProjectFomat", resourceCulture);
            }
        }
        
        public static string SaveProjectAs3p {
            get {
                return ResourceManager.GetString("SaveProjectAs3p", resourceCulture);
            }
        }
        
        public static string SaveProjectQst {
            get {
                return ResourceManager.GetString("SaveProjectQst", resourceCulture);
            }
        }
        
        public static string SaveSelection {
            get {
                return ResourceManager.GetString("SaveSelection", resourceCulture);
            }
        }
        
        public static string SaveSelectionDlgTitle {
            get {
                return ResourceManager.GetString("SaveSelectionDlgTitle", resourceCulture);
            }
        }
        
        public static string ScaleForAllIterations {
            get {
                return ResourceManager.GetString("ScaleForAllIterations", resourceCulture);
            }
        }
        
        public static string ScaleForAllIterationsTooltip {
            get {
                return ResourceManager.GetString("ScaleForAllIterationsTooltip", resourceCulture);
            }
        }
        
        public static string Scaling {
            get {
                return ResourceManager.GetString("Scaling", resourceCulture);
            }
        }
        
        public static string ScientificAbove {
            get {
                return ResourceManager.GetString("ScientificAbove", resourceCulture);
            }
        }
        
        public static string ScientificBelow {
            get {
                return ResourceManager.GetString("ScientificBelow", resourceCulture);
            }
        }
        
        public static string Scroll {
            get {
                return ResourceManager.GetString("Scroll", resourceCulture);
            }
        }
        
        public static string ScrollLeft {
            get {
                return ResourceManager.GetString("ScrollLeft", resourceCulture);
            }
        }
        
        public static string ScrollRight {
            get {
                return ResourceManager.GetString("ScrollRight", resourceCulture);
            }
        }
        
        public static string SelectAll {
            get {
                return ResourceManager.GetString("SelectAll", resourceCulture);
            }
        }
        
        public static string SelectAll_TT {
            get {
                return ResourceManager.GetString("SelectAll_TT", resourceCulture);
            }
        }
        
        public static string SelectAxis {
            get {
                return ResourceManager.GetString("SelectAxis", resourceCulture);
            }
        }
        
        public static string SelectComponent {
            get {
                return ResourceManager.GetString("SelectComponent", resourceCulture);
            }
        }
        
        public static string SelectDataView {
            get {
                return ResourceManager.GetString("SelectDataView", resourceCulture);
            }
        }
        
        public static string SelectFullColumnsOnly {
            get {
                return ResourceManager.GetString("SelectFullColumnsOnly", resourceCulture);
            }
        }
        
        public static string SelectFullRowsOnly {
            get {
                return ResourceManager.GetString("SelectFullRowsOnly", resourceCulture);
            }
        }
        
        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }
        
        public static string SelectionFileDoesNotExist {
            get {
                return ResourceManager.GetString("SelectionFileDoesNotExist", resourceCulture);
            }
        }
        
        public static string SelectionFilesFilter {
            get {
                return ResourceManager.GetString("SelectionFilesFilter", resourceCulture);
            }
        }
        
        public static string SelectLanguage {
            get {
                return ResourceManager.GetString("SelectLanguage", resourceCulture);
            }
        }
        
        public static string SelectPrinter {
            get {
                return ResourceManager.GetString("SelectPrinter", resourceCulture);
            }
        }
        
        public static string SelectSingleFullColumnOnly {
            get {
                return ResourceManager.GetString("SelectSingleFullColumnOnly", resourceCulture);
            }
        }
        
        public static string SelectSingleFullRowOnly {
            get {
                return ResourceManager.GetString("SelectSingleFullRowOnly", resourceCulture);
            }
        }
        
        public static string SelectSingleFullRowOrColumnOnly {
            get {
                return ResourceManager.GetString("SelectSingleFullRowOrColumnOnly", resourceCulture);
            }
        }
        
        public static string Series {
            get {
                return ResourceManager.GetString("Series", resourceCulture);
            }
        }
        
        public static string SeriesType {
            get {
                return ResourceManager.GetString("SeriesType", resourceCulture);
            }
        }
        
        public static string Shape {
            get {
                return ResourceManager.GetString("Shape", resourceCulture);
            }
        }
        
        public static string ShowComponentComment {
            get {
                return ResourceManager.GetString("ShowComponentComment", resourceCulture);
            }
        }
        
        public static string ShowComponentId {
            get {
                return ResourceManager.GetString("ShowComponentId", resourceCulture);
            }
        }
        
        public static string ShowCoolerparts {
            get {
                return ResourceManager.GetString("ShowCoolerparts", resourceCulture);
            }
        }
        
        public static string ShowLegend {
            get {
                return ResourceManager.GetString("ShowLegend", resourceCulture);
            }
        }
        
        public static string SideLayer1 {
            get {
                return ResourceManager.GetString("SideLayer1", resourceCulture);
            }
        }
        
        public static string SideLayer2 {
            get {
                return ResourceManager.GetString("SideLayer2", resourceCulture);
            }
        }
        
        public static string SideLayer3 {
            get {
                return ResourceManager.GetString("SideLayer3", resourceCulture);
            }
        }
        
        public static string SimStep {
            get {
                return ResourceManager.GetString("SimStep", resourceCulture);
            }
        }
        
        public static string SimulationStep {
            get {
                return ResourceManager.GetString("SimulationStep", resourceCulture);
            }
        }
        
        public static string SimulationSteps {
            get {
                return ResourceManager.GetString("SimulationSteps", resourceCulture);
            }
        }
        
        public static string SingleStepSelectionToolTip {
            get {
                return ResourceManager.GetString("SingleStepSelectionToolTip", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string SkipFile {
            get {
                return ResourceManager.GetString("SkipFile", resourceCulture);
            }
        }
        
        public static string SmoothedLineChart {
            get {
                return ResourceManager.GetString("SmoothedLineChart", resourceCulture);
            }
        }
        
        public static string SmoothedLineSeries {
            get {
                return ResourceManager.GetString("SmoothedLineSeries", resourceCulture);
            }
        }
        
        public static string SpaceAndSpace {
            get {
                return ResourceManager.GetString("SpaceAndSpace", resourceCulture);
            }
        }
        
        public static string Spec_Energy {
            get {
                return ResourceManager.GetString("Spec_Energy", resourceCulture);
            }
        }
        
        public static string SpecialDiagrams {
            get {
                return ResourceManager.GetString("SpecialDiagrams", resourceCulture);
            }
        }
        
        public static string SpecificConsumption {
            get {
                return ResourceManager.GetString("SpecificConsumption", resourceCulture);
            }
        }
        
        public static string SpecificVolume {
            get {
                return ResourceManager.GetString("SpecificVolume", resourceCulture);
            }
        }
        
        public static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        public static string Sphere {
            get {
                return ResourceManager.GetString("Sphere", resourceCulture);
            }
        }
        
        public static string Square {
            get {
                return ResourceManager.GetString("Square", resourceCulture);
            }
        }
        
        public static string StartSavingProjectFomat {
            get {
                return ResourceManager.GetString("StartSavingProjectFomat", resourceCulture);
            }
        }
        
        public static string StartValue {
            get {
                return ResourceManager.GetString("StartValue", resourceCulture);
            }
        }
        
        public static string StartValueClasses {
            get {
                return ResourceManager.GetString("StartValueClasses", resourceCulture);
            }
        }
        
        public static string StaticNodeName {
            get {
                return ResourceManager.GetString("StaticNodeName", resourceCulture);
            }
        }
        
        public static string StepChart {
            get {
                return ResourceManager.GetString("StepChart", resourceCulture);
            }
        }
        
        public static string StepSeries {
            get {
                return ResourceManager.GetString("StepSeries", resourceCulture);
            }
        }
        
        public static string StepSize {
            get {
                return ResourceManager.GetString("StepSize", resourceCulture);
            }
        }
        
        public static string SubdivideHorizontally {
            get {
                return ResourceManager.GetString("SubdivideHorizontally", resourceCulture);
            }
        }
        
        public static string SubdivideVertically {
            get {
                return ResourceManager.GetString("SubdivideVertically", resourceCulture);
            }
        }
        
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TableColomns {
            get {
                return ResourceManager.GetString("TableColomns", resourceCulture);
            }
        }
        
        public static string TableFalse {
            get {
                return ResourceManager.GetString("TableFalse", resourceCulture);
            }
        }
        
        public static string TablesColumnwise {
            get {
                return ResourceManager.GetString("TablesColumnwise", resourceCulture);
            }
        }
        
        public static string TablesRowwise {
            get {
                return ResourceManager.GetString("TablesRowwise", resourceCulture);
            }
        }
        
        public static string TableTrue {
            get {
                return ResourceManager.GetString("TableTrue", resourceCulture);
            }
        }
        
        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }
        
        public static string Temperature_absolute {
            get {
                return ResourceManager.GetString("Temperature_absolute", resourceCulture);
            }
        }
        
        public static string Temperature_differences {
            get {
                return ResourceManager.GetString("Temperature_differences", resourceCulture);
            }
        }
        
        public static string TemplateSaveDialogTitle {
            get {
                return ResourceManager.GetString("TemplateSaveDialogTitle", resourceCulture);
            }
        }
        
        public static string ThermalConductance {
            get {
                return ResourceManager.GetString("ThermalConductance", resourceCulture);
            }
        }
        
        public static string ThermalConductivity {
            get {
                return ResourceManager.GetString("ThermalConductivity", resourceCulture);
            }
        }
        
        public static string ThermalResistance {
            get {
                return ResourceManager.GetString("ThermalResistance", resourceCulture);
            }
        }
        
        public static string ThermalResistanceCoefficient {
            get {
                return ResourceManager.GetString("ThermalResistanceCoefficient", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string TimeStep {
            get {
                return ResourceManager.GetString("TimeStep", resourceCulture);
            }
        }
        
        public static string TimeSteps {
            get {
                return ResourceManager.GetString("TimeSteps", resourceCulture);
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string ToolTipComponentCheckBox {
            get {
                return ResourceManager.GetString("ToolTipComponentCheckBox", resourceCulture);
            }
        }
        
        public static string ToolTipFileCheckBox {
            get {
                return ResourceManager.GetString("ToolTipFileCheckBox", resourceCulture);
            }
        }
        
        public static string ToolTipFilterTextBox {
            get {
                return ResourceManager.GetString("ToolTipFilterTextBox", resourceCulture);
            }
        }
        
        public static string ToolTipLegendCheckBox {
            get {
                return ResourceManager.GetString("ToolTipLegendCheckBox", resourceCulture);
            }
        }
        
        public static string TooManyPointsDownsampling {
            get {
                return ResourceManager.GetString("TooManyPointsDownsampling", resourceCulture);
            }
        }
        
        public static string TooManyPointsSelected {
            get {
                return ResourceManager.GetString("TooManyPointsSelected", resourceCulture);
            }
        }
        
        public static string TopLayer1 {
            get {
                return ResourceManager.GetString("TopLayer1", resourceCulture);
            }
        }
        
        public static string TopLayer2 {
            get {
                return ResourceManager.GetString("TopLayer2", resourceCulture);
            }
        }
        
        public static string TopLayer3 {
            get {
                return ResourceManager.GetString("TopLayer3", resourceCulture);
            }
        }
        
        public static string Torque {
            get {
                return ResourceManager.GetString("Torque", resourceCulture);
            }
        }
        
        public static string TransferHDMBDataToAppstructure {
            get {
                return ResourceManager.GetString("TransferHDMBDataToAppstructure", resourceCulture);
            }
        }
        
        public static string Transpose {
            get {
                return ResourceManager.GetString("Transpose", resourceCulture);
            }
        }
        
        public static string Triangle {
            get {
                return ResourceManager.GetString("Triangle", resourceCulture);
            }
        }
        
        public static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        public static string UMLUFT {
            get {
                return ResourceManager.GetString("UMLUFT", resourceCulture);
            }
        }
        
        public static string Undefined {
            get {
                return ResourceManager.GetString("Undefined", resourceCulture);
            }
        }
        
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }
        
        public static string UndoRedoWillBeCleared {
            get {
                return ResourceManager.GetString("UndoRedoWillBeCleared", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string UnitGroupTabHeader {
            get {
                return ResourceManager.GetString("UnitGroupTabHeader", resourceCulture);
            }
        }
        
        public static string Units3p {
            get {
                return ResourceManager.GetString("Units3p", resourceCulture);
            }
        }
        
        public static string UnselectAll {
            get {
                return ResourceManager.GetString("UnselectAll", resourceCulture);
            }
        }
        
        public static string UnselectAll_TT {
            get {
                return ResourceManager.GetString("UnselectAll_TT", resourceCulture);
            }
        }
        
        public static string UpdateFileQst {
            get {
                return ResourceManager.GetString("UpdateFileQst", resourceCulture);
            }
        }
        
        public static string UpdatingFile {
            get {
                return ResourceManager.GetString("UpdatingFile", resourceCulture);
            }
        }
        
        public static string UseGlobalReference {
            get {
                return ResourceManager.GetString("UseGlobalReference", resourceCulture);
            }
        }
        
        public static string UseResamplig {
            get {
                return ResourceManager.GetString("UseResamplig", resourceCulture);
            }
        }
        
        public static string UseScientific {
            get {
                return ResourceManager.GetString("UseScientific", resourceCulture);
            }
        }
        
        public static string UseScientificAbove {
            get {
                return ResourceManager.GetString("UseScientificAbove", resourceCulture);
            }
        }
        
        public static string UseScientificBelow {
            get {
                return ResourceManager.GetString("UseScientificBelow", resourceCulture);
            }
        }
        
        public static string UseTimeStepsSelection {
            get {
                return ResourceManager.GetString("UseTimeStepsSelection", resourceCulture);
            }
        }
        
        public static string ValidateWithENTER {
            get {
                return ResourceManager.GetString("ValidateWithENTER", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string Values {
            get {
                return ResourceManager.GetString("Values", resourceCulture);
            }
        }
        
        public static string VariableNotFound {
            get {
                return ResourceManager.GetString("VariableNotFound", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string Visualizer {
            get {
                return ResourceManager.GetString("Visualizer", resourceCulture);
            }
        }
        
        public static string Voltage {
            get {
                return ResourceManager.GetString("Voltage", resourceCulture);
            }
        }
        
        public static string Volume {
            get {
                return ResourceManager.GetString("Volume", resourceCulture);
            }
        }
        
        public static string VolumeFlow {
            get {
                return ResourceManager.GetString("VolumeFlow", resourceCulture);
            }
        }
        
        public static string Volumeflow_inner {
            get {
                return ResourceManager.GetString("Volumeflow_inner", resourceCulture);
            }
        }
        
        public static string Volumeflow_outer {
            get {
                return ResourceManager.GetString("Volumeflow_outer", resourceCulture);
            }
        }
        
        public static string VolumetricHeatCapacity {
            get {
                return ResourceManager.GetString("VolumetricHeatCapacity", resourceCulture);
            }
        }
        
        public static string WillBeRemoved {
            get {
                return ResourceManager.GetString("WillBeRemoved", resourceCulture);
            }
        }
        
        public static string WillBeRemovedUndoRedoCleared {
            get {
                return ResourceManager.GetString("WillBeRemovedUndoRedoCleared", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectDataRange_Description {
            get {
                return ResourceManager.GetString("WizardPage_SelectDataRange_Description", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectDataRange_Description_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectDataRange_Description_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectDataRange_Header {
            get {
                return ResourceManager.GetString("WizardPage_SelectDataRange_Header", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectDataRange_Header_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectDataRange_Header_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectDataRange_SideHeader {
            get {
                return ResourceManager.GetString("WizardPage_SelectDataRange_SideHeader", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectFile_Description {
            get {
                return ResourceManager.GetString("WizardPage_SelectFile_Description", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectFile_Header {
            get {
                return ResourceManager.GetString("WizardPage_SelectFile_Header", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectFile_SideHeader {
            get {
                return ResourceManager.GetString("WizardPage_SelectFile_SideHeader", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectHeaderRange_Description {
            get {
                return ResourceManager.GetString("WizardPage_SelectHeaderRange_Description", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectHeaderRange_Description_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectHeaderRange_Description_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectHeaderRange_Header {
            get {
                return ResourceManager.GetString("WizardPage_SelectHeaderRange_Header", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectHeaderRange_Header_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectHeaderRange_Header_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectHeadingRange_SideHeader {
            get {
                return ResourceManager.GetString("WizardPage_SelectHeadingRange_SideHeader", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectReferenceRange_Description {
            get {
                return ResourceManager.GetString("WizardPage_SelectReferenceRange_Description", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectReferenceRange_Header {
            get {
                return ResourceManager.GetString("WizardPage_SelectReferenceRange_Header", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectReferenceRange_SideHeader {
            get {
                return ResourceManager.GetString("WizardPage_SelectReferenceRange_SideHeader", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectUnitRange_Description {
            get {
                return ResourceManager.GetString("WizardPage_SelectUnitRange_Description", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectUnitRange_Description_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectUnitRange_Description_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectUnitRange_Header {
            get {
                return ResourceManager.GetString("WizardPage_SelectUnitRange_Header", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectUnitRange_Header_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectUnitRange_Header_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectUnitRange_SideHeader {
            get {
                return ResourceManager.GetString("WizardPage_SelectUnitRange_SideHeader", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectValueRange_Description {
            get {
                return ResourceManager.GetString("WizardPage_SelectValueRange_Description", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectValueRange_Description_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectValueRange_Description_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectValueRange_Header {
            get {
                return ResourceManager.GetString("WizardPage_SelectValueRange_Header", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectValueRange_Header_Transposed {
            get {
                return ResourceManager.GetString("WizardPage_SelectValueRange_Header_Transposed", resourceCulture);
            }
        }
        
        public static string WizardPage_SelectValueRange_SideHeader {
            get {
                return ResourceManager.GetString("WizardPage_SelectValueRange_SideHeader", resourceCulture);
            }
        }
        
        public static string WorkbookLoadFailed {
            get {
                return ResourceManager.GetString("WorkbookLoadFailed", resourceCulture);
            }
        }
        
        public static string XAxis {
            get {
                return ResourceManager.GetString("XAxis", resourceCulture);
            }
        }
        
        public static string XValues {
            get {
                return ResourceManager.GetString("XValues", resourceCulture);
            }
        }
        
        public static string YAxis {
            get {
                return ResourceManager.GetString("YAxis", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string Zoom {
            get {
                return ResourceManager.GetString("Zoom", resourceCulture);
            }
        }
        
        public static string ZoomReset {
            get {
                return ResourceManager.GetString("ZoomReset", resourceCulture);
            }
        }
    }
}
