/*
 * Binds a single IComparerAccuracySetting to the settings UI. Accuracy, Threshold and SelectedUnit
 * read and write the wrapped setting directly, and raise PropertyChanged only when the value
 * actually changes. Initialize must be called before any of these properties is read. It needs
 * UnitsProvider to have been injected by Unity, because it fills AvailableUnits from that provider
 * for the setting's category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using HdmbComparer.Configuration;
using HdmbComparer.Util;
using Unity;

namespace HdmbComparer.ViewModels
{
    public class AccuracySettingViewModel : INotifyPropertyChanged, IAccuracySettingViewModel
    {
        private IComparerAccuracySetting _accuracySetting;

        [Unity.Dependency]
        public IUnitsProvider UnitsProvider { get; set; }

        /// <summary>
        /// Called by the factory right after the container has resolved this instance, so
        /// UnitsProvider is already set at this point.
        /// </summary>
        public void Initialize(IComparerAccuracySetting accuracySetting)
        {
            _accuracySetting = accuracySetting;
            UnitCategory = accuracySetting.UnitCategory;
            // The list is taken once, here, for the category captured at initialization.
            AvailableUnits = UnitsProvider.GetUnits(accuracySetting.UnitCategory);
        }

        public string UnitCategory { get; private set; }

        public double Accuracy
        {
            get => _accuracySetting.Accuracy;
            set
            {
                // Any nonzero difference counts as a change, so writing back the same number
                // raises no notification.
                if (Math.Abs(_accuracySetting.Accuracy - value) > 0)
                {
                    _accuracySetting.Accuracy = value;
                    OnPropertyChanged(nameof(Accuracy));
                }
            }
        }

        public double Threshold
        {
            get => _accuracySetting.ConsiderAsZeroThreshold;
            set
            {
                if (Math.Abs(_accuracySetting.ConsiderAsZeroThreshold - value) > 0)
                {
                    _accuracySetting.ConsiderAsZeroThreshold = value;
                    OnPropertyChanged(nameof(Threshold));
                }
            }
        }

        public IList<string> AvailableUnits { get; private set; }
        public string SelectedUnit
        {
            get => _accuracySetting.Unit;
            set
            {
                // Compares the strings by value, so setting the unit that is already selected
                // raises no notification.
                if (_accuracySetting.Unit != value)
                {
                    _accuracySetting.Unit = value;
                    OnPropertyChanged(nameof(SelectedUnit));
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
