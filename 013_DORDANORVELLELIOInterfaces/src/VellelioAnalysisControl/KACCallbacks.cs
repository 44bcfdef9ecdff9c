namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    /// <summary>
    /// VELLELIO calls this method in every VELLELIO iteration to check whether the user pressed the cancel button.
    /// </summary>
    public delegate void CheckForCancel();

    /// <summary>
    /// In case, KAC is used without PROST, it can be used to draw a flow field into KUSIM.
    ///  All values are given in module dependent coordinate system:
    ///  Automotive and Off Road Library: meter
    ///  Thermal Library: meter
    ///  General Fluid Library: inch
    /// </summary>
    public delegate void DrawAC(string s_code, string s_component, int i_info, double d_x1, double d_y1, double d_x2, double d_y2);

    /// <summary>
    /// Gets the index of the operating point that has just finished.
    /// </summary>
    public delegate void EndOfOperatingPoint(int operatingPoint);

    /// <summary>
    /// This event is fired, when the time step has changed and is completed.
    /// </summary>
    /// <param name="l_timeStepNo">number of time step</param>
    /// <param name="d_time">
    /// System time of simulation at end of time step.
    ///  Value zero if steady state solver is used.
    /// </param>
    public delegate void EndOfTimeStep(int l_timeStepNo, double d_time);
}
