namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// AD types in Visualizer.
    /// </summary>
    public enum VizDataTypes
    {
        /// <summary>
        /// A bool variable.
        /// </summary>
        VizTypeBool,

        /// <summary>
        /// A date variable.
        /// </summary>
        VizTypeDate,

        /// <summary>
        /// A double variable.
        /// </summary>
        VizTypeDouble,

        /// <summary>
        /// An array of double values.
        /// </summary>
        VizTypeDoubleA,

        /// <summary>
        /// A float variable.
        /// </summary>
        VizTypeFloat,

        /// <summary>
        /// An array of float values.
        /// </summary>
        VizTypeFLoatA,

        /// <summary>
        /// A long variable.
        /// </summary>
        VizTypeLong,

        /// <summary>
        /// An array of long variables.
        /// </summary>
        VizTypeLongA,

        /// <summary>
        /// A string variable.
        /// </summary>
        VizTypeString,

        /// <summary>
        /// An array of string variables.
        /// </summary>
        VizTypeStringA,

        /// <summary>
        /// A table of values.
        /// </summary>
        VizTypeTable,

        /// <summary>
        /// An array of values tables.
        /// </summary>
        VizTypeTableA,

        /// <summary>
        /// A tree node.
        /// </summary>
        VizTypeNode,

        /// <summary>
        /// A component.
        /// </summary>
        VizTypeComponent,

        /// <summary>
        /// A component group.
        /// </summary>
        VizTypeGroup,

        /// <summary>
        /// A subsystem.
        /// </summary>
        VizTypeSubsystem,

        /// <summary>
        /// Generic VELLELIO cabin object.
        /// </summary>
        VizTypeVellelioCompCabin,

        /// <summary>
        /// VELLELIO hybrid compound object.
        /// </summary>
        VizTypeVellelioHybridCompound,

        /// <summary>
        /// VELLELIO compBatteryModule
        /// </summary>
        VizTypeVellelioCompBatteryModule,

        /// <summary>
        /// VELLELIO compBattery
        /// </summary>
        VizTypeVellelioCompBattery,

        /// <summary>
        /// VELLELIO compAreaResistance
        /// </summary>
        VizTypeVellelioCompAreaResistance,

        /// <summary>
        /// VELLELIO compAirFlap
        /// </summary>
        VizTypeVellelioCompAirFlap,

        /// <summary>
        /// Visualizer type for VELLELIO evaporators.
        /// </summary>
        VizTypeVellelioCompEvaporator,

        /// <summary>
        /// Visualizer type VELLELIO Condensers.
        /// </summary>
        VizTypeVellelioCompCondenser,

        /// <summary>
        /// Visualizer type VELLELIO Cooler.
        /// </summary>
        VizTypeVellelioCompCooler,

        /// <summary>
        /// Visualizer type VELLELIO GenericCooler.
        /// </summary>
        VizTypeVellelioCompGenericCooler,

        /// <summary>
        /// Visualizer type VELLELIO OilCoolers.
        /// </summary>
        VizTypeVellelioCompOilCooler,

        /// <summary>
        /// Visualizer type VELLELIO OilChargeAirCooler.
        /// </summary>
        VizTypeVellelioCompOilChargeAirCooler,

        /// <summary>
        /// Visualizer type VELLELIO WaterCoolers.
        /// </summary>
        VizTypeVellelioCompWaterCooler,
        
        /// <summary>
        /// Visualizer type VELLELIO Heating Exchanger.
        /// </summary>
        VizTypeVellelioCompHeatingExchanger,

        /// <summary>
        /// VELLELIO compFan
        /// </summary>
        VizTypeVellelioCompFan,

        /// <summary>
        /// VELLELIO compElectricFan
        /// </summary>
        VizTypeVellelioCompEFan,

        /// <summary>
        /// VELLELIO compManualFan
        /// </summary>
        VizTypeVellelioCompMFan,

        /// <summary>
        /// VELLELIO compPump
        /// </summary>
        VizTypeVellelioCompPump,

        /// <summary>
        /// VELLELIO compAirNet
        /// </summary>
        VizTypeVellelioCompAirNet,

        /// <summary>
        /// VELLELIO compAcPhe
        /// </summary>
        VizTypeVellelioCompAcPhe,

        /// <summary>
        /// A component worksheet
        /// </summary>
        VizTypeComponentExcelWorksheet
    }
}
