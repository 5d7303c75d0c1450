using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SVFCloud.Word.Windows.Forms
{
    /// <summary>
    /// The plain layout of the add-in's own dialogs: the content fills the form, and a row of
    /// buttons sits at the bottom right. The first button accepts and the last one cancels.
    /// </summary>
    internal static class DialogLayout
    {
        public static Button CreateButton(string name, string text, DialogResult result)
        {
            return new Button { Name = name, Text = text, DialogResult = result };
        }

        public static void Apply(Form form, Control content, bool fitToContent, params Button[] buttons)
        {
            var buttonPanel = new FlowLayoutPanel { Name = "buttonPanel", Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(8) };
            buttonPanel.Controls.AddRange(Enumerable.Reverse(buttons).ToArray());
            form.Controls.Add(content);
            form.Controls.Add(buttonPanel);
            form.AcceptButton = buttons.First();
            form.CancelButton = buttons.Last();
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            if (fitToContent)
            {
                // Sized when the form loads, after the rows and texts are in place.
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.Load += (sender, e) =>
                {
                    var contentSize = content.GetPreferredSize(Size.Empty);
                    var buttonsSize = buttonPanel.GetPreferredSize(Size.Empty);
                    form.ClientSize = new Size(Math.Max(contentSize.Width, buttonsSize.Width), contentSize.Height + buttonsSize.Height);
                };
            }
        }
    }
}
