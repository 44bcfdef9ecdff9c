/*
 * Base TypeConverter for a pair of types, where derived classes do the actual work by overriding
 * the two Convert overloads. Conversion from TSource to TDestination is always reported as
 * supported, and the reverse direction only when the constructor flag is set. ConvertFrom and
 * ConvertTo check the value's type and then pass it to ConvertObject, which picks the overload
 * from the value's runtime type.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Dordanor.Net.Utilities.Converters
{
    public class BijectiveTypeConverter<TSource, TDestination> : TypeConverter
    {
        private readonly bool _supportsConversionFromDestinationToSource;

        /// <summary>
        /// The constructor is protected, so only a derived converter chooses whether the reverse
        /// direction is offered.
        /// </summary>
        protected BijectiveTypeConverter(bool supportsConversionFromDestinationToSource)
        {
            _supportsConversionFromDestinationToSource = supportsConversionFromDestinationToSource;
        }

        public override bool CanConvertFrom(
            ITypeDescriptorContext context,
            Type sourceType)
        {
            // Type checks use exact equality, so a subclass of TSource or TDestination is not
            // accepted.
            if (sourceType == typeof(TSource))
            {
                return true;
            }

            return sourceType == typeof(TDestination)
                   && _supportsConversionFromDestinationToSource;
        }

        public override bool CanConvertTo(
            ITypeDescriptorContext context,
            Type destinationType)
        {
            if (destinationType == typeof(TDestination))
            {
                return true;
            }

            return destinationType == typeof(TSource)
                   && _supportsConversionFromDestinationToSource;
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            // TypeConverter's one-argument CanConvertFrom forwards to the context overload with a
            // null context, so it reaches the check above.
            if (!CanConvertFrom(value.GetType()))
            {
                throw new NotSupportedException(
                    $"conversion from type '{value.GetType()}' is not supported!");
            }

            return ConvertObject(value);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));

            if (!CanConvertFrom(context, value.GetType()))
            {
                throw new ArgumentException(
                    $"'{value.GetType()}' is not a supported type to convert from!",
                    nameof(value));
            }

            if (!CanConvertTo(destinationType))
            {
                throw new NotSupportedException(
                    $"conversion to type '{destinationType}' is not supported!");
            }

            return ConvertObject(value);
        }

        /// <summary>
        /// Any value that is not exactly TSource is cast to TDestination, because the callers have
        /// already rejected other types.
        /// </summary>
        private object ConvertObject(object data)
        {
            if (data.GetType() == typeof(TSource))
            {
                return Convert((TSource) data);
            }

            return Convert((TDestination) data);
        }

        /// <summary>
        /// Both overloads throw until overridden, so a derived class must implement each direction
        /// it reports as supported.
        /// </summary>
        protected virtual TDestination Convert(TSource data)
        {
            throw new NotImplementedException();
        }

        protected virtual TSource Convert(TDestination data)
        {
            throw new NotImplementedException();
        }
    }
}
