/*
 * Records where a log call came from: class, member, source file name and line, which Logger
 * copies into the NLog event's caller info.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Dordanor.Diagnostics
{
    public class CallerMemberInfo
    {
        public string CallerClassName { get; set; }
        public string CallerMemberName { get; set; }
        public string CallerFilePath { get; set; }
        public int CallerLineNumber { get; set; }

        /// <summary>
        /// The compiler fills member, file path and line at the call site when those arguments are
        /// left out; the class name is the type's full name, or null without a type.
        /// </summary>
        public static CallerMemberInfo Create(
            Type declaringType = null,
            [CallerMemberName] string callerMemberName = "",
            [CallerFilePath] string callerFilePath = "",
            [CallerLineNumber] int callerLineNumber = 0
        )
        {
            return Create(declaringType?.FullName, callerMemberName, callerFilePath, callerLineNumber);
        }

        public static CallerMemberInfo Create(string callerClassName, string callerMemberName, string callerFilePath, int callerLineNumber)
        {
            // Only the file name is kept, so a path ending in \src\Foo.cs is stored as Foo.cs.
            return new CallerMemberInfo
            {
                CallerMemberName = callerMemberName, 
                CallerClassName = callerClassName, 
                CallerFilePath = Path.GetFileName(callerFilePath), 
                CallerLineNumber = callerLineNumber
            };
        }
    }
}
