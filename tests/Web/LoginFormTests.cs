/*
 * Drives the two login dialogs on the shared UI thread. Each test shows a form modally and
 * schedules timed steps that fill the form in and press its accept button, then checks the
 * DialogResult that the login flow leaves behind. The last step closes the form in any case, so a
 * flow that never completes ends with a result other than OK instead of hanging.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using SVFCloud.Windows.Forms.Login;
using Tests.WinForms;
using VyNDEX.Forms.Login;
using Xunit;

namespace Tests.Web
{
    [Collection(WinFormsCollection.Name)]
    public class LoginFormTests
    {
        [Fact]
        public void SoapLoginAcceptsOnceNameAndPasswordAreGiven()
        {
            var result = DialogResult.None;
            var accepted = "";
            UiThread.Run(() =>
            {
                using (var form = new SoapLoginFormBase())
                {
                    var ok = (Button)form.AcceptButton;
                    // The accept button starts disabled while the name and password are empty, and
                    // the step below checks that it enables once they are set.
                    Assert.False(ok.Enabled);
                    form.AcceptClick += (s, e) =>
                    {
                        // As the login service does: keep the dialog open, then close it itself.
                        e.Cancel = true;
                        // Captures the values as the handler sees them. Password and token are
                        // joined with no separator, and the expected string mirrors that.
                        accepted = form.UserName + "/" + form.Password + form.SecurityToken + "/" + form.UseSandbox;
                        // BeginInvoke sets DialogResult after the click handler returns, so the
                        // form closes outside AcceptClick, after the cancel has taken effect.
                        form.BeginInvoke((Action)(() => form.DialogResult = DialogResult.OK));
                    };
                    UiThread.Steps(form, n =>
                    {
                        if (n == 0)
                        {
                            form.UserName = "user@example.com";
                            form.Password = "pw";
                            form.SecurityToken = "TOKEN";
                            form.UseSandbox = true;
                            Assert.True(ok.Enabled);
                            ok.PerformClick();
                        }
                        // Ticks 1 to 39 only wait. At tick 40 the form is closed if the login has
                        // not already closed it, which would fail the OK assertion.
                        if (n < 40) return true;
                        form.Close();
                        return false;
                    });
                    result = form.ShowDialog();
                }
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("user@example.com/pwTOKEN/True", accepted);
        }

        [Fact]
        public void ExternalBrowserLoginClosesWhenTheLoginCompletes()
        {
            var result = DialogResult.None;
            var calls = 0;
            UiThread.Run(() =>
            {
                using (var form = new ExternalBrowserLoginFormBase { Sandbox = true })
                {
                    // With Sandbox set and no custom domain, GetDomain gives the sandbox host.
                    // Once a custom domain is set, it takes precedence.
                    Assert.Equal("test.salesforce.com", form.GetDomain());
                    form.CustomDomain = "example.my.salesforce.com";
                    Assert.Equal("example.my.salesforce.com", form.GetDomain());

                    // The first try fails and leaves the dialog open; the second completes.
                    form.LoginAsync = async token =>
                    {
                        // The delay makes the login finish asynchronously, so the form has to
                        // await it rather than complete inside the click.
                        await Task.Delay(10);
                        if (++calls == 1) throw new InvalidOperationException("first try fails");
                    };
                    UiThread.Steps(form, n =>
                    {
                        // The clicks at ticks 0 and 10 are about half a second apart. The first
                        // hits the failure and the second succeeds, which is why calls ends at 2.
                        if (n == 0 || n == 10) ((Button)form.AcceptButton).PerformClick();
                        if (n < 60) return true;
                        form.Close();
                        return false;
                    });
                    result = form.ShowDialog();
                }
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(2, calls);
        }
    }
}
