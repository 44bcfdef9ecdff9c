/*
 * Delegate signatures for iteration, time-step, notification and result events; result events
 * carry a component name, an integer code and a value.
 */
namespace DORDANOR.VELLELIO.Interfaces.VellelioAnalysisControl
{
    public delegate void NextIteration(int l_itNo);

    public delegate void NextTime(int l_timeStepNo, double d_time);

    public delegate void Notification(string message, MessageSeverity messageType, MessageClassification classification, string occurence, double systemTime);

    public delegate void Result(string s_component, int i_code, double d_val);

    public delegate void ResultStr(string s_component, int i_code, string s_val);
}
