/*
 * Defines an abstract table that holds named typed columns keyed by ID, with one shared row count.
 * Columns come in three ways: through the Register methods, through cloning from another table, or
 * through ReadTypeInfoSubElement when type info is loaded from XML. Each new column is built up by
 * the Unity container if one is set, is stored and marked modified, and may get a unit afterwards.
 * Setting RowCount resizes every stored column. Subscribers to OnLockIt are notified when a
 * derived type calls FireOnLockIt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Dordanor.Diagnostics;
using Dordanor.HdmbLib.Exceptions;
using Dordanor.HdmbLib.Interfaces;
using Dordanor.HdmbLib.Properties;
using Unity;

namespace Dordanor.HdmbLib.Types
{
    public abstract class HdmbBaseTable : HdmbBaseType, IHdmbTable
    {
        /// <summary>
        /// The row count every column is sized to. It is kept here as well as in each column, and
        /// the RowCount setter keeps the two in step.
        /// </summary>
        private int _numberOfRows;

        public event LockItHandler OnLockIt;

        /// <summary>
        /// Maps a column ID to its array. Keys are unique because AddColumnInfo uses
        /// Dictionary.Add, which throws on a second entry with the same ID.
        /// </summary>
        protected internal IDictionary< string, HdmbBaseArray > _columns = new Dictionary< string, HdmbBaseArray >();

        protected HdmbBaseTable()
        {
        }

        internal HdmbBaseTable(string id, int rows)
            : base(id)
        {
            // A table needs at least one row, so zero or a negative count is rejected before any
            // state is set.
            if (rows <= 0)
            {
                throw new HdmbException(Resources.ErrorInvalidParamsOnTable);
            }

            this._numberOfRows = rows;
        }

        internal HdmbBaseTable(XmlElement xmlElement)
            : base(xmlElement)
        {
        }

        protected HdmbBaseTable(HdmbBaseTable table)
            : base(table)
        {
            // Each column is cloned rather than shared, so later changes to this copy leave the
            // source table's columns untouched.
            foreach (var baseArray in table._columns.Values)
            {
                this._columns.Add(
                    baseArray.ID,
                    (HdmbBaseArray)baseArray.Clone());
            }

            this._numberOfRows = table.RowCount;
        }

        protected HdmbBaseTable(HdmbBaseTable table, string id)
            : base(table, id)
        {
            foreach (var baseArray in table._columns.Values)
            {
                this._columns.Add(
                    baseArray.ID,
                    (HdmbBaseArray)baseArray.Clone());
            }
        }

        public IHdmbArray RegisterLongColumn(string id, string unit)
        {
            // An ID that already exists makes this method return null instead of replacing the
            // existing column; the same holds for the double and float variants below.
            if (this.CheckNewID(id))
            {
                var hbArray = new HdmbArrayLong(id, this.RowCount);
                this.BuildUp(id, unit, hbArray);
                this.SendRegisterMessage(id, Resources.LongValue, CallerMemberInfo.Create(this.GetType()));
                return hbArray;
            }

            return null;
        }

        public IHdmbArray RegisterDoubleColumn(string id, string unit)
        {
            if (this.CheckNewID(id))
            {
                var hbArray = new HdmbArrayDouble(id, this.RowCount);
                this.BuildUp(id, unit, hbArray);
                this.SendRegisterMessage(id, Resources.DoubleValue, CallerMemberInfo.Create(this.GetType()));
                return hbArray;
            }

            return null;
        }

        public IHdmbArray RegisterFloatColumn(string id, string unit)
        {
            if (this.CheckNewID(id))
            {
                var hbArray = new HdmbArrayFloat(id, this.RowCount);
                this.BuildUp(id, unit, hbArray);
                this.SendRegisterMessage(id, Resources.FloatValue, CallerMemberInfo.Create(this.GetType()));
                return hbArray;
            }

            return null;
        }

        /// <summary>
        /// The order matters here: SetUnit looks the column up in _columns by ID, so AddColumnInfo
        /// must run first or the lookup fails.
        /// </summary>
        private void BuildUp(string identifier, string unit, HdmbBaseArray array)
        {
            this.UnityContainer?.BuildUp(array);
            this.AddColumnInfo(array);
            this.SetUnit(identifier, unit);
        }

        public IHdmbArray RegisterStringColumn(string id, int stringLength)
        {
            // A zero or negative length is only logged and yields null; no exception is thrown.
            if (stringLength <= 0)
            {
                this.Logger?.Error(CallerMemberInfo.Create(this.GetType()), string.Format(Resources.LogNoValidArrayCount, id));
                return null;
            }

            if (this.CheckNewID(id))
            {
                // Unlike the numeric columns, string columns get no unit, so this path builds up
                // and adds the array directly instead of calling BuildUp.
                HdmbBaseArray hbArray = new HdmbArrayString(id, this.RowCount, stringLength);
                this.UnityContainer?.BuildUp(hbArray);
                this.AddColumnInfo(hbArray);
                this.SendRegisterMessage(id, Resources.StringValue, CallerMemberInfo.Create(this.GetType()));
                return hbArray;
            }
            else if (this.DoesColumnIDExist(id))
            {
                // Column with same id already exists, so two things can be assumed
                // either the column is a StringColumn
                // or the column has not the correct type 
                // in this case the application has to unlock the type and re-register it with the correct type and length
                var hbArray = this._columns[id] as HdmbArrayString;
                if (hbArray == null)
                {
                    return null;
                }

                // Re-registering an existing string column only updates its length, for example
                // from 20 to 40, and the same array instance is returned.
                hbArray.StringLength = stringLength;
                // The column is flagged so that it is written again with the new length.
                hbArray.Modified = true;
                if (this.Logger != null && this.Logger.IsEnabled(LogLevel.Debug))
                {
                    this.Logger.Debug(
                        CallerMemberInfo.Create(this.GetType()),
                        string.Format(
                            Resources.LogRegisteredColumnIsModified,
                            this.ID,
                            id,
                            "StringLength = " + stringLength));
                }

                return hbArray;
            }

            return null;
        }

        private void SetUnit(string id, string unit)
        {
            // Registering a new column just returns the arry/table instead of the object itself
            // because the users unit has to be set later instead of being hardcoded in the lib
            ((IHdmbBaseTypeValue)this._columns[id]).Unit = unit;
        }

        /// <summary>
        /// An unknown ID fails in the dictionary indexer; with the default Dictionary that is a
        /// KeyNotFoundException.
        /// </summary>
        public string GetUnit(string id)
        {
            return ((IHdmbBaseTypeValue)this._columns[id]).Unit;
        }

        public override string ValueKeyword => Resources.Table;

        /// <summary>
        /// The table's size is the sum of its columns' sizes; a table with no columns has size 0.
        /// </summary>
        public override int Size => this._columns.Values.Sum(col => col.Size);

        public int RowCount
        {
            get => this._numberOfRows;
            // The new row count is pushed to every existing column, so all columns keep the
            // table's length.
            set
            {
                this._numberOfRows = value;
                foreach (var baseArray in this._columns.Values)
                {
                    baseArray.Count = value;
                }
            }
        }

        public int ColumnCount => this._columns.Count;

        public bool DoesColumnIDExist(string id)
        {
            return this._columns.ContainsKey(id);
        }

        protected bool CheckNewID(string id)
        {
            return !this.DoesColumnIDExist(id);
        }

        /// <summary>
        /// Each newly stored column is marked modified so that its type info is written.
        /// </summary>
        protected void AddColumnInfo(HdmbBaseArray arr)
        {
            if (arr == null)
            {
                throw new ArgumentException("arr");
            }

            if (this._columns == null)
            {
                throw new NullReferenceException("_columns");
            }

            arr.Modified = true;
            this._columns.Add(arr.ID, arr);
        }

        public Type GetTypeByID(string id)
        {
            return this._columns[id].GetType();
        }

        public HdmbBaseArray GetColumnByID(string id)
        {
            return this._columns[id];
        }

        /// <summary>
        /// Element names that match none of the four array kinds leave hbArray null, so those
        /// elements are skipped without an error.
        /// </summary>
        protected void ReadTypeInfoSubElement(XmlElement element)
        {
            HdmbBaseArray hbArray = null;
            if (element.Name == Resources.LongArray)
            {
                hbArray = new HdmbArrayLong(element);
            }
            else if (element.Name == Resources.DoubleArray)
            {
                hbArray = new HdmbArrayDouble(element);
            }
            else if (element.Name == Resources.FloatArray)
            {
                hbArray = new HdmbArrayFloat(element);
            }
            else if (element.Name == Resources.StringArray)
            {
                hbArray = new HdmbArrayString(element);
            }

            if (hbArray != null)
            {
                // The column is built up before it is stored, so it has its injected dependencies
                // before anyone can reach it through _columns.
                this.UnityContainer?.BuildUp(hbArray);
                this.AddColumnInfo(hbArray);
            }
        }

        protected void SendIDNotFoundMessage(string id, CallerMemberInfo callerMemberInfo)
        {
            this.Logger?.Warn(callerMemberInfo, string.Format(Resources.LogColumnNotFound, id, this.ID));
        }

        private void SendRegisterMessage(string id, string message, CallerMemberInfo callerMemberInfo)
        {
            // The message is formatted only when debug logging is on, so registration costs no
            // string formatting otherwise.
            if (this.Logger != null && this.Logger.IsEnabled(LogLevel.Debug))
            {
                this.Logger.Debug(callerMemberInfo, string.Format(Resources.LogRegisteredColumn, this.ID, id, message));
            }
        }

        protected void FireOnLockIt()
        {
            this.OnLockIt?.Invoke();
        }

        /// <summary>
        /// Reports whether anything has subscribed to OnLockIt.
        /// </summary>
        internal bool IsLockItConnected()
        {
            return this.OnLockIt != null;
        }

        /// <summary>
        /// Base data is released first, then each column frees its own memory, and finally the
        /// column map is emptied so the table holds no columns.
        /// </summary>
        internal override void FreeMemory()
        {
            base.FreeMemory();
            foreach (var column in this._columns)
            {
                column.Value.FreeMemory();
            }

            this._columns.Clear();
        }
    }
}
