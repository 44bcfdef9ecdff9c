/*
 * Holds the raw, trimmed text of a value that could not be parsed, so it can be written back
 * unchanged; ToString returns that text. Equality requires the exact same runtime type and
 * ordinal-equal text, and a null text hashes to 0.
 */
using System;

namespace Dordanor.Io.NeutralFile
{
    public class InvalidValue : Value, IEquatable<InvalidValue>
    {
        private readonly string _value;

        public InvalidValue(string value)
        {
            _value = value?.Trim();
        }

        public override int GetHashCode()
        {
            if (_value == null)
                return 0;

            return _value.GetHashCode();
        }


        public override bool Equals(object obj)
        {
            if (Object.ReferenceEquals(null, obj)) return false;
            if (Object.ReferenceEquals(this, obj)) return true;
            // The exact type check keeps a subclass from comparing equal to an InvalidValue.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((InvalidValue) obj);
        }

        public override string ToString()
        {
            return _value;
        }

        public bool Equals(InvalidValue other)
        {
            if (other == null) return false;
            if (System.Object.ReferenceEquals(this, other)) return true;
            return string.Equals(_value, other._value);
        }
    }
}
