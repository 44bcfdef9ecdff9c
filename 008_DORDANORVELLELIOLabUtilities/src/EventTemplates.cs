/*
 * Declares shared event signatures: a view-tree scope selector, handlers receiving a path name or
 * a file binding, and generic sender-plus-EventArgs handlers carrying one, two or three typed
 * values.
 */
using System;
using DORDANOR.VELLELIO.Lab.DataTypes;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public enum ViewTreeSelector
    {
        InTreeOnly,
        InTreeOnly_Special,
        All
	}

    public delegate void LoadEventHandler(string pathname);
    public delegate void LoadFileBindingEventHandler(DORDANOR.VELLELIO.Lab.DataTypes.DataSource.FileBinding fileBinding);
        
    public delegate void ValueEventHandler <TValue>(object sender, EventArgs<TValue> e);
    public delegate void ValueEventHandler<TValue1, TValue2>(object sender, EventArgs<TValue1, TValue2> e);
    public delegate void ValueEventHandler<TValue1, TValue2, TValue3>(object sender, EventArgs<TValue1, TValue2, TValue3> e);

}
