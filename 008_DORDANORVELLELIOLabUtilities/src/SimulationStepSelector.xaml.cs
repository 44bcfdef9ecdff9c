/*
 * Lets a user pick entries of PossibleValues, a list of doubles, through a text field, a slider
 * and six navigation buttons, and keeps the three views consistent. Each change to SelectionText,
 * SliderValue or SelectedIndices reaches a property-changed callback that calls
 * SynchronizedPropertyUpdate. That method fills in the unknown values through
 * CalculateMissingParameters, writes them back and recomputes which buttons are enabled, with a
 * flag that turns the nested callbacks from those writes into no-ops. Button presses, slider drags
 * and navigation keys bracket their changes with OnUndoableAction, which tells the
 * UndoableActionStarted command when to store or discard an undo state. Holding a button repeats
 * its step through a DispatcherTimer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Dordanor.Multilingual;

namespace DORDANOR.VELLELIO.Lab.Utilities
{
    /// <summary>
    ///     Interaction logic for SimulationStepSelector.xaml.
    /// </summary>
    public partial class SimulationStepSelector
    {
        public SimulationStepSelector()
        {
            InitializeComponent();
            // Its change callback runs a sync at once; with no PossibleValues yet, that sync
            // replaces the empty list with {0}, keeps the slider at 0 and disables every button
            // and the text field.
            SelectedIndices = new List<int>();

            // Watching IsPressed through its property descriptor reports both the press and the
            // release of each navigation button to NavigationIsPressedChanged.
            var pressedpropertyDescriptor
                = DependencyPropertyDescriptor.FromProperty(ButtonBase.IsPressedProperty, typeof (Button));
            pressedpropertyDescriptor.AddValueChanged(ToLeftmost, NavigationIsPressedChanged);
            pressedpropertyDescriptor.AddValueChanged(ToLeftPage, NavigationIsPressedChanged);
            pressedpropertyDescriptor.AddValueChanged(ToLeftStep, NavigationIsPressedChanged);
            pressedpropertyDescriptor.AddValueChanged(ToRightStep, NavigationIsPressedChanged);
            pressedpropertyDescriptor.AddValueChanged(ToRightPage, NavigationIsPressedChanged);
            pressedpropertyDescriptor.AddValueChanged(ToRightmost, NavigationIsPressedChanged);
            // The descriptor holds its handlers strongly: they come off while the control is
            // unloaded, so it and its timer can be freed, and go on again when it is loaded.
            var navigationButtons = new[] { ToLeftmost, ToLeftPage, ToLeftStep, ToRightStep, ToRightPage, ToRightmost };
            Unloaded += (sender, args) =>
            {
                _timer.Stop();
                foreach (var button in navigationButtons)
                    pressedpropertyDescriptor.RemoveValueChanged(button, NavigationIsPressedChanged);
            };
            Loaded += (sender, args) =>
            {
                foreach (var button in navigationButtons)
                {
                    // Removing first keeps a button from holding the handler twice, because the
                    // constructor has already added it before the first load.
                    pressedpropertyDescriptor.RemoveValueChanged(button, NavigationIsPressedChanged);
                    pressedpropertyDescriptor.AddValueChanged(button, NavigationIsPressedChanged);
                }
            };

            // The first tick comes 700 ms after a press and later ticks every 100 ms;
            // NavigationIsPressedChanged and _timer_Tick set these intervals.
            _timer = new DispatcherTimer();
            _timer.Tick += _timer_Tick;

            _tbSelection.ToolTip = Resource.SingleStepSelectionToolTip;
        }


        public String LabelText
        {
            get => GetValue(LabelTextProperty) as String;
            set => SetValue(LabelTextProperty, value);
        }

        /// <summary>
        /// The slider spans from the first to the last element, and a replacement list resets the
        /// slider and the selection only when its contents differ from the old one.
        /// </summary>
        public List<double> PossibleValues
        {
            get => GetValue(PossibleValuesProperty) as List<double>;
            set => SetValue(PossibleValuesProperty, value);
        }

        /// <summary>
        /// Only a new List instance triggers the sync; changing the current list in place raises no
        /// property change.
        /// </summary>
        public List<int> SelectedIndices
        {
            get => GetValue(SelectedIndicesProperty) as List<int>;
            set => SetValue(SelectedIndicesProperty, value);
        }

        /// <summary>
        /// The base control has no storage for these two, yet the sync and OnPossibleValuesChanged
        /// read them, so setting a non-empty PossibleValues or SelectionText needs a descendant
        /// that overrides both, such as SingleStepSelector.
        /// </summary>
        public virtual String SelectionText
        {
            get { throw new NotImplementedException("try a descendant class"); }
            set { throw new NotImplementedException("try a descendant class"); }
        }

        public virtual bool MultipleSelectionAllowed
        {
            get { throw new NotImplementedException("try a descendant class"); }
        }

        /// <summary>
        /// This flag and the three below are written by UpdateButtonsEnabledState after each sync
        /// and when PossibleValues becomes empty.
        /// </summary>
        internal bool IncrementEnabled
        {
            get => (bool) GetValue(IncrementEnabledProperty);
            set => SetValue(IncrementEnabledProperty, value);
        }

        internal bool DecrementEnabled
        {
            get => (bool) GetValue(DecrementEnabledProperty);
            set => SetValue(DecrementEnabledProperty, value);
        }

        internal bool NavigationButtonsEnabled
        {
            get => (bool) GetValue(NavigationButtonsEnabledProperty);
            set => SetValue(NavigationButtonsEnabledProperty, value);
        }

        internal bool TextFieldEnabled
        {
            get => (bool) GetValue(TextFieldEnabledProperty);
            set => SetValue(TextFieldEnabledProperty, value);
        }

        /// <summary>
        /// Number of steps the page buttons move; default 10, clamped at both ends by
        /// determineNewSelectedIndex.
        /// </summary>
        public int NavigationPageSize
        {
            get => (int) GetValue(NavigationPageSizeProperty);
            set => SetValue(NavigationPageSizeProperty, value);
        }

        /// <summary>
        /// A change goes through OnSliderValueChanged, which maps it to the index FindNearestIndex
        /// returns.
        /// </summary>
        internal double SliderValue
        {
            get => (double) GetValue(SliderValueProperty);
            set => SetValue(SliderValueProperty, value);
        }


        /// <summary>
        /// Receives UndoState.Store or UndoState.Discard as its parameter; while it is null,
        /// OnUndoableAction does nothing, not even track ActionInProgress.
        /// </summary>
        public ICommand UndoableActionStarted
        {
            get => GetValue(UndoableActionStartedProperty) as ICommand;
            set => SetValue(UndoableActionStartedProperty, value);
        }

        /// <summary>
        /// Slider movement is reported as a Walkthrough, so it only stores an undo state when no
        /// drag, key or button action is already in progress; that action stores once when it ends.
        /// A slider moved by the sync itself stores nothing, as the sync stores its own step.
        /// </summary>
        private static void OnSliderValueChanged(DependencyObject src, DependencyPropertyChangedEventArgs e)
        {
            var selector = (SimulationStepSelector) src;
            if (e.NewValue != null)
            {
                if (!selector._syncUpdateRunning)
                    selector.OnUndoableAction(ActionState.Walkthrough);

                // The raw value is passed as the slider value, so the sync does not move the
                // slider onto the step; only the text is replaced, e.g. a slider at 3.7 stays at
                // 3.7 while the text shows the value at the returned index.
                var value = (double) e.NewValue;
                SynchronizedPropertyUpdate(selector, value.ToString(), null, value,
                    new List<int> {selectionUtil.FindNearestIndex(selector.PossibleValues, value)});
            }
        }

        /// <summary>
        /// The old text is passed along so the sync can tell a real edit and store an undo state
        /// for it; indices and slider value are derived from the new text.
        /// </summary>
        protected static void OnSelectionTextChanged(DependencyObject src, DependencyPropertyChangedEventArgs e)
        {
            // only use single input
            var newValue = (string) e.NewValue;
            var oldValue = (string) e.OldValue;
            SynchronizedPropertyUpdate((SimulationStepSelector) src, newValue, oldValue, null, null);
        }

        private static void OnSelectedIndicesChanged(DependencyObject src, DependencyPropertyChangedEventArgs e)
        {
            var selector = (SimulationStepSelector) src;
            var selectedIndices = (List<int>) e.NewValue;
            // Only the indices are known here; text and slider value are recomputed from them.
            SynchronizedPropertyUpdate(selector, null, null, null, selectedIndices);
        }

        /// <summary>
        /// Uses the first selected index, or 0 when there is none. Navigation needs at least one
        /// value and a selection that is null or holds exactly one index, so an empty list disables
        /// it. Example: with 10 values and index 9, decrement is enabled and increment is not,
        /// since 9 &lt; 9 fails; with index 0 it is the reverse.
        /// </summary>
        private static void UpdateButtonsEnabledState(SimulationStepSelector stepSelector)
        {
            var indices = stepSelector.SelectedIndices;
            var selectedIndex = 0;
            if (indices != null && indices.Count >= 1)
            {
                selectedIndex = indices[0];
            }

            var possibleValueCount = 0;
            if (stepSelector.PossibleValues != null)
            {
                possibleValueCount = stepSelector.PossibleValues.Count;
            }

            var navButtonsEnabled = possibleValueCount > 0 && (indices == null || indices.Count == 1);
            stepSelector.NavigationButtonsEnabled = navButtonsEnabled;
            stepSelector.TextFieldEnabled = possibleValueCount > 0;
            stepSelector.DecrementEnabled = navButtonsEnabled && selectedIndex > 0;
            stepSelector.IncrementEnabled = navButtonsEnabled && (selectedIndex < possibleValueCount - 1);
        }

        private static void OnPossibleValuesChanged(DependencyObject src, DependencyPropertyChangedEventArgs e)
        {
            var stepSelector = (SimulationStepSelector) src;
            var newValues = (List<double>) e.NewValue;


            if (newValues != null && newValues.Count > 0)
            {
                // A list with the same elements in the same order leaves slider and selection
                // untouched.
                if (e.OldValue == null || !newValues.SequenceEqual((List<double>) e.OldValue))
                {
                    // The slider gets one tick per value.
                    stepSelector.valueSlider.Minimum = newValues[0];
                    stepSelector.valueSlider.Maximum = newValues[newValues.Count - 1];
                    stepSelector.valueSlider.Ticks = new DoubleCollection(newValues);

                    var selectedIndices = stepSelector.SelectedIndices;
                    // The text is read before SelectedIndices is reassigned, as that assignment
                    // runs its own sync, which may rewrite it.
                    var selectionText = stepSelector.SelectionText;
                    // Indices are clamped to the new length, and the resulting new list triggers a
                    // sync from the indices alone.
                    UpdateSelectedIndices(stepSelector, ref selectedIndices);
                    stepSelector.SelectedIndices = selectedIndices;

                    // A second sync with the text from before the change: for one in-range index
                    // the text ends as that step's value, for several indices the captured text is
                    // written back.
                    SynchronizedPropertyUpdate(stepSelector, selectionText, null, null, selectedIndices);
                }
            }
            else
            {
                // No values: the slider collapses to 0..0 without ticks, all buttons and the text
                // field are disabled, and SelectedIndices is left as it is.
                stepSelector.valueSlider.Minimum = 0;
                stepSelector.valueSlider.Maximum = 0;
                stepSelector.valueSlider.Ticks = new DoubleCollection();
                UpdateButtonsEnabledState(stepSelector);
            }
        }

        /// <summary>
        /// synchronizes the selection text, the slider value and the selected indices of the selector
        /// </summary>
        /// <remarks>
        /// Any parameter except for <param name="source"/> might be null.
        /// Any invocation that doesn't reveal the state of <paramref name="indices"/> must ensure that the 
        /// <see cref="SimulationStepSelector.SelectedIndices"/> property will not be set and thus synchronized.
        /// </remarks>
        /// <param name="source">the <see cref="SimulationStepSelector"/> to validate</param>
        /// <param name="selectionText">the selection Text or null if unknown</param>
        /// <param name="sliderValue">the slider value or null if unknown</param>
        /// <param name="indices">the new indices or null if unknown</param>
        private static void SynchronizedPropertyUpdate(SimulationStepSelector source, string selectionText, string oldSelectionText,
            double? sliderValue, List<int> indices)
        {
            // The flag, not the lock, ends the recursion: each setter below raises a change
            // callback on this thread that comes back here and returns at once, so nested
            // callbacks do no work of their own.
            lock (source)
            {
                if (source._syncUpdateRunning)
                {
                    // already running - in order to prevent an infinities loop, abort here
                    return;
                }

                source._syncUpdateRunning = true;
                try
                {
                    bool controlled = false;
                    CalculateMissingParameters(source, ref selectionText, ref sliderValue, ref indices);
                    // A real multiple selection counts as a finished edit: an undo state is stored
                    // at once and controlled keeps the slider and the text-edit branch below out
                    // of it. MultipleSelectionAllowed is read only when more than one index is
                    // present.
                    if (indices.Count > 1 && source.MultipleSelectionAllowed)
                    {
                        source.OnUndoableAction(ActionState.Leave);
                        controlled = true;
                    }

                    if (selectionText != null)
                    {
                        if (source.SelectionText == null || !source.SelectionText.Equals(selectionText))
                        {
                            source.SelectionText = selectionText;
                        }
                    }

                    // A text that differs from the previous one, as passed by
                    // OnSelectionTextChanged, stores an undo state through Leave, which also ends
                    // any open action; callers that pass no old text skip this.
                    if (selectionText != null && oldSelectionText != null && !selectionText.Equals(oldSelectionText)&& !controlled)
                    {
                        source.SelectionText = selectionText;
                        source.OnUndoableAction(ActionState.Leave);

                    }

                    // sliderValue is never null after CalculateMissingParameters, so the cast
                    // holds; several indices leave the slider where it is.
                    if (source.SliderValue != sliderValue && indices.Count == 1 && !controlled)
                    {
                        source.SliderValue = (double) sliderValue;
                    }

                    // Lists are compared by content, so an equal selection raises no further
                    // change; a changed one triggers OnSelectedIndicesChanged, which returns at
                    // once under the flag.
                    if (source.SelectedIndices == null || indices == null ||
                        !source.SelectedIndices.SequenceEqual(indices))
                    {
                        source.SelectedIndices = indices;
                    }

                    UpdateButtonsEnabledState(source);
                }
                catch (ApplicationException)
                {
                    // this exception with possible values of null or possible values with 0 only occurs during XAML initialization
                }
                finally
                {
                    // Cleared in finally so that an exception from a setter or callback cannot
                    // leave the control ignoring every later change.
                    source._syncUpdateRunning = false;
                }
            }
        }

        /// <summary>
        /// Indices past the end are pulled back to the last index, e.g. {3, 12} with 10 values
        /// becomes {3, 9}; negative indices pass unchanged. An empty PossibleValues yields an empty
        /// list, and a null PossibleValues leaves indices as they were.
        /// </summary>
        private static void UpdateSelectedIndices(SimulationStepSelector source, ref List<int> indices)
        {
            // if possible values changed, than the indices must be valid for these values
            if (source.PossibleValues != null)
            {
                var newIndices = new List<int>();
                if (source.PossibleValues.Count > 0)
                {
                    for (var i = 0; i < indices.Count; i++)
                    {
                        if (indices[i] >= source.PossibleValues.Count)
                        {
                            newIndices.Add(source.PossibleValues.Count - 1);
                        }
                        else
                        {
                            newIndices.Add(indices[i]);
                        }
                    }
                }

                indices = newIndices;
            }
        }

        /// <summary>
        /// Fills in whichever of text, slider value and indices is null from the others, preferring
        /// text over slider value; afterwards indices is never null or empty. Indices outside
        /// PossibleValues give no text and no slider value of their own.
        /// </summary>
        private static void CalculateMissingParameters(SimulationStepSelector source, ref string selectionText,
            ref double? sliderValue, ref List<int> indices)
        {
            //source is made an parameter to ease unit testing  

            // calculate SelectedIndices
            if (indices == null || indices.Count == 0)
            {
                //make an evaluation of the selctionText
                if (selectionText != null)
                {
                    var selectedIndices = new List<int>();
                    // ParseSelection fills the list from the text, checked against PossibleValues
                    // and against whether several indices may be chosen.
                    selectionUtil.ParseSelection(selectionText, selectedIndices, source.PossibleValues,
                        source.MultipleSelectionAllowed);
                    indices = selectedIndices;

                    //if syntax error, than ignore and set the index to default
                    if (indices.Count == 0)
                    {
                        indices = new List<int> {0};
                    }
                }
                else if (sliderValue != null)
                {
                    indices = new List<int> {selectionUtil.FindNearestIndex(source.PossibleValues, (double) sliderValue)};
                }
                else
                {
                    // With nothing known, the first step is selected.
                    indices = new List<int> {0};
                }
            }


            // calculate slection text
            if (source.PossibleValues != null &&
                source.PossibleValues.Count != 0 /* indices may be out of range */ &&
                (selectionText == null || selectionText.Length == 0))
            {
                // Only indices inside PossibleValues contribute, joined with "; ", e.g. values
                // [10, 20, 30] and indices {0, 2} give "10; 30"; if none is in range the text
                // stays null or empty.
                foreach (var index in indices.Where(i => i >= 0 && i < source.PossibleValues.Count))
                {
                    if (selectionText == null || selectionText.Length == 0)
                    {
                        selectionText = source.PossibleValues[index].ToString();
                    }
                    else
                    {
                        selectionText = selectionText + "; " + source.PossibleValues[index];
                    }
                }
            }

            // calculate slider value
            if (sliderValue == null)
            {
                // Several indices, or one outside the list, put the slider on the first value;
                // e.g. indices {1, 2} over [10, 20, 30] give 10.
                if (source.PossibleValues == null || source.PossibleValues.Count == 0)
                {
                    sliderValue = 0.0;
                }
                else
                {
                    if (indices.Count == 1 && indices[0] >= 0 && indices[0] < source.PossibleValues.Count)
                    {
                        sliderValue = source.PossibleValues[indices[0]];
                    }
                    else
                    {
                        sliderValue = source.PossibleValues[0];
                    }
                }
            }

            //sync selectiontext
            if (indices.Count == 1 && source.PossibleValues != null && indices[0] >= 0 && indices[0] < source.PossibleValues.Count)
            {
                // A single in-range index always overrides the text, even a passed-in one, so
                // typed text ends up in the step's own formatting; e.g. text that parses to index
                // 1 of [10, 20, 30] becomes "20".
                selectionText = source.PossibleValues[indices[0]].ToString();
            }
        }

        private void NavigationIsPressedChanged(object source, EventArgs e)
        {
            // Press: remember the button for the timer, open an undo action, wait 700 ms before
            // repeating and take the first step at once. Release: store the undo state and stop
            // repeating. Setting SelectionText runs the full sync, which moves the slider and the
            // indices.
            if (((Button) source).IsPressed)
            {
                lastSource = source;
                _timer.Interval = new TimeSpan(0, 0, 0, 0, 700);
                OnUndoableAction(ActionState.Enter);
                _timer.Start();
                var index = determineNewSelectedIndex(source);
                SelectionText = PossibleValues[index].ToString();
            }
            else
            {
                OnUndoableAction(ActionState.Leave);
                _timer.Stop();
            }
        }

        private void valueSlider_KeyDown(object sender, KeyEventArgs e)
        {
            // Only navigation keys open an undo action, so slider changes while the key is held
            // store nothing until it is released.
            if (KeyToHandle(e.Key))
            {
                OnUndoableAction(ActionState.Enter);
            }
        }

        private bool KeyToHandle(Key key)
        {
            // Arrow keys, Page Up (Prior), Page Down (Next), Home and End.
            switch (key)
            {
                // cursor block on normal cursor pad and numeric block
                case Key.Left:
                case Key.Right:
                case Key.Up:
                case Key.Down:
                case Key.Prior: // incl numeric block
                case Key.Next: // incl numeric block
                case Key.Home: // incl numeric block
                case Key.End: // incl numeric block
                    return true;
                default:
                    return false;
            }
        }

        private void valueSlider_KeyUp(object sender, KeyEventArgs e)
        {
            // Checking ActionInProgress keeps a release without an open action from storing an
            // extra undo state.
            if (ActionInProgress && KeyToHandle(e.Key))
            {
                OnUndoableAction(ActionState.Leave);
            }
        }

        /// <summary>
        ///     timer tick to execute the simulation step movement for long pressed start/end/next/prior buttons
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // Every later tick comes 100 ms after the last; each repeats the held button's step
            // from the current selection, and at an end it reselects the same index, which changes
            // nothing.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            var selectedIndex = determineNewSelectedIndex(lastSource);
            SelectionText = PossibleValues[selectedIndex].ToString();
        }

        /// <summary>
        ///     Determines the new selected index based on the "source" button and the PossibleValues.
        /// </summary>
        /// <param name="Source">The object where the event handler is attached.</param>
        /// <returns>The index of the value in PossibleValues that was selected.</returns>
        private int determineNewSelectedIndex(object Source)
        {
            // This method is not prepared for multiple selection of indices
            if (SelectedIndices != null && SelectedIndices.Count > 1)
                throw new InvalidOperationException(
                    "This method can only be called when SelectedIndices.Count <= 1, was: " +
                    SelectedIndices.Count);

            // if there is no selection set it at the first element
            int selectedIndex = 0;

            // A single selection is the starting point for the relative moves.
            if (SelectedIndices != null && SelectedIndices.Count == 1) selectedIndex = SelectedIndices[0];

            if (Source == ToLeftmost)
            {
                return 0;
            }

            if (Source == ToRightmost)
            {
                return PossibleValues.Count - 1;
            }

            if (Source == ToLeftStep)
            {
                return Math.Max(0, selectedIndex - 1);
            }

            if (Source == ToRightStep)
            {
                return Math.Min(PossibleValues.Count - 1, selectedIndex + 1);
            }

            if (Source == ToLeftPage)
            {
                // Page moves clamp at the ends: index 3 with page size 10 goes to 0, and on
                // ToRightPage index 45 of 50 values goes to 49.
                return Math.Max(0, selectedIndex - NavigationPageSize);
            }

            if (Source == ToRightPage)
            {
                return Math.Min(PossibleValues.Count - 1, selectedIndex + NavigationPageSize);
            }

            // unknown source
            throw new ArgumentException("source must be one of the navigation buttons", "source");
        }

        /// <summary>
        ///     occurs when the dragging of the slider starts
        ///     store current value
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e"> The event data.</param>
        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The value at drag start lets Slider_DragCompleted tell a real move from a drag that
            // ends where it began.
            SliderPos = SliderValue;
            OnUndoableAction(ActionState.Enter);
        }

        /// <summary>
        ///     occurs when the dragging of the slider is completed
        /// </summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">The event data.</param>
        private void Slider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // A drag back to its start discards the undo state; any other end stores it.
            if (SliderPos == SliderValue)
            {
                OnUndoableAction(ActionState.Cancel);
            }
            else
            {
                OnUndoableAction(ActionState.Leave);
            }
        }

        private void OnUndoableAction(ActionState state)
        {
            if (UndoableActionStarted != null)
            {
                lock (this)
                {
                    // A repeated Enter, such as from key auto-repeat, changes nothing, and a
                    // Walkthrough during an open action is left to that action's Leave.
                    switch (state)
                    {
                        case ActionState.Enter:
                            if (!ActionInProgress)
                            {
                                ActionInProgress = true;
                                break;
                            }

                            break;
                        case ActionState.Leave:
                            ActionInProgress = false;
                            UndoableActionStarted.Execute(UndoState.Store);
                            break;
                        case ActionState.Walkthrough:
                            if (!ActionInProgress)
                            {
                                UndoableActionStarted.Execute(UndoState.Store);
                            }

                            break;
                        case ActionState.Cancel:
                            UndoableActionStarted.Execute(UndoState.Discard);
                            ActionInProgress = false;
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Supplies ParseSelection and FindNearestIndex to every instance.
        /// </summary>
        private static SimulationStepSelectionUtil selectionUtil = new SimulationStepSelectionUtil();


        public static readonly DependencyProperty LabelTextProperty = DependencyProperty.Register(nameof(LabelText),
            typeof (string), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty PossibleValuesProperty = DependencyProperty.Register(
            nameof(PossibleValues), typeof (List<double>), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnPossibleValuesChanged));

        private static readonly DependencyProperty SelectedIndicesProperty
            = DependencyProperty.Register(nameof(SelectedIndices), typeof (List<int>), typeof (SimulationStepSelector),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnSelectedIndicesChanged));

        public static readonly DependencyProperty IncrementEnabledProperty = DependencyProperty.Register(
            nameof(IncrementEnabled), typeof (bool), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty DecrementEnabledProperty = DependencyProperty.Register(
            nameof(DecrementEnabled), typeof (bool), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty NavigationButtonsEnabledProperty = DependencyProperty.Register(
            nameof(NavigationButtonsEnabled), typeof (bool), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty TextFieldEnabledProperty = DependencyProperty.Register(
            nameof(TextFieldEnabled), typeof (bool), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty NavigationPageSizeProperty = DependencyProperty.Register(
            nameof(NavigationPageSize), typeof (int), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(10, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The default 0 matches the slider value the constructor's sync computes without values,
        /// so no slider write happens then.
        /// </summary>
        public static readonly DependencyProperty SliderValueProperty = DependencyProperty.Register(
            nameof(SliderValue), typeof (double), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnSliderValueChanged));

        public static readonly DependencyProperty UndoableActionStartedProperty = DependencyProperty.Register(
            nameof(UndoableActionStarted), typeof (ICommand), typeof (SimulationStepSelector),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private readonly DispatcherTimer _timer;
        /// <summary>
        /// True only during SynchronizedPropertyUpdate; also tells OnSliderValueChanged that a
        /// slider change came from the sync.
        /// </summary>
        private bool _syncUpdateRunning;
        /// <summary>
        /// The navigation button last pressed, read by each timer tick.
        /// </summary>
        private object lastSource;
        /// <summary>
        /// Slider value at drag start, compared when the drag completes.
        /// </summary>
        private double SliderPos;

        /// <summary>
        /// How a user action relates to undo: Enter opens it, Leave closes it and stores,
        /// Walkthrough stores a single change, Cancel closes it and discards.
        /// </summary>
        private enum ActionState
        {
            Enter,
            Leave,
            Walkthrough,
            Cancel
        }

        /// <summary>
        /// Passed as the parameter of UndoableActionStarted.Execute.
        /// </summary>
        public enum UndoState
        {
            Store,
            Discard
        }

        //============ UndoableAction ================//
        private bool ActionInProgress;
    }
}
