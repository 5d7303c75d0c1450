// The example host, standing in for Office: it makes the Office stand-in's Application (stubs/Office), loads
// the add-in into it as VSTO would, and shows it in one window: the ribbon above, the sheet or document below.
// Usage: mono Host.exe excel | mono Host.exe word
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var kind = args.Length == 1 ? args[0].ToLowerInvariant() : "";
            if (kind != "excel" && kind != "word")
            {
                Console.Error.WriteLine("usage: mono Host.exe excel|word");
                return 2;
            }
            using (HostWindow window = kind == "excel" ? new ExcelWindow() : (HostWindow)new WordWindow())
            {
                window.LoadAddIn();
                System.Windows.Forms.Application.Run(window);
                window.Print();
                window.UnloadAddIn();
            }
            return 0;
        }
    }

    /// <summary>
    /// The host's window: the add-in's ribbon (tabs, groups, controls with label and enabled state) above the
    /// document view that the Excel or Word window fills in.
    /// </summary>
    public abstract class HostWindow : Form
    {
        private readonly TabControl ribbonTabs = new TabControl { Dock = DockStyle.Top, Height = 130 };
        private readonly List<(Control view, RibbonControl control)> shown = new List<(Control, RibbonControl)>();
        private dynamic addIn;

        protected HostWindow(string title, Control documentView)
        {
            Text = title;
            Size = new Size(1100, 700);
            Controls.Add(documentView);
            Controls.Add(ribbonTabs);
        }

        /// <summary>Adds the stand-in Application to the services and makes the add-in's ThisAddIn with them.</summary>
        protected abstract object CreateAddIn(ServiceContainer services);

        /// <summary>Writes the sheet's cells, or the document text, to stdout.</summary>
        public abstract void Print();

        /// <summary>Shows the stand-in's sheet or document, with its selection.</summary>
        protected abstract void ShowDocument();

        /// <summary>Hands the selection made in the view to the stand-in.</summary>
        protected abstract void TakeSelection();

        /// <summary>Loads the add-in as VSTO does: Initialize, CreateRibbonObjects, FinishInitialization (its Startup), then the ribbon's Load.</summary>
        public void LoadAddIn()
        {
            var services = new ServiceContainer();
            services.AddService(typeof(IWin32Window), this);
            addIn = CreateAddIn(services);
            addIn.Initialize();
            object[] ribbons = addIn.CreateRibbonObjects();
            addIn.FinishInitialization();
            var ribbon = (RibbonBase)ribbons[0];
            ribbon.PerformLoad();
            foreach (var tab in ribbon.Tabs)
            {
                var page = new TabPage(tab.Label ?? tab.Name) { AutoScroll = true };
                int x = 4;
                foreach (var group in tab.Groups)
                {
                    var box = AddGroup(group);
                    box.Left = x;
                    page.Controls.Add(box);
                    x = box.Right + 4;
                }
                ribbonTabs.TabPages.Add(page);
            }
            ShowDocument();
            RefreshRibbon();
        }

        /// <summary>Runs the add-in's shutdown.</summary>
        public virtual void UnloadAddIn()
        {
            addIn.OnShutdown();
            addIn.Dispose();
        }

        /// <summary>A group shows its controls in columns of three; a separator starts a new column.</summary>
        private GroupBox AddGroup(RibbonGroup group)
        {
            var box = new GroupBox { Text = group.Label ?? group.Name, Top = 2, Height = 100 };
            int x = 6, y = 16, width = 0;
            foreach (var control in group.Items)
            {
                if (control is RibbonSeparator || y > 16 + 2 * 26)
                {
                    x += width + 4;
                    y = 16;
                    width = 0;
                    if (control is RibbonSeparator)
                        continue;
                }
                var view = new Button { Left = x, Top = y, Height = 24, UseMnemonic = false, TextAlign = ContentAlignment.MiddleLeft };
                view.Text = Label(control) + (control is RibbonMenu ? " ▾" : "");
                view.Width = TextRenderer.MeasureText(view.Text, view.Font).Width + 16;
                view.Click += (s, e) => Press(control, view);
                box.Controls.Add(view);
                shown.Add((view, control));
                width = Math.Max(width, view.Width);
                y += 26;
            }
            box.Width = x + width + 8;
            return box;
        }

        private static string Label(RibbonControl control) => control is RibbonButton button ? button.Label
            : control is RibbonMenu menu ? menu.Label : control.Name;

        /// <summary>A button raises its Click; a menu shows its buttons.</summary>
        private void Press(RibbonControl control, Control view)
        {
            if (control is RibbonMenu menu)
            {
                var list = new ContextMenuStrip();
                foreach (var item in menu.Items)
                {
                    if (item is RibbonSeparator)
                    {
                        list.Items.Add(new ToolStripSeparator());
                        continue;
                    }
                    var entry = new ToolStripMenuItem(Label(item).Replace("&", "&&")) { Enabled = item.Enabled };
                    entry.Click += (s, e) => Press(item, view);
                    list.Items.Add(entry);
                }
                list.Show(view, 0, view.Height);
            }
            else if (control is OfficeStandIn.RibbonButtonObject button)
            {
                TakeSelection();
                button.PerformClick();
                ShowDocument();
                RefreshRibbon();
            }
        }

        /// <summary>Shows the enabled state that the add-in has set on its controls.</summary>
        protected void RefreshRibbon()
        {
            foreach (var (view, control) in shown)
            {
                view.Enabled = control.Enabled;
            }
        }
    }

    /// <summary>The plain prompt that the host gives the stand-in's dialogs, such as Excel's InputBox.</summary>
    public static class Prompt
    {
        /// <summary>Returns the text typed, or null for Cancel.</summary>
        public static string Show(IWin32Window owner, string title, string prompt, string text)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ClientSize = new Size(400, 130), StartPosition = FormStartPosition.CenterParent })
            {
                var label = new Label { Text = prompt, Left = 10, Top = 10, Width = 380, Height = 50 };
                var box = new TextBox { Text = text ?? "", Left = 10, Top = 64, Width = 380 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 230, Top = 96 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 315, Top = 96 };
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(owner) == DialogResult.OK ? box.Text : null;
            }
        }
    }
}
