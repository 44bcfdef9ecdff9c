/*
 * Abstracts file dialogs for loading and saving. Each Get method hands back the chosen name or
 * names through its out parameter and returns a bool. The filename properties are observable
 * through INotifyPropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace Dordanor.VellelioLab.Io
{
    public interface IGetFilenameDialog:INotifyPropertyChanged
    {
        bool GetFilenameForSaveAsTemplate(out string fileNameAs, string defaultExt, string filter);
        bool GetFilenameForSaveAs(out string fileNameAs, string defaultExt, string filter);
        bool GetFilenameForLoad(out string fileNameLoad, string defaultExt, string filter);
        bool GetFilenamesForLoad(out IList<string> fileNameLoad, string defaultExt, string filter);
        /// <summary>
        /// This overload adds a dialog title to the multi-file load.
        /// </summary>
        bool GetFilenamesForLoad(out IList<string> fileNameLoad, string defaultExt, string filter, string title);
        bool GetFilenameForLoadTemplate(out string fileNameLoad, string defaultExt, string filter);
        MessageBoxResult SaveCurrent();
        string FileNameCurrent { get; set; }
        string TemplateFileNameCurrent { get; set; }
        string FileNameNext { get; set; }
        string DefaultDataFilePath { get; set; }
    }
}
