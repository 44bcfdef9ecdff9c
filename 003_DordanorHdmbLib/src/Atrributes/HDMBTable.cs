/*
 * Attributes that describe how a table or table group is laid out for output: an output type, a
 * fixed row count, ordered column names, a visibility and an optional translation id. Every value
 * is set once through a constructor and exposed read-only. The three shorter constructors chain to
 * the full one, which defaults translationId to null and visibility to Visible. No AttributeUsage
 * is declared, so the framework defaults apply: any target, one instance per element, inherited.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dordanor.HdmbLib.Atrributes
{
    //defines attribute for structuring and writing out of tables
    public class HdmbTableAttribute : Attribute
    {
        /// <summary>
        /// These fields are assigned only in the full constructor and never change afterwards.
        /// </summary>
        private readonly int _rowCount;
        private readonly string[] _columnNames;
        private readonly HdmbVisibility _visibility;
        private readonly string _translationId;
        private readonly HdmbOutputType _outputType;

        /// <summary>
        /// With no column names passed, params yields an empty array, so ColumnCount is 0.
        /// </summary>
        public HdmbTableAttribute(HdmbOutputType outputType, int rowCount, params string[] columnNames)
            : this(null, outputType, rowCount, HdmbVisibility.Visible, columnNames)
        {
        }

        public HdmbTableAttribute(HdmbOutputType outputType, int rowCount, HdmbVisibility visibility, params string[] columnNames)
            : this(null, outputType, rowCount, visibility, columnNames)
        {
        }

        public HdmbTableAttribute(string translationId, HdmbOutputType outputType, int rowCount, params string[] columnNames)
            : this(translationId, outputType, rowCount, HdmbVisibility.Visible, columnNames)
        {
        }

        public HdmbTableAttribute(string translationId, HdmbOutputType outputType, int rowCount, HdmbVisibility visibility, params string[] columnNames)
        {
            _translationId = translationId;
            _rowCount = rowCount;
            _columnNames = columnNames;
            _visibility = visibility;
            _outputType = outputType;
        }

        public int ColumnCount => _columnNames.Length;

        /// <summary>
        /// Names are indexed in the order given to the constructor; an index outside
        /// 0..ColumnCount-1 throws IndexOutOfRangeException.
        /// </summary>
        public string this[int index] => _columnNames[index];

        /// <summary>
        /// A new list is built on each call, so editing it never changes the attribute.
        /// </summary>
        public IList<string> ColumnNames => _columnNames.ToList();

        public int RowCount => _rowCount;

        public HdmbVisibility Visibility => _visibility;

        public string TranslationId => _translationId;

        public HdmbOutputType OutputType => _outputType;
    }

    //defines attribute for structuring and writing out of table group 
    public class HdmbTableGroupAttribute : HdmbTableAttribute
    {
        /// <summary>
        /// Adds no members and forwards each constructor unchanged, so only its type tells it apart
        /// from a table attribute. Being a subclass, it is also returned when reflection asks for
        /// HdmbTableAttribute.
        /// </summary>
        public HdmbTableGroupAttribute(HdmbOutputType outputType, int rowCount, params string[] columnNames)
            : base(outputType, rowCount, columnNames)
        {
        }

        public HdmbTableGroupAttribute(HdmbOutputType outputType, int rowCount, HdmbVisibility visibility, params string[] columnNames)
            : base(outputType, rowCount, visibility, columnNames)
        {
        }

        public HdmbTableGroupAttribute(string translationId, HdmbOutputType outputType, int rowCount, params string[] columnNames)
            : base(translationId, outputType, rowCount, columnNames)
        {
        }

        public HdmbTableGroupAttribute(string translationId, HdmbOutputType outputType, int rowCount, HdmbVisibility visibility, params string[] columnNames)
            : base(translationId, outputType, rowCount, visibility, columnNames)
        {
        }
    }
}
