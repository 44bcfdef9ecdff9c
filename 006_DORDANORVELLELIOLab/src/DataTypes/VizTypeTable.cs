/*
 * Table node whose columns must be VizTypeArray nodes and whose repeated column IDs get numbered
 * suffixes.
 */
using System.Collections.Generic;

namespace DORDANOR.VELLELIO.Lab.DataTypes
{
    public class VizTypeTable : VizTypeNode
    {
        Dictionary<string, int> _repeatingNamesCounter;


        public override void AddNode(string colId, VizTypeBase newColomnUntyped)
        {
            var newColumn = (VizTypeArray)newColomnUntyped;
            // Trace for three columns named Col: the first is added as Col; the second renames the
            // stored one to Col[0] and is added as Col[1]; the third finds the sequence and
            // becomes Col[2], although no plain Col remains.
            if (Nodes.ContainsKey(colId) || UniqueNameSequenceExistsFor(colId))
                colId = GetUniqueName(colId);
            base.AddNode(colId, newColumn);
        }

        bool UniqueNameSequenceExistsFor(string colName)
        {
            return _repeatingNamesCounter != null && _repeatingNamesCounter.ContainsKey(colName);
        }

        string GetUniqueName(string colName)
        {
            if (_repeatingNamesCounter == null)
                _repeatingNamesCounter = new Dictionary<string, int>();

            if (!_repeatingNamesCounter.ContainsKey(colName))
                InitiateNewUniqueNameSequence(colName);

            return GetNextUniqueName(colName);
        }

        string GetNextUniqueName(string colName)
        {
            var nextUniqueName = CreateRepeatingNameReplacement(colName);

            // After this the counter holds the next suffix to hand out.
            _repeatingNamesCounter[colName]++;

            return nextUniqueName;
        }

        string CreateRepeatingNameReplacement(string colName)
        {
            return colName + "[" + _repeatingNamesCounter[colName] + "]";
        }

        void InitiateNewUniqueNameSequence(string colName)
        {
            _repeatingNamesCounter[colName] = 0;

            var newColName = GetNextUniqueName(colName);
            // Re-keys the existing column under the new name in Nodes.
            Nodes[newColName] = Nodes[colName];
            Nodes.Remove(colName);
        }
    }
}
