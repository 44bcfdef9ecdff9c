/*
 * Abstraction over the Microsoft.Win32 open file dialog, letting callers set its filter, folder
 * and checks, show it, then read the chosen names or open the chosen files as streams.
 * OpenFileDialogService forwards each member to one wrapped dialog, so settings and results
 * persist between calls until Reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using System.Windows;

namespace Dordanor.Fmu.Common.UiServices
{
   public interface IOpenFileDialogService
   {
      bool Multiselect { get; set; }
      bool ReadOnlyChecked { get; set; }
      bool ShowReadOnly { get; set; }

      Stream OpenFile();
      Stream[] OpenFiles();

      void Reset();
      bool ValidateNames { get; set; }

      string Title { get; set; }
      bool RestoreDirectory { get; set; }
      string InitialDirectory { get; set; }
      int FilterIndex { get; set; }
      string Filter { get; set; }

      string[] FileNames { get; }
      string FileName { get; set; }
      string[] SafeFileNames { get; }
      IList<FileDialogCustomPlace> CustomPlaces { get; set; }
      string SafeFileName { get; }

      string DefaultExt { get; set; }
      bool CheckPathExists { get; set; }
      bool CheckFileExists { get; set; }
      bool AddExtension { get; set; }
      bool DereferenceLinks { get; set; }
      event CancelEventHandler FileOk;
      object Tag { get; set; }

      /// <summary>
      /// Returns true when the user confirms a choice, after which FileName or FileNames hold the
      /// selection; FileOk fires only during this call.
      /// </summary>
      Nullable<bool> ShowDialog();
      Nullable<bool> ShowDialog(Window owner);
   }
}
