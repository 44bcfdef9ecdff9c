using System;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    //------------------------------------------------------------------------------
    public sealed partial class WriteOnce<T>
    {
        #region Variables
        //------------------------------------------------------------------------------

            /// <summary>
            /// T value
            /// </summary>
            private T value;

            /// <summary>
            /// HasValue i.e. isWritten
            /// </summary>
            public bool HasValue { get; private set; }

        //------------------------------------------------------------------------------
        #endregion Variables



        // ToString
        //------------------------------------------------------------------------------
        /// <summary>
        /// Returns a cast to string or an empty string
        /// </summary>
        /// <returns>the cast or empty string</returns>
        public override string ToString ()
        {
            if (!HasValue)
            {
                return String.Empty;
            }

            // Convert.ToString gives an empty string for a null value, so a value that is set but
            // null prints the same as one that was never set.
            return System.Convert.ToString (value);
        }
        //------------------------------------------------------------------------------


        #region Convenience Methods

        /// <summary>
        /// Gets/sets the value. It can be set only once.
        /// </summary>
        public T Value
        {
            get
            {
                if (HasValue)
                {
                    return value;
                }
                throw new InvalidOperationException ("Value not set");

            }
            set
            {
                if (HasValue)
                {
                    throw new InvalidOperationException ("Value already set");
                }
                this.value = value;
                HasValue = true;



            }
        }


        /// <summary>
        /// Value or default (a cast to specific type).
        /// </summary>
        public T ValueOrDefault
        {
            // Reads the field without checking HasValue, so it returns default(T) before the first
            // set instead of throwing.
            get { return value; }
        }

        /// <summary>
        /// Retrun value of a object
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator T (WriteOnce<T> value)
        {
            // Throws InvalidOperationException when no value has been set, and a null wrapper
            // throws NullReferenceException.
            return value.Value;
        }
        #endregion

        #region Compare Methods
        public static bool operator == (WriteOnce<T> value1, T value2)
        {
            // Throws if value1 is unset or its stored value is null; value2 may be null.
            return value1.Value.Equals (value2);
        }

        public static bool operator != (WriteOnce<T> value1, T value2)
        {
            return !(value1 == value2);
        }

        public static bool operator == (T value1, WriteOnce<T> value2)
        {
            return value2 == value1;
        }

        public static bool operator != (T value1, WriteOnce<T> value2)
        {
            return !(value2 == value1);
        }

        public override bool Equals (Object obj)
        {
            // Decide if it is some other type (i.e. an implicit conversation is needed) or the same type
            if (typeof (WriteOnce<T>) == obj.GetType ())
            {
                // Compares the other wrapper's value with this one; both must hold a value, and a
                // null obj throws on GetType.
                return (obj as WriteOnce<T>) == Value;
            }

            return obj.Equals (Value);
        }

        public override int GetHashCode ()
        {
            // Throws while unset, so an unset instance cannot go into a hash set or be a
            // dictionary key.
            return Value.GetHashCode ();
        }
        #endregion
    }
    //------------------------------------------------------------------------------
}
