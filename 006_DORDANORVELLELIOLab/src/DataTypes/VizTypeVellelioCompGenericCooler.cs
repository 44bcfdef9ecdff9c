/*
 * Presents a generic cooler's part dimensions in millimetres rather than metres. Height and width
 * lists, and each part's height and width element, are rebuilt from the base class values
 * multiplied by 1000 and then cached. Handlers attached to the base lists rebuild these copies
 * when the source changes, so callers keep the same list or element instance. The Reynolds and
 * Nusselt pathnames point into the Parts node under the dynamic node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Dordanor.Diagnostics;
using Visualizer.Tools;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeVellelioCompGenericCooler : VizTypeVellelioCompCooler
    {
        /// <summary>
        /// Factor applied to every base value; for example 0.025 m becomes 25 mm.
        /// </summary>
        private const float MeterToMilimeter = 1000;
        private const string UnitMilimeter = "mm";
        private const string UnitMeter = "m";

        public VizTypeVellelioCompGenericCooler(string typeId, string componentId)
            : base(typeId, componentId)
        { }

        public override string DataNodeShortName
        {
            get { return "Parts"; }
        }

        public override string ReynoldsNoIMPartsName
        {
            get { return DynamicNodeName + DataNodeShortName + "\\ReynoldsNumberInner"; }
        }

        public override string ReynoldsNoOMPartsName
        {
            get { return DynamicNodeName + DataNodeShortName + "\\ReynoldsNumberOuter"; }
        }

        public override string NusseltNoPartsName
        {
            get { return DynamicNodeName + DataNodeShortName + "\\NusseltNumber"; }
        }

        public override string PartsNodeHeightName
        {
            get { return "\\Depth"; }
        }

        public override string HeightName
        {
            get { return "Dynamic node\\Depth"; }
        }

        /// <summary>
        /// Every read re-synchronizes the converted list with the base list before returning it.
        /// </summary>
        public override IBindingList OrigHeight
        {
            get
            {
                UpdateOrigHeight();
                return _origHeightList;
            }
        }

        public override IBindingList OrigWidth
        {
            get
            {
                UpdateOrigWidth();
                return _origWidthList;
            }
        }

        /// <summary>
        /// Created on first synchronization and then reused, so bindings to the returned list stay
        /// valid.
        /// </summary>
        private BindingList<double> _origHeightList;
        private BindingList<double> _origWidthList;
        /// <summary>
        /// Keyed by the base part element; each value is the millimetre copy handed out in its
        /// place.
        /// </summary>
        private readonly Dictionary<VizTypeSingle, VizTypeFloat> _partHeights = new Dictionary<VizTypeSingle, VizTypeFloat>();
        private readonly Dictionary<VizTypeSingle, VizTypeFloat> _partWidths = new Dictionary<VizTypeSingle, VizTypeFloat>();

        /// <summary>
        /// Returns the cached millimetre copy instead of the base element, refreshing it from the
        /// base values first; null when the base has no part at that position.
        /// </summary>
        public override VizTypeSingle GetPartHeight(PartPositionPhysical partPos, int subComponentLevel)
        {
            var origPartHeight = base.GetPartHeight(partPos, subComponentLevel);
            if (origPartHeight != null)
            {
                UpdatePartHeight(origPartHeight);
                return _partHeights[origPartHeight];
            }
            return null;
        }

        public override VizTypeSingle GetPartWidth(PartPositionPhysical partPos, int subComponentLevel)
        {
            var origPartWidth = base.GetPartWidth(partPos, subComponentLevel);
            if (origPartWidth != null)
            {
                UpdatePartWidth(origPartWidth);
                return _partWidths[origPartWidth];
            }
            return null;
        }

        private void UpdateOrigHeight()
        {
            var origHeight = base.OrigHeight;
            if (origHeight != null)
            {
                if (_origHeightList == null)
                {
                    // The change handler is attached only when the cached list is first created,
                    // so it is subscribed once.
                    origHeight.ListChanged += OrigHeight_ListChanged;
                    _origHeightList = new BindingList<double>();
                }
                var heights = origHeight.Cast<object>().Select(h => Convert.ToDouble(h) * MeterToMilimeter).ToList();
                // Replaces the contents only when some value differs, which avoids change
                // notifications when nothing moved.
                if (!_origHeightList.SequenceEqual(heights))
                    _origHeightList.SetFrom(heights);
            }
        }

        private void OrigHeight_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateOrigHeight();
        }

        private void UpdatePartHeight(VizTypeSingle basePartHeight)
        {
            // Values are converted to float before scaling, so a base value of 0.12 becomes 120.
            var origHeights = basePartHeight.OrigValue.Cast<object>().Select(h => Convert.ToSingle(h)*MeterToMilimeter).ToArray();

            // The copy takes its ID from the base element's parent and its original unit is set to
            // millimetres, while its display unit follows the base element's unit.
            var newPartHeight = new VizTypeFloat(origHeights) {ID = basePartHeight.Parent.ID, OrigUnit = UnitMilimeter};
            newPartHeight.Unit.Value = basePartHeight.Unit;
            // The first call stores the copy and subscribes to the base values; later calls
            // refresh the stored copy so its identity is preserved.
            if (!_partHeights.ContainsKey(basePartHeight))
            {
                _partHeights[basePartHeight] = newPartHeight;
                basePartHeight.OrigValue.ListChanged += PartHeightChanged;
            }
            else
            {
                _partHeights[basePartHeight].Refresh(newPartHeight);
            }
            // Propagation runs on every update, whether the copy was new or refreshed.
            _partHeights[basePartHeight].PropagateChanges(true);
        }

        private void PartHeightChanged(object sender, ListChangedEventArgs e)
        {
            // Finds the base element by reference equality between its value list and the event
            // sender; a sender not tracked here is ignored.
            var partHeight = _partHeights.Keys.FirstOrDefault(el => el.OrigValue == sender);
            if (partHeight != null)
                UpdatePartHeight(partHeight);
        }

        private void UpdateOrigWidth()
        {
            var origWidth = base.OrigWidth;
            if (origWidth != null)
            {
                if (_origWidthList == null)
                {
                    origWidth.ListChanged += OrigWidth_ListChanged;
                    _origWidthList = new BindingList<double>();
                }
                var widths = origWidth.Cast<object>().Select(w => Convert.ToDouble(w) * MeterToMilimeter).ToList();
                if (!_origWidthList.SequenceEqual(widths))
                    _origWidthList.SetFrom(widths);
            }
        }

        private void OrigWidth_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateOrigWidth();
        }

        private void UpdatePartWidth(VizTypeSingle basePartWidth)
        {
            var origWidths = basePartWidth.OrigValue.Cast<object>().Select(h => Convert.ToSingle(h) * MeterToMilimeter).ToArray();

            var newPartWidth = new VizTypeFloat(origWidths) { ID = basePartWidth.Parent.ID, OrigUnit = UnitMilimeter};
            newPartWidth.Unit.Value = basePartWidth.Unit;
            if (!_partWidths.ContainsKey(basePartWidth))
            {
                _partWidths[basePartWidth] = newPartWidth;
                basePartWidth.OrigValue.ListChanged += PartWidthChanged;
            }
            else
            {
                // The display unit is copied onto the existing width copy before the refresh.
                _partWidths[basePartWidth].Unit.Value = newPartWidth.Unit;
                _partWidths[basePartWidth].Refresh(newPartWidth);
            }
            _partWidths[basePartWidth].PropagateChanges(true);
        }

        private void PartWidthChanged(object sender, ListChangedEventArgs e)
        {
            var partWidth = _partWidths.Keys.FirstOrDefault(el => el.OrigValue == sender);
            if (partWidth != null)
                UpdatePartWidth(partWidth);
        }
    }
}
