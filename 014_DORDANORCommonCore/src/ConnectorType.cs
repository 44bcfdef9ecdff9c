/*
 * Flag values for connector direction; Input | Output (3) marks both.
 */
using System;

#pragma warning disable 1591

namespace DORDANOR.Common.Core
{
    [Flags]
    public enum ConnectorType : long
    {
        None = 0L,
        Input = 1L,
        Output = 2L
    }
}
