/*
 * One row of a status list: its text, a short label and a pass flag.
 */
namespace Dordanor.Vellelio.SetupUtilityApp
{
    public class StateMessage
    {
        public string Message { get; set; }
        public string StateString { get; set; }
        public bool State { get; set; }
    }
}
