/*
 * Tests the accept and cancel handling of BaseForm on a dialog with two buttons. AcceptClick runs
 * when the accept button is pressed and can stop the close. A DialogResult set later by code still
 * closes the form. The cancel button raises CancelClick and closes the form with Cancel. Each test
 * schedules its clicks through timed steps and closes the dialog at tick 40 as a fallback.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DraveNix.Utilities.Windows.Forms;
using Xunit;

namespace Tests.WinForms
{
    [Collection(WinFormsCollection.Name)]
    public class AcceptFormTests
    {
        private class Dialog : BaseForm
        {
            /// <summary>
            /// Both buttons carry their own DialogResult and are made the form's accept and cancel
            /// buttons in the constructor.
            /// </summary>
            public readonly Button OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            /// <summary>
            /// Moved right so the two buttons do not overlap.
            /// </summary>
            public readonly Button CloseButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 100 };

            public Dialog()
            {
                Controls.Add(OkButton);
                Controls.Add(CloseButton);
                AcceptButton = OkButton;
                CancelButton = CloseButton;
            }
        }

        [Fact]
        public void AcceptClickDecidesWhetherTheDialogCloses()
        {
            var log = new List<string>();
            var result = DialogResult.None;
            UiThread.Run(() =>
            {
                using (var dialog = new Dialog())
                {
                    var accepts = 0;
                    dialog.Load += (s, e) => log.Add("load");
                    // While the click is decided, the form's DialogResult reads the button's, as on Windows.
                    dialog.AcceptClick += (s, e) => { log.Add("accept " + dialog.DialogResult); e.Cancel = ++accepts == 1; };
                    // FormClosing logs the result as it stands when closing starts, which the log
                    // assertion checks is OK.
                    dialog.FormClosing += (s, e) => log.Add("closing " + dialog.DialogResult);
                    UiThread.Steps(dialog, n =>
                    {
                        switch (n)
                        {
                            // The first click is cancelled, so the dialog must still be visible at
                            // tick 2. The second click is not cancelled and closes the dialog.
                            case 0: dialog.OkButton.PerformClick(); return true;
                            case 2: log.Add("visible " + dialog.Visible); dialog.OkButton.PerformClick(); return true;
                            // This is reached only if the second click did not close the dialog.
                            // The result would then be Cancel and the log would lack the accepted
                            // close.
                            case 40: dialog.Close(); return false;
                            default: return true;
                        }
                    });
                    result = dialog.ShowDialog();
                }
            });

            Assert.Equal(DialogResult.OK, result);
            // The order shows that Load runs before any click, that each AcceptClick sees OK, and
            // that FormClosing fires once, after the accepted click.
            Assert.Equal(new[] { "load", "accept OK", "visible True", "accept OK", "closing OK" }, log);
        }

        [Fact]
        public void ADialogResultSetLaterByCodeClosesTheDialog()
        {
            // The login forms cancel AcceptClick, log in, and then set DialogResult themselves.
            var result = DialogResult.None;
            var closings = 0;
            UiThread.Run(() =>
            {
                using (var dialog = new Dialog())
                {
                    // Every click is cancelled, so only the assignment at tick 2 can close the
                    // dialog with OK.
                    dialog.AcceptClick += (s, e) => e.Cancel = true;
                    dialog.FormClosing += (s, e) => closings++;
                    UiThread.Steps(dialog, n =>
                    {
                        if (n == 0) dialog.OkButton.PerformClick();
                        if (n == 2) dialog.DialogResult = DialogResult.OK;
                        if (n < 40) return true;
                        dialog.Close();
                        return false;
                    });
                    result = dialog.ShowDialog();
                }
            });

            Assert.Equal(DialogResult.OK, result);
            // A single closing shows that the cancelled click started no close of its own.
            Assert.Equal(1, closings);
        }

        [Fact]
        public void CancelButtonClosesTheDialog()
        {
            var result = DialogResult.None;
            var cancels = 0;
            UiThread.Run(() =>
            {
                using (var dialog = new Dialog())
                {
                    // Counts CancelClick so the test can check it is raised once for the one
                    // click.
                    dialog.CancelClick += (s, e) => cancels++;
                    UiThread.Steps(dialog, n =>
                    {
                        if (n == 0) dialog.CloseButton.PerformClick();
                        if (n < 40) return true;
                        dialog.Close();
                        return false;
                    });
                    result = dialog.ShowDialog();
                }
            });

            Assert.Equal(DialogResult.Cancel, result);
            // The cancel button closes with Cancel and raises CancelClick exactly once.
            Assert.Equal(1, cancels);
        }
    }
}
