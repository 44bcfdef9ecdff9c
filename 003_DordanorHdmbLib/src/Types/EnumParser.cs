/*
 * Parses text into enum T, ignoring case, and turns any parse failure into an Exception that names
 * the input and the enum type.
 */
using System;

namespace Dordanor.HdmbLib.Types
{
    internal class EnumParser
    {
        public static T Parse<T>(string input)
        {
            try
            {
                return (T) Enum.Parse(typeof(T), input, true);
            }
            catch (Exception)
            {
                throw new Exception("HDMB: Tried to Parse '" + input + "' from enumeration '" + typeof(T).FullName);
            }
        }
    }
}
