// The example host, standing in for Office: its Excel part. It makes the stand-in Excel Application with a new
// workbook, loads SVFCloud.Excel.ThisAddIn as VSTO would, and shows the active sheet as a grid whose selection
// is the stand-in's selection; a value typed into a cell is written to the stand-in's cell.
using System;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace Host
{
    public class ExcelWindow : HostWindow
    {
        private readonly Excel.Application application = new Excel.Application();
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToOrderColumns = false,
            SelectionMode = DataGridViewSelectionMode.CellSelect,
            RowHeadersWidth = 60,
        };
        private readonly ComboBox sheets = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private bool showing;

        public ExcelWindow()
            : this(new Panel { Dock = DockStyle.Fill })
        {
        }

        private ExcelWindow(Panel view)
            : base("Excel (stand-in)", view)
        {
            view.Controls.Add(grid);
            view.Controls.Add(sheets);
            grid.CellEndEdit += (s, e) => Write(e.RowIndex + 1, e.ColumnIndex + 1, Convert.ToString(grid[e.ColumnIndex, e.RowIndex].Value));
            grid.SelectionChanged += (s, e) =>
            {
                if (!showing)
                    TakeSelection();
            };
            sheets.SelectionChangeCommitted += (s, e) =>
            {
                application.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().ElementAt(sheets.SelectedIndex).Activate();
                ShowDocument();
                RefreshRibbon();
            };
            application.Workbooks.Add();
            Excel.Application.InputBoxHandler = (prompt, title, text, type) => Prompt.Show(this, title, prompt, text ?? Selection.get_Address(false, false));
        }

        private Excel.Worksheet Sheet => (Excel.Worksheet)application.ActiveSheet;

        private Excel.Range Selection => application.ActiveWindow.RangeSelection;

        protected override object CreateAddIn(ServiceContainer services)
        {
            services.AddService(typeof(Excel.Application), application);
            return new SVFCloud.Excel.ThisAddIn(new Microsoft.Office.Tools.Excel.ApplicationFactory(), services);
        }

        /// <summary>Writes each non-empty cell of each sheet: <c>Sheet1!A1 = text</c>.</summary>
        public override void Print()
        {
            foreach (Excel.Workbook book in application.Workbooks)
            {
                foreach (Excel.Worksheet sheet in book.Worksheets)
                {
                    foreach (Excel.Range cell in sheet.UsedRange)
                    {
                        string text = cell.Formula;
                        if (text != "")
                            Console.WriteLine("{0}!{1} = {2}", sheet.Name, cell.get_Address(false, false), text);
                    }
                }
            }
        }

        protected override void ShowDocument()
        {
            showing = true;
            var sheet = Sheet;
            sheets.Items.Clear();
            foreach (Excel.Worksheet s in application.ActiveWorkbook.Worksheets)
                sheets.Items.Add(s.Name);
            sheets.SelectedItem = sheet.Name;
            var used = sheet.UsedRange;
            // The grid always has at least 50 rows and 26 columns and grows only to just past the
            // used range, whereas an Excel sheet always offers 1,048,576 rows and 16,384 columns.
            int rows = Math.Max(50, used.Row + used.Rows.Count + 9), columns = Math.Max(26, used.Column + used.Columns.Count + 1);
            if (grid.ColumnCount != columns)
            {
                grid.ColumnCount = columns;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.HeaderText = sheet.Cells[1, column.Index + 1].get_Address(false, false).TrimEnd('1');
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
            grid.RowCount = rows;
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.HeaderCell.Value = (row.Index + 1).ToString();
                foreach (DataGridViewCell cell in row.Cells)
                    cell.Value = null;
            }
            foreach (Excel.Range cell in used)
                grid[cell.Column - 1, cell.Row - 1].Value = cell.Formula;
            var active = application.ActiveWindow.ActiveCell;
            if (active.Row <= rows && active.Column <= columns)
                grid.CurrentCell = grid[active.Column - 1, active.Row - 1];
            grid.ClearSelection();
            foreach (Excel.Range area in Selection.Areas)
            {
                for (int r = area.Row; r < Math.Min(rows, area.Row + area.Rows.Count - 1) + 1; r++)
                    for (int c = area.Column; c < Math.Min(columns, area.Column + area.Columns.Count - 1) + 1; c++)
                        grid[c - 1, r - 1].Selected = true;
            }
            showing = false;
        }

        /// <summary>Selects the bounding box of the grid's selected cells, with the grid's current cell active.</summary>
        protected override void TakeSelection()
        {
            if (grid.IsCurrentCellInEditMode)
                grid.EndEdit();
            var current = grid.CurrentCell;
            if (current == null)
                return;
            var cells = grid.SelectedCells.Cast<DataGridViewCell>().DefaultIfEmpty(current).ToList();
            int r1 = cells.Min(c => c.RowIndex) + 1, c1 = cells.Min(c => c.ColumnIndex) + 1;
            int r2 = cells.Max(c => c.RowIndex) + 1, c2 = cells.Max(c => c.ColumnIndex) + 1;
            // Several separate selected blocks collapse into one rectangle here, while Excel keeps
            // each block as its own area.
            Sheet.Cells[r1, c1].Resize[r2 - r1 + 1, c2 - c1 + 1].Select();
            Sheet.Cells[current.RowIndex + 1, current.ColumnIndex + 1].Activate();
        }

        /// <summary>Writes a typed value to the stand-in's cell: a number as a number, other text as it is.</summary>
        private void Write(int row, int column, string text)
        {
            // Only plain numbers are converted; Excel also turns typed dates, times and
            // percentages into values of their own kind.
            Sheet.Cells[row, column].Value = double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var number) ? (object)number : text;
            BeginInvoke((Action)(() =>
            {
                ShowDocument();
                RefreshRibbon();
            }));
        }
    }
}
