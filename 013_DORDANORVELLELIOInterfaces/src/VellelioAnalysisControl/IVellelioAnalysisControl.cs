namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    /// <summary>
    /// Combines every read, write and query interface into one automation entry point.
    /// </summary>
    public interface IVellelioAnalysisControl : IComAndConnectorReadable, IComReadable, IConnectorReadable,
        IComAndConnectorWritable, IComWritable, IConnectorWriteable, IComponentTypeQuery
    {
        string ResultFileName { get; set; }
        string VellelioFileName { get; set; }
        bool WriteResults { get; set; }

        event NextIteration OnNextIteration;
        event NextTime OnNextTime;
        event EndOfTimeStep OnEndOfTimeStep;
        event CheckForCancel OnCheckForCancel;
        event DrawAC OnDrawAC;
        event EndOfOperatingPoint OnEndOfOperatingPoint;
        event Result OnResult;
        event ResultStr OnResultStr;
        event Notification OnNotification;

        /// <summary>
        /// Loads a given scs file.</summary>
        /// <returns>
        /// true, if the scs file is loaded.<br />
        /// false, if no scs file is loaded or an error happened.
        /// </returns>
        bool Load(string scsFile);

        /// <summary>Runs a VELLELIO analysis.</summary>
        /// <remarks>This method initializes VELLELIO, runs the simulation and cleans up (VELLELIO is set to a defined condition).</remarks>
        bool RunAnalysis();

        /// <summary>
        /// Initializes VELLELIO.</summary>
        /// <remarks>This method has to be called first before calling NextVELLELIOIteration, RunOperatingPoint or RunPoint.</remarks>
        bool StartAnalysis();

        /// <summary>Runs a VELLELIO optimization.</summary>
        /// <remarks>This method initializes an optimization in VELLELIO, runs the optimization and cleans up.</remarks>
        bool RunOptimization();

        /// <returns>
        /// true, if analysis is running and there is another time step<br />
        /// false, if analysis is finished or VELLELIO is in cancel state.
        /// </returns>
        bool IsNextTimeStep();

        /// <summary>
        /// Needs StartAnalysis first, as its remark states.
        /// </summary>
        bool NextVELLELIOIteration();
        /// <summary>
        /// Initialize and CleanUp bracket a stepwise run, which RunAnalysis does alone.
        /// </summary>
        bool Initialize();
        void CleanUp();
        bool IsFinished();
        /// <summary>
        /// Runs one operating point by its index.
        /// </summary>
        bool SimulateOperatingPoint(int operatingPoint);
        bool RunParameterVariation();
        bool ResetCurrentSimulationStep();


        /// <summary>
        /// Check for existence of component or component flag.
        /// </summary>
        /// <param name="comName">Determine whether a component with this name exist.</param>
        /// <param name="flag">COM code to determine whether the component has this flag set.</param>
        /// <returns>false in case the component does not exist or has not the flag.</returns>
        bool ObjectExists(string comName, string flag);
    }
}
