/*
 * Bindable menu item model pairing a command with text, check and enable state and visibility,
 * raising PropertyChanged as these change. Every setter except Command raises the event only when
 * the value actually differs. Equality and hashing use Text alone, so two items with the same text
 * count as duplicates in sets or lookups, whatever their commands. The file-name subtype compares
 * Text case-insensitively through ToLowerInvariant.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace DORDANOR.VELLELIO.Lab.Utilities {
    public class VizMenuItem<CommandType> : INotifyPropertyChanged
        
        where CommandType: ICommand 
        {
        private CommandType command;
        private bool isCheckable;
        private string  text;
        private Visibility _Visibility;
        private bool isEnabled;
        private bool isChecked;
        /// <summary>
        /// Raises PropertyChanged on every set, even when the same command is assigned again.
        /// </summary>
        public CommandType Command {
            get {
                return command;
            }
            set {
                command = value;
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs("Command"));
                }
            }
        }
        public bool IsCheckable {
            get {
                return isCheckable;
            }
            set {
                if (isCheckable != value) {
                    isCheckable = value;
                    if (PropertyChanged != null) {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsCheckable"));
                    }
                }
            }
        }
        /// <summary>
        /// Defaults to Visible, the zero value of Visibility, because the constructor never sets
        /// it.
        /// </summary>
        public Visibility Visibility {
            get {
                return _Visibility;
            }
            set {
                if (value != _Visibility) {
                    _Visibility = value;
                    if (PropertyChanged != null) {
                        PropertyChanged(this, new PropertyChangedEventArgs("Visibility"));
                    }
                }
            }
        }
        public String Text {
            get {
                return text;
            }
            set {
                if (text != value) {
                    text = value;
                    if (PropertyChanged != null) {
                        PropertyChanged(this, new PropertyChangedEventArgs("Text"));
                    }
                }
            }
        }
        public bool IsEnabled {
            get {
                return isEnabled;
            }
            set {
                if (isEnabled != value) {
                    isEnabled = value;
                    if (PropertyChanged != null) {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsEnabled"));
                    }
                }
            }
        }
        public bool IsChecked {
            get {
                return isChecked;
            }
            set {
                if (isChecked != value) {
                    isChecked = value;
                    if (PropertyChanged != null) {
                        PropertyChanged(this, new PropertyChangedEventArgs("IsChecked"));
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the setters, but no handler can be attached yet, so none of these changes
        /// reaches a listener.
        /// </summary>
        public VizMenuItem(String item, CommandType command) {
            Text = item;
            Command = command;
            IsCheckable = false;
            IsEnabled = true;
        }
        /// <summary>
        /// Chains to the two-argument constructor, then overrides IsCheckable.
        /// </summary>
        public VizMenuItem(String item, CommandType command, bool checkable) : this(item, command) {
            IsCheckable = checkable;
        }
        /// <summary>
        /// Requires the exact same runtime type, so a base item never equals a subtype item with
        /// the same text. A null argument throws, because GetType is called on it.
        /// </summary>
        public override bool Equals(object obj) {
            if (GetType() != obj.GetType()) {
                return false;
            } else {
                return Text == (obj as VizMenuItem<CommandType>).Text;
            }
        }

        /// <summary>
        /// Hashes the same Text that Equals compares; a null Text throws here.
        /// </summary>
        public override int GetHashCode() {
            return Text.GetHashCode();
        }
        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
    /// <summary>
    /// Text comparison ignores case; for example, "Data.txt" equals "data.TXT".
    /// </summary>
    public class VizFileNameMenuItem : VizMenuItem<ICommand> {
        public VizFileNameMenuItem(String item, ICommand command) : base( item, command) { }
        public override bool Equals(object obj) {

            if (GetType() != obj.GetType()) {
                return false;
            } else {
                return Text.ToLowerInvariant() == (obj as VizMenuItem<ICommand>).Text.ToLowerInvariant();
            }
        }

        /// <summary>
        /// Hashes the lowered text so items that are equal under Equals share a hash code.
        /// </summary>
        public override int GetHashCode() {
            return Text.ToLowerInvariant().GetHashCode();
        }
    }
}
