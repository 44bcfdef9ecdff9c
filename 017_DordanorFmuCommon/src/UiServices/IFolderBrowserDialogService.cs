/*
 * Abstraction over a Windows Forms folder browser: callers set its options, call ShowDialog and
 * read SelectedPath, and FolderBrowserDialogService raises HelpRequest only while ShowDialog runs.
 */
using System;
using System.Windows.Forms;

namespace Dordanor.Fmu.Common.UiServices
{
   public interface IFolderBrowserDialogService
   {
      bool ShowNewFolderButton { get; set; }
      string SelectedPath { get; set; }
      Environment.SpecialFolder RootFolder { get; set; }
      string Description { get; set; }
      event EventHandler HelpRequest;
      void Reset();
      object Tag { get; set; }
      DialogResult ShowDialog();
      DialogResult ShowDialog(IWin32Window owner);
   }
}
