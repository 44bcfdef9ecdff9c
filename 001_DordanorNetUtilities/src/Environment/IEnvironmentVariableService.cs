/*
 * Contract for reading, writing and deleting environment variables; reads and writes default to
 * the process target, while deletion takes no target.
 */
using System;

namespace Dordanor.Net.Utilities.Environment
{
    public interface IEnvironmentVariableService
    {
        string GetVariable(
            string variableName,
            EnvironmentVariableTarget target = EnvironmentVariableTarget.Process);

        void SetVariable(
            string variableName,
            string value,
            EnvironmentVariableTarget target = EnvironmentVariableTarget.Process);

        void DeleteVariable(string variableName);
    }
}
