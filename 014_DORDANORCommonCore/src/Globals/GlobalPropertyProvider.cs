/*
 * A plain string-keyed dictionary of objects, exposed through IGlobalPropertyProvider.
 */
using System.Collections.Generic;

namespace DORDANOR.Common.Core.Globals
{
    public class GlobalPropertyProvider :  Dictionary<string, object>, IGlobalPropertyProvider
    {
        
    }
}
