// Stand-in for a commercial ActiveX report grid: its records, items, columns, rows and settings.
using System.Collections;
using System.Collections.Generic;

namespace XtremeReportControl
{
    /// <summary>
    /// Frame of the grid. The caller only casts a number to it; the stand-in stores it.
    /// </summary>
    public enum XTPReportBorderStyle
    {
    }

    public enum XTPReportColumnStyle
    {
        xtpColumnExplorer
    }

    /// <summary>
    /// Left is the default; IconCenter centres an item's checkbox in its cell.
    /// </summary>
    public enum XTPColumnAlignment
    {
        xtpAlignmentLeft,
        xtpAlignmentCenter,
        xtpAlignmentIconCenter
    }

    /// <summary>
    /// Settings shared by every grid. The licence text is kept and never checked.
    /// </summary>
    public class ReportControlGlobalSettingsClass
    {
        public string License { get; set; }
    }

    public class ReportPaintManager
    {
        public XTPReportColumnStyle ColumnStyle { get; set; }
    }

    /// <summary>
    /// One value of a record, drawn as text or, with HasCheckbox, as a checkbox.
    /// </summary>
    public class ReportRecordItem
    {
        internal ReportRecordItem(ReportRecord record, int index, object value)
        {
            Record = record;
            Index = index;
            Value = value;
        }

        public ReportRecord Record { get; private set; }
        /// <summary>
        /// Position of the item in its record.
        /// </summary>
        public int Index { get; private set; }
        public bool Checked { get; set; }
        public bool HasCheckbox { get; set; }
        /// <summary>
        /// Only an editable checkbox can be changed by a click; others are drawn greyed.
        /// </summary>
        public bool Editable { get; set; }
        /// <summary>
        /// Caption of the group row when the grid is grouped by this item's column.
        /// </summary>
        public string GroupCaption { get; set; }
        public XTPColumnAlignment Alignment { get; set; }
        internal object Value { get; private set; }
    }

    /// <summary>
    /// One line of data; enumerates its items.
    /// </summary>
    public class ReportRecord : IEnumerable
    {
        private readonly List<ReportRecordItem> _items = new List<ReportRecordItem>();

        public object Tag { get; set; }

        public ReportRecordItem this[int index]
        {
            get { return _items[index]; }
        }

        public ReportRecordItem AddItem(object value)
        {
            ReportRecordItem item = new ReportRecordItem(this, _items.Count, value);
            _items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class ReportRecords : IEnumerable
    {
        internal readonly List<ReportRecord> Items = new List<ReportRecord>();

        public ReportRecord Add()
        {
            ReportRecord record = new ReportRecord();
            Items.Add(record);
            return record;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    /// <summary>
    /// A column shows the item at ItemIndex of each record. Widths are relative: the visible
    /// columns are stretched to fill the grid.
    /// </summary>
    public class ReportColumn
    {
        internal ReportColumn(int itemIndex, string caption, int width)
        {
            ItemIndex = itemIndex;
            Caption = caption;
            Width = width;
        }

        public bool Visible { get; set; } = true;
        public bool Sortable { get; set; }
        public XTPColumnAlignment HeaderAlignment { get; set; }
        internal int ItemIndex { get; private set; }
        internal string Caption { get; private set; }
        internal int Width { get; private set; }
    }

    public class ReportColumns
    {
        internal readonly List<ReportColumn> Items = new List<ReportColumn>();

        public ReportColumn this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>
        /// Columns are never resized by the user here, so resizable is ignored.
        /// </summary>
        public ReportColumn Add(int itemIndex, string caption, int width, bool resizable)
        {
            ReportColumn column = new ReportColumn(itemIndex, caption, width);
            Items.Add(column);
            return column;
        }
    }

    /// <summary>
    /// Columns to group by; the grid groups by the first one only.
    /// </summary>
    public class ReportGroupsOrder
    {
        internal readonly List<ReportColumn> Items = new List<ReportColumn>();

        public void Add(ReportColumn column)
        {
            Items.Add(column);
        }
    }

    /// <summary>
    /// A shown line: either a group caption (GroupRow, no Record) or one record.
    /// </summary>
    public class ReportRow
    {
        internal ReportRow(ReportRecord record, string caption)
        {
            Record = record;
            Caption = caption;
        }

        public bool GroupRow
        {
            get { return Record == null; }
        }

        public ReportRecord Record { get; private set; }
        internal string Caption { get; private set; }
    }

    public class ReportRows : IEnumerable
    {
        internal readonly List<ReportRow> Items = new List<ReportRow>();

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
