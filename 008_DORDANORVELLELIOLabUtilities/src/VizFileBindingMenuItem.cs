/*
 * Menu item for a file binding whose identity is the bound source's full name. Two items for the
 * same file compare equal and hash alike, whatever command they carry.
 */
using DORDANOR.VELLELIO.Lab.DataTypes.DataSource;
using System;
using System.Windows.Input;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    public class VizFileBindingMenuItem : VizFileNameMenuItem
    {
        /// <summary>
        /// The source's full name and the command are handed to the base item.
        /// </summary>
        public VizFileBindingMenuItem(FileBinding fileBinding, ICommand command) :
            base(fileBinding.Source.FullName, command)
        {
            FileBinding = fileBinding;
        }

        public FileBinding FileBinding { get; }

        public override bool Equals(object obj)
        {
            VizFileBindingMenuItem other = obj as VizFileBindingMenuItem;
            // The comparison is case-sensitive, so paths differing only in letter case are
            // different items.
            return other != null &&
                FileBinding.Source.FullName.Equals(other.FileBinding.Source.FullName);
        }

        public override int GetHashCode()
        {
            return FileBinding.Source.FullName.GetHashCode();
        }
    }
}
