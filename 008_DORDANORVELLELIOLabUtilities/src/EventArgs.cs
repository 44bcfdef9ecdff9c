/*
 * Generic event argument classes carrying one, two or three typed values, so events can pass
 * payloads without a dedicated args type per event.
 */
using System;


namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class EventArgs<TValue> : EventArgs
    {
        private TValue _Value;

        /// <summary>
        /// Unlike the multi-value variants, this value has a public setter, so a handler can
        /// replace it.
        /// </summary>
        public TValue Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        public EventArgs(TValue data)
        {
            this.Value = data;
        }
    }

    public class EventArgs<TValue1, TValue2> : EventArgs
    {
        public TValue1 Value1
        {
            get;
            private set;
        }

        public TValue2 Value2
        {
            get;
            private set;
        }

        /// <summary>
        /// Value2 defaults to default(TValue2) when omitted, for example null for a reference type
        /// or 0 for int.
        /// </summary>
        public EventArgs(TValue1 value1, TValue2 value2 = default(TValue2))
        {
            Value1 = value1;
            Value2 = value2;
        }
    }

    public class EventArgs<TValue1, TValue2, TValue3> : EventArgs
    {
        public TValue1 Value1
        {
            get;
            private set;
        }

        public TValue2 Value2
        {
            get;
            private set;
        }

        public TValue3 Value3
        {
            get;
            private set;
        }

        /// <summary>
        /// All three values are required, and none can change after construction.
        /// </summary>
        public EventArgs(TValue1 value1, TValue2 value2, TValue3 value3)
        {
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
        }
    }
}
