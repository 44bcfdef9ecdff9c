/*
 * Drives a setup window that binds to itself, reporting and repairing the license configuration
 * and cleaning up the analysis server's registrations. Construction fills the bound values once:
 * adapter addresses, a row per version license key plus one for the license path variable, and the
 * .NET Framework label. Buttons then write missing registry keys, replace the user license path,
 * or unpack an FMU archive and run the server inside it with four registration switches. Actions
 * that touch the server first ask to stop running copies, and outcomes appear as rows in the two
 * observable lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace Dordanor.Vellelio.SetupUtilityApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
  {
    /// <summary>
    /// Rows for the latest registry clean-up. They are cleared at the start of each run and added
    /// step by step, so the bound list updates as they arrive.
    /// </summary>
    public ObservableCollection<StateMessage> RegistryCleanUpStatesStatus { get; set; } =
      new ObservableCollection<StateMessage>();

    /// <summary>
    /// Rows for the latest attempt to apply the license path, cleared on each click.
    /// </summary>
    public ObservableCollection<StateMessage> ApplyLicenseStates { get; set; } =
      new ObservableCollection<StateMessage>();

    private List<StateMessage> _licenseStates;
    private Dictionary<string, string> _macs;
    private bool _fixRequired;
    private string _windowTitle;

    /// <summary>
    /// DataContext is the window itself. The Init calls come after InitializeComponent because they
    /// write to named controls such as UacButtonIcon and TextBoxLicensePath, which exist only once
    /// the XAML is loaded.
    /// </summary>
    public MainWindow()
    {
      DataContext = this;
      InitializeComponent();
      InitUi();
      InitHostIdView();
      InitLicenseState();
      InitLicensePath();
      InitNetFrameworkState();
    }

    /// <summary>
    /// True when any license row failed. It is set by InitLicenseState and raised through
    /// PropertyChanged for bound controls.
    /// </summary>
    public bool FixRequired
    {
      get => _fixRequired;
      set
      {
        _fixRequired = value;
        NotifyPropertyChanged(nameof(FixRequired));
      }
    }

    public string WindowTitle
    {
      get => _windowTitle;
      set
      {
        _windowTitle = value;
        NotifyPropertyChanged(nameof(WindowTitle));
      }
    }

    public List<StateMessage> LicenseStatus
    {
      get => _licenseStates;
      set
      {
        _licenseStates = value;
        NotifyPropertyChanged(nameof(LicenseStatus));
      }
    }

    public Dictionary<string, string> Macs
    {
      get => _macs;
      set
      {
        _macs = value;
        NotifyPropertyChanged(nameof(Macs));
      }
    }

    private void InitUi()
    {
      UacButtonIcon.Source = UacShieldIconHelper.GetUacIcon();
      WindowTitle = BuildWindowTitleFromAssemblyAttributes(); 
    }

    /// <summary>
    /// A missing attribute yields null, which concatenates as empty, so a build without a title
    /// shows a leading space and the version.
    /// </summary>
    private string BuildWindowTitleFromAssemblyAttributes()
    {
      var assembly = Assembly.GetExecutingAssembly();
      var title = (assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute)).SingleOrDefault() as
        AssemblyTitleAttribute)?.Title;
      var version = (assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute)).SingleOrDefault() as
        AssemblyFileVersionAttribute)?.Version;

      WindowTitle = title + " " + version; 
      return WindowTitle;
    }

    private void InitLicensePath()
    {
      TextBoxLicensePath.Text = LicenseHelper.GetUserEnvironmentVariable();
    }

    /// <summary>
    /// The list is rebuilt whole rather than edited in place, because List reports no changes.
    /// Assigning the property raises PropertyChanged so the rows refresh.
    /// </summary>
    private void InitLicenseState()
    {
      LicenseStatus = new List<StateMessage>()
      {
        GetLicenseActivationState(LicenseHelper.IsVellelio13LmxLicenseKeySet(), "13"),
        GetLicenseActivationState(LicenseHelper.IsVellelio131LmxLicenseKeySet(), "13.1"),
        GetLicenseActivationState(LicenseHelper.IsVellelio132LmxLicenseKeySet(), "13.2"),
        GetLmxEnvironmentVariabelState()
      };

      // Any failing row, including an unset or invalid license path, asks for a fix. All four
      // passing clears it.
      FixRequired = _licenseStates.Any(s => s.State == false);
    }

    /// <summary>
    /// Null and an empty string from the helper each get their own label; any other value is shown
    /// as returned.
    /// </summary>
    private void InitNetFrameworkState()
    {
      var netFx = NetFrameworkHelper.GetLatestNetFramework();
      if (netFx == null)
      {
        LabelNetFramework.Content = "< 4.5";
        return;
      }

      if (netFx == string.Empty)
      {
        LabelNetFramework.Content = "Unknown";
        return;
      }

      LabelNetFramework.Content = netFx;
    }

    /// <summary>
    /// Three outcomes in order: an unset variable gives Missing, a value that fails validation
    /// gives Error, and otherwise the row shows the value with OK.
    /// </summary>
    private StateMessage GetLmxEnvironmentVariabelState()
    {
      var value = LicenseHelper.GetUserEnvironmentVariable();
      if (string.IsNullOrEmpty(value))
      {
        return new StateMessage
        {
          Message = "Environment variable for VELLELIO license", State = false, StateString = "Missing"
        };
      }

      if (!LicenseHelper.IsValidLicensePath(value))
      {
        return new StateMessage
        {
          Message = "Invalid license path",
          State = false,
          StateString = "Error"
        };
      }

      var message = new StateMessage
      {
        Message = "Environment Variable for VELLELIO license: " + value, State = true, StateString = "OK"
      };

      return message;
    }

    private StateMessage GetLicenseActivationState(bool isVellelioLmxLicenseKeySet, string version)
    {
      return new StateMessage
      {
        State = isVellelioLmxLicenseKeySet,
        StateString = isVellelioLmxLicenseKeySet ? "OK" : "Missing",
        Message = $"License activation for VELLELIO {version}"
      };
    }

    private void InitHostIdView()
    {
      Macs = MacAddressHelper.GetMacAddresses();
    }

    #region ClicK_Handler 

    /// <summary>
    /// Copies one line per adapter as address;description, for example 00-11-22-AA-BB-CC;Ethernet
    /// adapter, joined by line breaks. With no adapters the clipboard gets an empty string.
    /// </summary>
    private void ButtonMacToClipboard_OnClick(object sender, RoutedEventArgs e)
    {
      var socketBuilder = _macs.Select(d => d.Key + ";" + d.Value); 
      string data = string.Join(Environment.NewLine, socketBuilder);
      Clipboard.SetData(DataFormats.Text, data); 
    }

    #endregion ClicK_Handler

    #region INotifyPropertyChanged Implementation

    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged(string info)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
    }

    #endregion INotifyPropertyChanged Implementation

    #region User License File Path / Environment Variables

    /// <summary>
    /// Writes only the version keys not yet set to Lmx, then rebuilds the rows so the list and
    /// FixRequired match the registry. The license path row is only re-read.
    /// </summary>
    private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
    {
      if (LicenseHelper.IsVellelio13LmxLicenseKeySet() == false)
        LicenseHelper.SetVellelio13LicenseKey();

      if (LicenseHelper.IsVellelio131LmxLicenseKeySet() == false)
        LicenseHelper.SetVellelio131LicenseKey();

      if (LicenseHelper.IsVellelio132LmxLicenseKeySet() == false)
        LicenseHelper.SetVellelio132LicenseKey();

      InitLicenseState();
    }

    private void ButtonApplyLicensePath_OnClick(object sender, RoutedEventArgs e)
    {
      ApplyLicenseStates.Clear();
      // The wait cursor shows while the UI thread sleeps for one second, and it is reset before
      // validation begins.
      Mouse.OverrideCursor = Cursors.Wait;
      System.Threading.Thread.Sleep(1000);
      Mouse.OverrideCursor = Cursors.Arrow;

      // The path is validated before any server is stopped, so invalid input never ends running
      // processes.
      if (!LicenseHelper.IsValidLicensePath(TextBoxLicensePath.Text))
      {
        MessageBox.Show("The specified license path setting is not valid!",
          "Error applying license path",
          MessageBoxButton.OK,
          MessageBoxImage.Hand);

        ApplyLicenseStates.Add(
          new StateMessage
          {
            Message = "License update failed! The specified license path setting is not valid!",
            State = false,
            StateString = "Failed"
          });

        return;
      }

      if (StopVellelioAnalysisServers() == false)
      {
        ApplyLicenseStates.Add(
          new StateMessage
          {
            Message = "License update aborted! \"VellelioAnalysisServer.exe\" is still running on the system!",
            State = false,
            StateString = "Failed"
          });
        return;
      }

      // The text replaces the whole user value instead of adding to it, unlike AddLicensePath.
      LicenseHelper.SetUserEnvironmentVariable(TextBoxLicensePath.Text);
      ApplyLicenseStates.Add(
        new StateMessage
        {
          Message = "License updated successfully!",
          State = true,
          StateString = "OK"
        });
    }

    #endregion

    #region Registry Clean-Up

    private void ButtonBrowseFmu_OnClick(object sender, RoutedEventArgs e)
    {
      var fmuFileDlg = new OpenFileDialog
      {
        InitialDirectory = @"C:\",
        Filter = "FMU file (*.fmu)|*.fmu",
        RestoreDirectory = true
      };

      if (fmuFileDlg.ShowDialog() == true)
        TextBoxFmuPath.Text = fmuFileDlg.FileName;
    }

    private void ButtonApplyRegClean_OnClick(object sender, RoutedEventArgs e)
    {
      RegistryCleanUpStatesStatus.Clear();

      // Quotes are removed so a path pasted with surrounding quotation marks still resolves.
      var fmuPath = TextBoxFmuPath.Text.Replace("\"", "");
      if (File.Exists(fmuPath) == false)
      {
        MessageBox.Show("Please specify a valid FMU path first!",
          "Warning",
          MessageBoxButton.OK,
          MessageBoxImage.Warning);
        return;
      }

      // Servers are stopped before anything is unpacked. A refusal leaves one failure row and
      // creates no temporary folder.
      if (StopVellelioAnalysisServers() == false)
      {
        RegistryCleanUpStatesStatus.Add(
          new StateMessage
          {
            Message = "Clean up aborted! \"VellelioAnalysisServer.exe\" is still running on the system!",
            State = false,
            StateString = "Failed"
          });
        return;
      }

      // A file that cannot be unpacked leaves no folder, so nothing more runs.
      var unpackFolder = UnpackFmu(fmuPath);
      if (Directory.Exists(unpackFolder))
      {
        // Each registration run waits for its process to exit, so the folder is deleted only after
        // the server binary has finished.
        RunRegistryCleanUp(unpackFolder);

        // Clean-up
        CleanUnpackFolder(unpackFolder);
      }
    }

    /// <summary>
    /// Returns true when none are running or the user agreed to kill them; on a refusal the caller
    /// adds its own failure row.
    /// </summary>
    private bool StopVellelioAnalysisServers()
    {
      var processes = Process.GetProcessesByName("VellelioAnalysisServer");
      if (processes.Length > 0)
      {
        if (MessageBox.Show("There are one or more \"VellelioAnalysisServer.exe\" running. Do you want to stop them?",
          "Warning",
          MessageBoxButton.YesNo,
          MessageBoxImage.Warning) == MessageBoxResult.Yes)
        {
          foreach (var process in processes)
            process.Kill();

          return true;
        }

        return false;
      }

      return true;
    }

    /// <summary>
    /// Extracts into a new randomly named folder under the temp directory, so repeated runs do not
    /// mix with earlier contents. Only InvalidDataException is handled here; other extraction
    /// errors reach the click handler.
    /// </summary>
    private string UnpackFmu(string fmuPath)
    {
      var unpackFolder =
        Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Directory.CreateDirectory(unpackFolder);
      try
      {
        ZipFile.ExtractToDirectory(fmuPath, unpackFolder);
      }
      catch (InvalidDataException)
      {
        // A corrupt or non-zip file: the folder goes again and the failure is listed.
        CleanUnpackFolder(unpackFolder);
        RegistryCleanUpStatesStatus.Add(
          new StateMessage
          {
            Message = "Could not unpack the FMU!",
            State = false,
            StateString = "Failed"
          });
      }
      // The path is returned even after a failed extraction. The caller tells success from failure
      // by whether the folder still exists.
      return unpackFolder;
    }

    /// <summary>
    /// Expects the server at binaries\vellelio inside the archive. The runs go per-user first
    /// without elevation, then system-wide with elevation. Each run adds its own row, so a failed
    /// run does not stop the later ones.
    /// </summary>
    private void RunRegistryCleanUp(string unpackFolder)
    {
      var vellelioAnalysisPath = Path.Combine(unpackFolder, @"binaries\vellelio", @"VellelioAnalysisServer.exe");
      if (File.Exists(vellelioAnalysisPath) == false)
      {
        RegistryCleanUpStatesStatus.Add(
          new StateMessage
          {
            Message = "Could not find \"VellelioAnalysisServer.exe\" in the FMU!",
            State = false,
            StateString = "Failed"
          });
        return;
      }

      RunVellelioAnalysisRegProcess(vellelioAnalysisPath, false, "/regserverperuser", "per-user registration");
      RunVellelioAnalysisRegProcess(vellelioAnalysisPath, false, "/unregserverperuser", "per-user un-registration");
      RunVellelioAnalysisRegProcess(vellelioAnalysisPath, true, "/regserver", "system-wide registration");
      RunVellelioAnalysisRegProcess(vellelioAnalysisPath, true, "/unregserver", "system-wide un-registration");
    }

    /// <summary>
    /// Maps the helper's result tuple onto a row labelled OK or Failed.
    /// </summary>
    private void RunVellelioAnalysisRegProcess(string vellelioAnalysisPath, bool runAsAdmin, string command,
      string longCommandText)
    {
      var (success, message) =
        VellelioAnalysisRegistrationHelper.RunVellelioAnalysisRegProcess(vellelioAnalysisPath, runAsAdmin, command,
          longCommandText);
      RegistryCleanUpStatesStatus.Add(
        new StateMessage
        {
          Message = message,
          State = success,
          StateString = success ? "OK" : "Failed"
        });
    }

    /// <summary>
    /// Deletes recursively and does nothing when the folder is already gone, so it can follow a
    /// failed extraction that removed it.
    /// </summary>
    private void CleanUnpackFolder(string unpackFolder)
    {
      if (Directory.Exists(unpackFolder))
        Directory.Delete(unpackFolder, true);
    }

    #endregion

  }

}
