/*
 * Copies each field of a Squirrel ReleaseEntry into a new ReleaseInformation, with two names
 * changed. CanConvertFrom and ConvertFrom accept only that source type. A null value is not a
 * ReleaseEntry, so it goes to the base call like any other source.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Dordanor.ApplicationUpdateService.Data;

namespace Dordanor.ApplicationUpdateService.UpdateManager.Squirrel
{
    /// <summary>
    /// Maps Squirrel's ReleaseEntry to ReleaseInformation; any other source type falls back to the
    /// base TypeConverter.
    /// </summary>
    class ReleaseEntryConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // The test is an exact type match, so a type derived from ReleaseEntry is not reported
            // here. ConvertFrom's pattern test would still accept an instance of one.
            return sourceType == typeof(global::Squirrel.ReleaseEntry) ||
                   base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is global::Squirrel.ReleaseEntry releaseEntry)
                return Convert(releaseEntry);

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Filesize becomes FileSize and SHA1 becomes Sha1. A ReleaseEntry field not listed here
        /// never reaches ReleaseInformation.
        /// </summary>
        private ReleaseInformation Convert(global::Squirrel.ReleaseEntry releaseEntry)
        {
            return new ReleaseInformation()
            {
                Version = releaseEntry.Version,
                BaseUrl = releaseEntry.BaseUrl,
                Filename = releaseEntry.Filename,
                FileSize = releaseEntry.Filesize,
                IsDelta = releaseEntry.IsDelta,
                PackageName = releaseEntry.PackageName,
                Sha1 = releaseEntry.SHA1
            };
        }
    }
}
