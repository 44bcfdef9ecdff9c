/*
 * Implements IEnvironmentVariableService by forwarding each call to System.Environment. Reads and
 * writes act on the current process unless a target is given.
 */
using System;

namespace Dordanor.Net.Utilities.Environment
{
    public class EnvironmentVariableService : IEnvironmentVariableService
    {
        public string GetVariable(
            string variableName,
            EnvironmentVariableTarget target 
                = EnvironmentVariableTarget.Process)
        {
            return global::System.Environment.GetEnvironmentVariable(variableName, target);
        }

        public void SetVariable(
            string variableName,
            string value,
            EnvironmentVariableTarget target 
                = EnvironmentVariableTarget.Process)
        {
            global::System.Environment.SetEnvironmentVariable(variableName, value, target);
        }

        public void DeleteVariable(string variableName)
        {
            // Setting a variable to null removes it; this form always acts on the current process.
            global::System.Environment.SetEnvironmentVariable(variableName, null);
        }
    }
}
