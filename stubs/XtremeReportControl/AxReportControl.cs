// Stand-in for the Windows Forms wrapper of a commercial ActiveX report grid: an owner-drawn grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XtremeReportControl;

namespace AxXtremeReportControl
{
    public delegate void _DReportControlEvents_ItemCheckEventHandler(object sender,
        _DReportControlEvents_ItemCheckEvent e);

    /// <summary>
    /// Arguments of ItemCheck: the item whose checkbox the user changed.
    /// </summary>
    public class _DReportControlEvents_ItemCheckEvent
    {
        public ReportRecordItem item;

        public _DReportControlEvents_ItemCheckEvent(ReportRecordItem item)
        {
            this.item = item;
        }
    }

    /// <summary>
    /// Grid of Records under a header of the visible Columns. Populate builds Rows: a caption row
    /// for each value of the first GroupsOrder column, in order of first appearance, each followed
    /// by its records. A click on an editable checkbox flips it and raises ItemCheck.
    /// </summary>
    public class AxReportControl : Control, ISupportInitialize
    {
        private const int CheckSize = 13;
        private readonly VScrollBar _scrollBar = new VScrollBar();
        private int _topRowIndex;

        public AxReportControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.Visible = false;
            _scrollBar.ValueChanged += delegate
            {
                if (_scrollBar.Value != _topRowIndex)
                {
                    TopRowIndex = _scrollBar.Value;
                }
            };
            Controls.Add(_scrollBar);
        }

        public event _DReportControlEvents_ItemCheckEventHandler ItemCheck;

        #region Properties

        /// <summary>
        /// Saved state of the ActiveX control; kept, never read.
        /// </summary>
        public AxHost.State OcxState { get; set; }
        public ReportColumns Columns { get; } = new ReportColumns();
        public ReportRecords Records { get; } = new ReportRecords();
        public ReportRows Rows { get; } = new ReportRows();
        public ReportGroupsOrder GroupsOrder { get; } = new ReportGroupsOrder();
        public ReportPaintManager PaintManager { get; } = new ReportPaintManager();
        public XTPReportBorderStyle BorderStyle { get; set; }

        // Stored only: the grid never removes, reorders or sorts columns, nor selects rows.
        public bool AllowColumnRemove { get; set; }
        public bool AllowColumnReorder { get; set; }
        public bool AllowColumnSort { get; set; }
        public bool SelectionEnable { get; set; }
        public bool ShowRowFocus { get; set; }
        public bool MultipleSelection { get; set; }

        /// <summary>
        /// Index in Rows of the first row shown; kept within the rows that can fill the grid.
        /// </summary>
        public int TopRowIndex
        {
            get { return _topRowIndex; }
            set
            {
                _topRowIndex = Math.Max(0, Math.Min(value, Rows.Items.Count - PageRowCount));
                _scrollBar.Visible = Rows.Items.Count > PageRowCount;
                _scrollBar.Maximum = Math.Max(0, Rows.Items.Count - 1);
                _scrollBar.LargeChange = PageRowCount;
                _scrollBar.Value = _topRowIndex;
                Invalidate();
            }
        }

        private int RowHeight
        {
            get { return Font.Height + 5; }
        }

        private int HeaderHeight
        {
            get { return Font.Height + 8; }
        }

        private int PageRowCount
        {
            get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight); }
        }

        #endregion

        #region Public methods

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Rebuilds Rows from Records and repaints.
        /// </summary>
        public void Populate()
        {
            Rows.Items.Clear();
            ReportColumn group = GroupsOrder.Items.Count > 0 ? GroupsOrder.Items[0] : null;
            List<object> groups = new List<object>();
            foreach (ReportRecord record in Records.Items)
            {
                if (group == null)
                {
                    Rows.Items.Add(new ReportRow(record, null));
                    continue;
                }
                ReportRecordItem key = record[group.ItemIndex];
                if (!groups.Contains(key.Value))
                {
                    groups.Add(key.Value);
                    Rows.Items.Add(new ReportRow(null, key.GroupCaption ?? Convert.ToString(key.Value)));
                    foreach (ReportRecord member in Records.Items)
                    {
                        if (Equals(member[group.ItemIndex].Value, key.Value))
                        {
                            Rows.Items.Add(new ReportRow(member, null));
                        }
                    }
                }
            }
            TopRowIndex = _topRowIndex;
        }

        /// <summary>
        /// Repaints, showing values changed in code.
        /// </summary>
        public void Redraw()
        {
            Invalidate();
        }

        #endregion

        #region Drawing and mouse

        /// <summary>
        /// Left edge and width of each visible column, stretched to fill the grid's width.
        /// </summary>
        private List<(ReportColumn Column, int Left, int Width)> VisibleColumns()
        {
            List<(ReportColumn, int, int)> result = new List<(ReportColumn, int, int)>();
            int total = 0;
            foreach (ReportColumn column in Columns.Items)
            {
                total += column.Visible ? column.Width : 0;
            }
            int width = ClientSize.Width - (_scrollBar.Visible ? _scrollBar.Width : 0);
            int sum = 0;
            foreach (ReportColumn column in Columns.Items)
            {
                if (column.Visible)
                {
                    int left = sum * width / Math.Max(1, total);
                    sum += column.Width;
                    result.Add((column, left, sum * width / Math.Max(1, total) - left));
                }
            }
            return result;
        }

        private static Rectangle CheckBounds(Rectangle cell, ReportRecordItem item)
        {
            int x = item.Alignment == XTPColumnAlignment.xtpAlignmentIconCenter
                ? cell.X + (cell.Width - CheckSize) / 2 : cell.X + 3;
            return new Rectangle(x, cell.Y + (cell.Height - CheckSize) / 2, CheckSize, CheckSize);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            List<(ReportColumn Column, int Left, int Width)> columns = VisibleColumns();
            int width = ClientSize.Width;
            g.FillRectangle(SystemBrushes.Control, 0, 0, width, HeaderHeight);
            foreach ((ReportColumn column, int left, int cellWidth) in columns)
            {
                Rectangle cell = new Rectangle(left, 0, cellWidth, HeaderHeight);
                TextFormatFlags align = column.HeaderAlignment == XTPColumnAlignment.xtpAlignmentLeft
                    ? TextFormatFlags.Left : TextFormatFlags.HorizontalCenter;
                TextRenderer.DrawText(g, column.Caption, Font, cell, ForeColor,
                    align | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                g.DrawLine(SystemPens.ControlDark, cell.Right - 1, 2, cell.Right - 1, cell.Bottom - 3);
            }
            g.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, width, HeaderHeight - 1);

            using (Font bold = new Font(Font, FontStyle.Bold))
            {
                int y = HeaderHeight;
                for (int i = _topRowIndex; i < Rows.Items.Count && y < ClientSize.Height; i++, y += RowHeight)
                {
                    ReportRow row = Rows.Items[i];
                    if (row.GroupRow)
                    {
                        Rectangle bar = new Rectangle(0, y, width, RowHeight);
                        g.FillRectangle(SystemBrushes.ControlLight, bar);
                        TextRenderer.DrawText(g, row.Caption, bold, bar, ForeColor,
                            TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        g.DrawLine(SystemPens.ControlDark, 0, bar.Bottom - 1, width, bar.Bottom - 1);
                        continue;
                    }
                    foreach ((ReportColumn column, int left, int cellWidth) in columns)
                    {
                        Rectangle cell = new Rectangle(left, y, cellWidth, RowHeight);
                        ReportRecordItem item = row.Record[column.ItemIndex];
                        if (item.HasCheckbox)
                        {
                            ControlPaint.DrawCheckBox(g, CheckBounds(cell, item), ButtonState.Flat |
                                (item.Checked ? ButtonState.Checked : 0) | (item.Editable ? 0 : ButtonState.Inactive));
                        }
                        else
                        {
                            TextRenderer.DrawText(g, Convert.ToString(item.Value), Font, cell, ForeColor,
                                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                        }
                    }
                    g.DrawLine(SystemPens.ControlLight, 0, y + RowHeight - 1, width, y + RowHeight - 1);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            int index = _topRowIndex + (e.Y - HeaderHeight) / RowHeight;
            if (e.Button != MouseButtons.Left || e.Y < HeaderHeight || index >= Rows.Items.Count ||
                Rows.Items[index].GroupRow)
            {
                return;
            }
            int top = HeaderHeight + (index - _topRowIndex) * RowHeight;
            foreach ((ReportColumn column, int left, int cellWidth) in VisibleColumns())
            {
                ReportRecordItem item = Rows.Items[index].Record[column.ItemIndex];
                if (item.HasCheckbox && item.Editable &&
                    CheckBounds(new Rectangle(left, top, cellWidth, RowHeight), item).Contains(e.Location))
                {
                    item.Checked = !item.Checked;
                    ItemCheck?.Invoke(this, new _DReportControlEvents_ItemCheckEvent(item));
                    Invalidate();
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            TopRowIndex -= e.Delta / 120 * 3;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            TopRowIndex = _topRowIndex;
        }

        #endregion
    }
}
