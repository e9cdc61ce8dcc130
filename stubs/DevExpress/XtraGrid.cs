// Stand-in for DevExpress XtraGrid: a GridControl that shows its GridView's visible columns and the rows of
// its DataSource, sorted as the view's SortInfo says, built on the Windows Forms DataGridView.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        object dataSource;

        public GridControl()
        {
            // This stub's grid is always read-only and ignores OptionsBehavior.Editable; a
            // DevExpress grid is editable by default.
            ReadOnly = true;
            AllowUserToAddRows = false;
            RowHeadersVisible = false;
        }

        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public new object DataSource
        {
            get => dataSource;
            set
            {
                // The rows are copied here, once, as text, so later changes to the columns or
                // SortInfo show only after DataSource is set again, unlike DevExpress, which
                // redraws on such changes.
                dataSource = value;
                var view = (GridView)MainView;
                Columns.Clear();
                foreach (GridColumn column in view.VisibleColumns)
                    Columns[Columns.Add(column.Name, column.Caption)].Width = column.Width;
                foreach (string[] row in view.DisplayRows())
                    Rows.Add(row);
            }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public string Caption { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public int Width { get; set; }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    public class GridAppearance
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    /// <summary>The view's options, all groups in one.</summary>
    public class GridOptions
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowRowSizing { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
    }

    public class GridView : BaseView, ISupportInitialize
    {
        public GridAppearance Appearance { get; } = new GridAppearance();
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public List<GridColumnSortInfo> SortInfo { get; } = new List<GridColumnSortInfo>();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridOptions OptionsBehavior { get; } = new GridOptions();
        public GridOptions OptionsCustomization { get; } = new GridOptions();
        public GridOptions OptionsSelection { get; } = new GridOptions();
        public GridOptions OptionsView { get; } = new GridOptions();
        public GridOptions OptionsPrint { get; } = new GridOptions();

        public IEnumerable<GridColumn> VisibleColumns => Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        /// <summary>The display text of the visible columns, one array per row of the grid's DataSource, in SortInfo order.</summary>
        public IEnumerable<string[]> DisplayRows()
        {
            IEnumerable<object> rows = ((IEnumerable)GridControl.DataSource ?? new object[0]).Cast<object>();
            IOrderedEnumerable<object> sorted = rows.OrderBy(r => 0);
            foreach (GridColumnSortInfo sort in SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None))
                sorted = sort.SortOrder == ColumnSortOrder.Ascending ? sorted.ThenBy(r => Value(r, sort.Column)) : sorted.ThenByDescending(r => Value(r, sort.Column));
            return sorted.Select(r => VisibleColumns.Select(c => c.DisplayFormat.Format(Value(r, c))).ToArray()).ToList();
        }

        static object Value(object row, GridColumn column) => TypeDescriptor.GetProperties(row)[column.FieldName]?.GetValue(row);

        /// <summary>Writes the visible columns' captions and the rows' display text to an .xls file.</summary>
        public void ExportToXls(string path, XtraPrinting.XlsExportOptions options)
        {
            // The options are ignored, and each cell is written as its display text, whereas
            // DevExpress honours XlsExportOptions such as TextExportMode.
            var book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet(Name);
            var lines = new[] { VisibleColumns.Select(c => c.Caption).ToArray() }.Concat(DisplayRows()).ToList();
            for (int r = 0; r < lines.Count; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < lines[r].Length; c++)
                    row.CreateCell(c).SetCellValue(lines[r][c]);
            }
            using (FileStream file = File.Create(path))
                book.Write(file);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
