/*
 * Supplies the height, width and depth variables of a cross-flow heat exchanger component. Each is
 * looked up by path under the dynamic node and cached after the first lookup that finds it. A
 * single part's depth is not stored in the data. It is built as the original total depth divided
 * by LayersCount and cached per position in _depthMap, whose comparer matches positions by value.
 */
using DORDANOR.VELLELIO.Lab.DataTypes;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    /// <summary>
    /// Component class used to generate passages and fin leaves of a HEX component in 3d view.
    /// </summary>
    public class VizTypeVellelioCompClimaCrossHeatEx : VizTypeVellelioCompParts3d
    {
        public override string DataNodeShortName
        {
            get
            {
                return PartsNodeNameConst;
            }
        }

        /// <summary>
        /// Depth is read from the variable stored under the name Width.
        /// </summary>
        public const string DepthName = @"Dynamic node\Width";
        public const string PartsNodeNameConst = "RadiatorParts";
        
        /// <summary>
        /// The comparer lets a new PartPositionPhysical with the same row, column and layer find an
        /// existing entry.
        /// </summary>
        Dictionary<PartPositionPhysical, VizTypeFloat> _depthMap = new Dictionary<PartPositionPhysical, VizTypeFloat>(new PartPositionPhysicalComarer());

        public VizTypeVellelioCompClimaCrossHeatEx(String typeId, string componentId)
            : base(typeId, componentId)
        {
        }

        public override VizTypeSingle GetPartDepth(PartPositionPhysical partPos, int subPartLayer)
        {
            // Once created, an entry is returned unchanged, so later changes to the total depth or
            // to LayersCount do not reach it.
            if (!_depthMap.ContainsKey(partPos))
            {
                return CreateDepthElement(partPos);
            }
            return _depthMap[partPos];
        }

        private VizTypeFloat CreateDepthElement(PartPositionPhysical partPos)
        {
            var depthVariable = GetVizTypeByPathname(DepthName) as VizTypeSingle;
            float origDepth = 0;
            if (OrigDepth.OfType<float>().Any()) //some times it takes data as list of float and some times as list of int
            {
                origDepth = OrigDepth.OfType<float>().First();
            }
            else
            {
                // First throws when OrigDepth holds neither floats nor ints, for example when it
                // is empty.
                origDepth = OrigDepth.OfType<int>().First();
            }
            // Example: an original depth of 60 over 4 layers gives 15 per part, in the Width
            // variable's original unit.
            float length = origDepth / LayersCount;
            VizTypeFloat result = new VizTypeFloat();
            result.ID = "Depth";
            result.OrigUnit = depthVariable.OrigUnit;
            result.AddValue(length);
            result.AssignUnitCategory();
            result.CompleteIterations(OrigDepth.Count);
            _depthMap[partPos] = result;

            return result;
        }

        public override IBindingList Depth
        {
            get
            {
                var depthVariable = GetVizTypeByPathname(DepthName) as VizTypeSingle;
                if (depthVariable != null)
                {
                    depthVariable.AssignUnitCategory();
                    depthVariable.PropagateChanges(true);
                }
                return depthVariable.Value;
            }
        }

        public override IBindingList OrigDepth
        {
            get
            {
                var depthVariable = GetVizTypeByPathname(DepthName) as VizTypeSingle;
                if (depthVariable != null)
                {
                    depthVariable.PropagateChanges(true);
                }
                return depthVariable.OrigValue;
            }
        }
        public override VizTypeSingle GetHeightVariable(int subLayerCount)
        {
            // A null lookup is not cached, so it is retried on the next call; subLayerCount is
            // ignored, so every level gets the same variable.
            if (HeightT == null)
            {
                HeightT = GetVizTypeByPathname(HeightName) as VizTypeSingle;
            }
            return HeightT;
        }
        public override VizTypeSingle GetWidthVariable(int subLayerCount)
        {
            if (WidthT == null)
            {
                WidthT = GetVizTypeByPathname(WidthName) as VizTypeSingle;
            }
            return WidthT;
        }
        public override VizTypeSingle GetDepthType(int subLayerCount)
        {
            if (DepthT == null)
            {
                DepthT = GetVizTypeByPathname(DepthName) as VizTypeSingle;
            }
            return DepthT;
        }

        /// <summary>
        /// Nothing here depends on a displayed unit: the depth elements carry their own unit
        /// category, so a unit change needs no recalculation.
        /// </summary>
        public override void ObservableChangedCallback(object sender)
        {
        }

        /// <summary>
        /// Equals compares all three coordinates while the hash uses only the column. Equal
        /// positions always share a column, so lookups stay consistent, and positions that differ
        /// only in row or layer share a hash.
        /// </summary>
        internal class PartPositionPhysicalComarer : EqualityComparer<PartPositionPhysical>
        {

            public override bool Equals(PartPositionPhysical x, PartPositionPhysical y)
            {
                return x.Row == y.Row && x.Layer == y.Layer && x.Colomn == y.Colomn;
            }

            public override int GetHashCode(PartPositionPhysical obj)
            {
                return obj.Colomn;
            }
        }

    }
}
