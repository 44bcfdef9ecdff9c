/*
 * Maps Squirrel's UpdateInfo onto UpdateInformation; TypeDescriptor finds it through the attribute
 * on that class. ConvertFrom and ConvertTo both hand an UpdateInfo to Convert, and any other input
 * falls through to the base TypeConverter, which throws NotSupportedException. Each release entry
 * is converted by the ReleaseInformation converter, so the mapping of single releases lives in
 * ReleaseEntryConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Dordanor.ApplicationUpdateService.Data;

namespace Dordanor.ApplicationUpdateService.UpdateManager.Squirrel
{
    class UpdateInfoConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Only UpdateInfo is added as a source type; the base answers for every other type.
            return sourceType == typeof(global::Squirrel.UpdateInfo) ||
                   base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is global::Squirrel.UpdateInfo updateInfo)
                return Convert(updateInfo);
            
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(UpdateInformation) ||
                   base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Both the value type and the target type must match; otherwise the base converter
            // decides.
            if (value is global::Squirrel.UpdateInfo updateInfo && destinationType == typeof(UpdateInformation))
                return Convert(updateInfo);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private UpdateInformation Convert(global::Squirrel.UpdateInfo updateInfo)
        {
            // Looked up once and reused for every release in the list.
            var converter = TypeDescriptor.GetConverter(typeof(ReleaseInformation));
            // Select keeps the order of ReleasesToApply, null installed or future entries stay
            // null instead of reaching the converter, and PackageDirectory is copied as is.
            return new UpdateInformation()
            {
                ReleasesToApply = updateInfo.ReleasesToApply.Select(releaseEntry =>
                    (ReleaseInformation) converter.ConvertFrom(releaseEntry)).ToList(),
                CurrentlyInstalledVersion = updateInfo.CurrentlyInstalledVersion != null
                    ? (ReleaseInformation) converter.ConvertFrom(updateInfo.CurrentlyInstalledVersion)
                    : null,
                FutureReleaseEntry = updateInfo.FutureReleaseEntry != null
                    ? (ReleaseInformation) converter.ConvertFrom(updateInfo.FutureReleaseEntry)
                    : null,
                PackageDirectory = updateInfo.PackageDirectory
            };
        }
    }
}
