using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    /// Hands out names derived from FavoriteName that differ from every name this instance returned
    /// before.
    /// </summary>
    public class UniqueNameProvider
    {
        public string FavoriteName { get; set; }

        public UniqueNameProvider()
        {
            FavoriteName = "empty";
        }

        protected List<string> UsedNames = new List<string>();

        public string GetUniqueNameForExcel()
        {
            // Excel limits sheet names to 31 characters and forbids [ ] / ? * \ in them.
            return GetUniqueName(31, @"[\[/\?\]\*\\]", "_");
        }

        /// <summary>
        /// Returns a unique name derived from FavoriteName:
        ///    it is cut to maxLength characters,
        ///    matches of pattern are replaced by replacement,
        ///    and a counter is appended while the name is already in use.
        /// </summary>
        private string GetUniqueName(int maxLength, string pattern, string replacement)
        {
            string name = FavoriteName;
            if (name.Length > maxLength)
            {
                name = name.Substring(0, maxLength);
            }

            if (pattern.Length > 0)
            {
                name = Regex.Replace(name, pattern, replacement);
            }

            string baseName = name;
            int i = 1;
            while (true)
            {
                if (!UsedNames.Contains(name))
                    break;

                // Each try is the base name plus its counter: "Data" taken repeatedly gives "Data-1",
                // then "Data-2". The base is cut from the end so the result stays within maxLength.
                string append = "-" + i;
                int length = baseName.Length + append.Length;
                name = baseName;

                if (length > maxLength)
                {
                    int diff = length - maxLength;
                    name = name.Substring(0, name.Length - diff);
                }

                name += append;
                i++;
            }

            UsedNames.Add(name);
            return name;
        }


        /// <summary>
        /// Same loop without the length limit or character replacement. It shares UsedNames with
        /// the Excel variant.
        /// </summary>
        public string GetUniqueName()
        {
            string name = FavoriteName;
            int i = 1;
            while (true)
            {
                if (!UsedNames.Contains(name))
                    break;

                string suffix = "-" + i;
                name = FavoriteName + suffix;
                i++;
            }

            UsedNames.Add(name);
            return name;
        }
    }
}
