/*
 * Checks the tags of one sheet and lists the errors it finds in a single modeless window. Show
 * runs Check. Check reads the used range row by row on a WaitDialog worker, sending each Excel
 * call to the UI thread, and passes each tag cell to ReadCell. CheckTags then validates the
 * collected elements, and the errors are sorted by cell. Each list item carries its CellError in
 * Tag. The double-click handler uses that, with the sheet kept from the last Show, to select the
 * cell. A cancelled read shows a notice and leaves the previous list as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;
using SVFCloud.Excel.Models;
using SVFCloud.Excel.Models.Tag;
using SVFCloud.Excel.Models.Tag.Attribute;
using SVFCloud.Excel.Resources;
using SVFCloud.UI;
using DraveNix.Utilities.Office.Interop.Excel;

namespace SVFCloud.Excel.Windows.Forms
{
    /// <summary>
    /// Modeless list of the tag errors of a sheet. <see cref="Show(IWin32Window, IMessageBoxService, Spreadsheet)"/>
    /// checks every cell of the used range that holds a Field, List or Form tag: the XML, the
    /// tags a cell may hold together, each tag's own validation, names used twice, a Form tag
    /// given more than once, and, on a sheet with lists, Field tags outside every list.
    /// Double-clicking an error selects its cell.
    /// </summary>
    public class ValidationForm : FaviconForm
    {
        /// <summary>
        /// The one shared form behind Instance. It is replaced once it has been disposed, for
        /// example after the user has closed it.
        /// </summary>
        private static ValidationForm instance;

        private readonly ListView errorListView = new ListView
        {
            View = View.Details,
            FullRowSelect = true,
            HideSelection = false,
            Dock = DockStyle.Fill,
        };
        /// <summary>
        /// Sheet of the last Show, which the double-click handler uses to find error cells. It is
        /// null until the first Show.
        /// </summary>
        private Spreadsheet sheet;

        /// <summary>
        /// Creates the form on first use and again after it has been disposed, so callers never get
        /// a disposed form.
        /// </summary>
        public static ValidationForm Instance => (instance == null || instance.IsDisposed) ? (instance = new ValidationForm()) : instance;

        public IMessageBoxService MessageBoxService { get; set; }

        /// <summary>
        /// The errors of the last check, as "cell address: message".
        /// </summary>
        public IEnumerable<string> Errors => errorListView.Items.Cast<ListViewItem>().Select(item => item.Text + ": " + item.SubItems[1].Text);

        /// <summary>
        /// Private, so Instance is the only way to get the form. The add order matters for docking:
        /// the list is added first, so the header and button panel added after it take the top and
        /// bottom edges, and the list fills the space between them.
        /// </summary>
        private ValidationForm()
        {
            Text = "Error check";
            errorListView.Columns.Add("Cell", 80);
            errorListView.Columns.Add("Error", 560);
            errorListView.DoubleClick += ErrorListView_DoubleClick;
            var header = new Label { Text = Messages.WAITDIALOG_TEXT_PROCESSING_ERROR_CHECK, Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(8) };
            var closeButton = FormLayout.CreateButton("Close", DialogResult.Cancel);
            closeButton.Click += (sender, e) => Close();
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            buttonPanel.Controls.Add(closeButton);
            Controls.Add(errorListView);
            Controls.Add(header);
            Controls.Add(buttonPanel);
            // Escape clicks Close, and Close closes the form.
            CancelButton = closeButton;
            ClientSize = new System.Drawing.Size(680, 320);
            ShowInTaskbar = false;
            MinimizeBox = false;
        }

        /// <summary>
        /// The check runs first. Its result alone decides whether the list is refilled, the form is
        /// hidden, or the form is shown or raised.
        /// </summary>
        public void Show(IWin32Window parent, IMessageBoxService messageBox, Spreadsheet sheet)
        {
            MessageBoxService = messageBox;
            this.sheet = sheet;
            var errors = Check(parent, sheet);
            if (errors == null)
            {
                MessageBoxService.Alert(parent, Messages.DIALOG_TEXT_VALIDATION_CANCELED, null, MessageBoxIconType.Information);
                return;
            }

            errorListView.BeginUpdate();
            errorListView.Items.Clear();
            foreach (var error in errors)
            {
                // The first column is the cell's relative A1 address, for example "C5" for row 5,
                // column 3. The CellError goes along in Tag for the double-click handler.
                errorListView.Items.Add(new ListViewItem(new[] { sheet.GetCell(error.Row, error.Column).GetAddress(XlReferenceType.xlRelative, XlReferenceStyle.xlA1), error.Message }) { Tag = error });
            }
            errorListView.EndUpdate();

            // An empty result hides a form that is still open from an earlier check; its list has
            // just been cleared.
            if (errors.Count == 0)
            {
                Hide();
                MessageBoxService.Alert(parent, Messages.DIALOG_TEXT_VALIDATION_COMPLETED, null, MessageBoxIconType.Information);
                return;
            }

            // A form that is already visible is only brought to the front.
            if (Visible)
            {
                Activate();
            }
            else if (parent == null || parent.Handle == IntPtr.Zero)
            {
                // Mono's Show(owner) needs a window behind the owner.
                Show();
            }
            else
            {
                Show(parent);
            }
        }

        /// <summary>
        /// One error row: the sheet row and column, both 1-based, and the message shown.
        /// </summary>
        private class CellError
        {
            public int Row;
            public int Column;
            public string Message;
        }

        /// <summary>
        /// A tag cell's position and its child elements, collected during the read for CheckTags.
        /// </summary>
        private class CellTags
        {
            public int Row;
            public int Column;
            public List<XElement> Elements;
        }

        /// <summary>
        /// Reads the tag cells in a <see cref="WaitDialog"/> and checks them; null when the
        /// reading was cancelled.
        /// </summary>
        private List<CellError> Check(IWin32Window parent, Spreadsheet sheet)
        {
            var errors = new List<CellError>();
            var cells = new List<CellTags>();
            using (var waitDialog = new WaitDialog())
            {
                waitDialog.Text = Messages.WAITDIALOG_TEXT_PROCESSING_ERROR_CHECK;
                waitDialog.DoWork += (sender, e) =>
                {
                    Range usedRange = null;
                    int firstRow = 0, firstCol = 0, lastRow = 0, lastCol = 0;
                    // Excel objects are touched only inside Invoke, on the UI thread. The worker
                    // itself only loops and parses.
                    sender.Invoke(new MethodInvoker(() =>
                    {
                        usedRange = sheet.Worksheet.UsedRange;
                        firstRow = usedRange.Row;
                        firstCol = usedRange.Column;
                        // These are counts, not last indices. A used range B3:D7 gives firstRow 3,
                        // firstCol 2, lastRow 5 and lastCol 3, so the loops count from 1 to 5 and
                        // from 1 to 3 within the range.
                        lastRow = usedRange.Rows.Count;
                        lastCol = usedRange.Columns.Count;
                    }));
                    for (int i = 1; i <= lastRow; i++)
                    {
                        // Cancellation is checked once per row, so a cancel takes effect only
                        // after the row in progress is done.
                        if (sender.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        object[,] data = null;
                        // One call per row: the row's values come back in a single array, read
                        // below as data[1, j].
                        sender.Invoke(new MethodInvoker(() => data = usedRange.GetRow(i).GetFormulaArray()));
                        for (int j = 1; j <= lastCol; j++)
                        {
                            var value = data[1, j]?.ToString();
                            // Null or empty cells and text that IsValidTag rejects are skipped
                            // without an error.
                            if (!string.IsNullOrEmpty(value) && ValidationUtil.IsValidTag(value))
                            {
                                // Turns the range-relative i and j back into sheet coordinates. In
                                // B3:D7, i = 2 and j = 1 give row 4, column 2.
                                ReadCell(firstRow + i - 1, firstCol + j - 1, value, cells, errors);
                            }
                        }
                        // Integer percent of rows done: row 3 of 8 gives 300 / 8 = 37.
                        var percent = i * 100 / lastRow;
                        sender.SetProgress(percent, string.Format(Messages.WAITDIALOG_PROGRESS_TEXT, percent, i, lastRow));
                    }
                };
                // A cancelled or failed read returns null, which Show reports as a cancelled
                // check. The tags read so far are dropped.
                if (waitDialog.ShowDialog(parent) != DialogResult.OK)
                {
                    return null;
                }
            }

            // Runs after the dialog has closed, on the UI thread, because the list checks look up
            // named ranges in the worksheet.
            CheckTags(sheet, cells, errors);
            // OrderBy and ThenBy keep the order of equal keys, so one cell's parse and tag errors
            // stay together in the order they were added.
            return errors.OrderBy(error => error.Row).ThenBy(error => error.Column).ToList();
        }

        /// <summary>
        /// A cell whose XML does not parse is reported and left out of cells, so CheckTags never
        /// sees it. A cell of the wrong shape gets an error but is still added for the per-tag
        /// checks.
        /// </summary>
        private static void ReadCell(int row, int col, string value, List<CellTags> cells, List<CellError> errors)
        {
            XElement cell;
            try
            {
                cell = CellTag.CreateCell(value);
            }
            catch (XmlException ex)
            {
                errors.Add(new CellError { Row = row, Column = col, Message = string.Format(Messages.VALIDATION_ERROR_XML_EXCEPTION, ex.LineNumber, ex.Message) });
                return;
            }

            var elements = cell.Elements().ToList();
            if (!ValidationUtil.IsValidCell(cell))
            {
                string message;
                // The reason is picked in order: stray text beside the tags first, then more than
                // one tag, else the no-field-tag message. The first tag's name fills both
                // placeholders, or "" when there is no tag.
                if (cell.Nodes().OfType<XText>().Any(text => !string.IsNullOrWhiteSpace(text.Value)))
                {
                    var name = elements.Select(el => el.Name.LocalName).FirstOrDefault() ?? "";
                    message = string.Format(Messages.VALIDATION_ERROR_NOT_TAG_ONLY, name, name);
                }
                else if (elements.Count > 1)
                {
                    // Only the first two tag names appear in the message, even when a cell holds
                    // three or more.
                    message = string.Format(Messages.VALIDATION_ERROR_TAG_COEXIST, elements[0].Name.LocalName, elements[1].Name.LocalName);
                }
                else
                {
                    message = Messages.VALIDATION_ERROR_NO_FIELD_TAG;
                }
                errors.Add(new CellError { Row = row, Column = col, Message = message });
            }
            cells.Add(new CellTags { Row = row, Column = col, Elements = elements });
        }

        /// <summary>
        /// Cells are checked in read order, row by row and left to right. So the first Form tag and
        /// the first use of a name pass, and each later one is flagged.
        /// </summary>
        private static void CheckTags(Spreadsheet sheet, List<CellTags> cells, List<CellError> errors)
        {
            var names = new HashSet<string>();
            var listRanges = new List<Range>();
            var formCount = 0;
            foreach (var cell in cells)
            {
                foreach (var element in cell.Elements)
                {
                    // A tag that is none of Field, List or Form gets no messages of its own, but
                    // it still takes part in the duplicate-name check.
                    List<string> messages = new List<string>();
                    if (ValidationUtil.IsFieldTag(element))
                    {
                        messages = FieldTag.DoValidation(element);
                    }
                    else if (ValidationUtil.IsListTag(element))
                    {
                        // A List tag whose name gives no range gets only the missing-name message
                        // and skips ListTag.DoValidation. Its range is not collected for the
                        // containment check.
                        var range = GetListRange(sheet, element);
                        if (range == null)
                        {
                            messages.Add(Messages.VALIDATION_ERROR_NAME_DOES_NOT_EXIST);
                        }
                        else
                        {
                            listRanges.Add(range);
                            messages = ListTag.DoValidation(element, sheet);
                        }
                    }
                    else if (ValidationUtil.IsFormTag(element))
                    {
                        messages = FormTag.DoValidation(element, sheet);
                        // The count goes up before the compare, so the second and each later Form
                        // tag get the not-unique message and the first one does not.
                        if (++formCount > 1)
                        {
                            messages.Add(string.Format(Messages.VALIDATION_ERROR_NOT_UNIQUE_TAG, FormTag.Name));
                        }
                    }

                    // Field and List names share one name space, as the name numbering of the
                    // field import assumes.
                    var name = NameAttr.GetValue(element);
                    // Form tags are left out of the duplicate check, and an empty name is never
                    // recorded.
                    if (!string.IsNullOrEmpty(name) && !ValidationUtil.IsFormTag(element) && !names.Add(name))
                    {
                        messages.Add(string.Format(Messages.VALIDATION_ERROR_NOT_UNIQUE_ATTRIBUTE, NameAttr.Name, name));
                    }
                    errors.AddRange(messages.Select(message => new CellError { Row = cell.Row, Column = cell.Column, Message = message }));
                }
            }

            // With no resolved list range, the sheet counts as having no lists, and fields are not
            // checked for containment. A List tag whose name failed to resolve does not count.
            if (listRanges.Count == 0)
            {
                return;
            }
            // Each cell holding a Field tag outside every list range gets one error, even when it
            // holds several Field tags.
            foreach (var cell in cells.Where(c => c.Elements.Any(ValidationUtil.IsFieldTag)))
            {
                if (!listRanges.Any(range => Contains(range, cell.Row, cell.Column)))
                {
                    errors.Add(new CellError { Row = cell.Row, Column = cell.Column, Message = Messages.VALIDATION_ERROR_FIELD_NOT_IN_LIST });
                }
            }
        }

        /// <summary>
        /// The range of a List tag is the sheet-local name that the tag names.
        /// </summary>
        private static Range GetListRange(Spreadsheet sheet, XElement list)
        {
            var name = NameAttr.GetValue(list);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            try
            {
                // Any exception from the lookup, such as one for an unknown name, becomes null.
                return sheet.Worksheet.Names.Item(name).RefersToRange;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static bool Contains(Range range, int row, int col)
        {
            // Half-open bounds: a range starting at row 4 with 3 rows covers rows 4, 5 and 6, so
            // row 7 is outside it.
            return range.Row <= row && row < range.Row + range.Rows.Count
                && range.Column <= col && col < range.Column + range.Columns.Count;
        }

        private void ErrorListView_DoubleClick(object sender, EventArgs e)
        {
            // Does nothing when no row is selected or no check has run yet.
            if (errorListView.SelectedItems.Count == 0 || sheet == null)
            {
                return;
            }
            var error = (CellError)errorListView.SelectedItems[0].Tag;
            try
            {
                // The sheet is activated first because Excel selects a cell only on the active
                // sheet.
                sheet.Worksheet.SetActivate();
                sheet.GetCell(error.Row, error.Column).Select();
            }
            catch (Exception)
            {
                // The sheet may have been closed since the check.
            }
        }
    }
}
