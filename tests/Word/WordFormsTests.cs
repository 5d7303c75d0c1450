/*
 * Opens each Word add-in form on the shared UI thread and checks that it gets as far as being
 * shown, then exercises the object picker against a fixed source of two objects. Open shows a form
 * modally with timed steps; without a step of its own, it closes the form on the third tick. Forms
 * that need a field or a message box service get a new one, and message boxes are recorded instead
 * of displayed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Codeplex.Data;
using SVFCloud.Word.Model.Fields;
using SVFCloud.Word.Models.Salesforce;
using SVFCloud.Word.WebAPI;
using SVFCloud.Word.Windows.Forms;
using SVFCloud.Word.Windows.Forms.Fields;
using SVFCloud.Word.Windows.Forms.Login;
using SVFCloud.Word.Windows.Forms.SvfFields;
using SVFCloud.Word.Windows.Forms.Update;
using Tests.WinForms;
using Xunit;

namespace Tests.Word
{
    /// <summary>
    /// Each form of the Word add-in opens under Mono and Xvfb with its resources and closes again;
    /// the object picker lists the objects and returns the chosen one.
    /// </summary>
    [Collection(WinFormsCollection.Name)]
    public class WordFormsTests
    {
        /// <summary>Two objects, Account and Contact.</summary>
        private class Retrievable : IRetrievable
        {
            /// <summary>
            /// Only Account carries parsed describe data; Contact has just its name and label.
            /// </summary>
            private static SObjectListItem Account() =>
                new SObjectListItem("Account") { Label = "Account", SObject = (DynamicJson)DynamicJson.Parse("{\"name\":\"Account\",\"label\":\"Account\"}") };

            public List<SObjectListItem> GetSObjects(IWin32Window owner) => new List<SObjectListItem> { Account(), new SObjectListItem("Contact") { Label = "Contact" } };

            /// <summary>
            /// Any name gives Account, so a lookup by name never fails in these tests.
            /// </summary>
            public SObjectListItem GetSObject(IWin32Window owner, string sobjectName) => Account();

            public SObjectListItem GetSObjectDescribe(IWin32Window owner, string sobjectName) => Account();
        }

        /// <summary>Shows the form modally; <paramref name="step"/> runs each 50 ms until it returns false.</summary>
        private static DialogResult Open(Form form, Func<int, bool> step = null)
        {
            var result = DialogResult.None;
            UiThread.Run(() =>
            {
                using (form)
                {
                    // In the default step, ticks 0 and 1 return true and tick 2 closes the form,
                    // which leaves the form about 150 ms on screen.
                    UiThread.Steps(form, step ?? (n => { if (n > 1) form.Close(); return n <= 1; }));
                    result = form.ShowDialog();
                }
            });
            return result;
        }

        [Fact]
        public void EveryFormOpens()
        {
            // Factories rather than instances, so each form is built only when its turn comes.
            var forms = new Func<Form>[]
            {
                () => new VersionDialog { Assembly = typeof(SettingForm).Assembly, MessageBoxService = new RecordingMessageBox() },
                () => new ProductActivationForm { MessageBoxService = new RecordingMessageBox() },
                () => new UpdateConfirmForm(),
                () => new SoapLoginForm(),
                () => new ExternalBrowserLoginForm(),
                () => new SvfTextFieldEditForm { Field = SvfTextField.Create() },
                () => new SvfNumberFieldEditForm { Field = SvfNumberField.Create() },
                () => new SvfDateFieldEditForm { Field = SvfDateField.Create() },
                () => new SvfBooleanFieldEditForm { Field = SvfBooleanField.Create() },
                () => new SvfImageFieldEditForm { Field = SvfImageField.Create() },
                () => new SvfBarcodeFieldEditForm { Field = SvfBarcodeField.Create() },
            };
            foreach (var create in forms)
            {
                // Each form is created on the test thread and shown on the UI thread inside Open.
                var form = create();
                var name = form.GetType().Name;
                var shown = false;
                // The Shown flag proves the form reached the screen, and the form's type name in
                // the assertion identifies a form that did not.
                form.Shown += (s, e) => shown = true;
                Open(form);
                Assert.True(shown, name);
            }
        }

        [Fact]
        public void SObjectPickerListsObjectsAndReturnsTheChosenOne()
        {
            // Path is the object name to preselect and, after OK, the name of the chosen object.
            // The lower-case name still preselects Account.
            var picker = new SObjectPickerForm(new Retrievable()) { Path = "account" };
            var result = Open(picker, n =>
            {
                // Find with searchAllChildren finds the list however deeply it is nested, and
                // Single fails if the name is missing or repeated.
                var list = (ListBox)picker.Controls.Find("sobjectList", true).Single();
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("Account", ((SObjectListItem)list.SelectedItem).Name);
                // Chooses Contact and confirms on the first tick. Returning false stops the steps,
                // since OK closes the dialog.
                list.SelectedIndex = 1;
                ((Button)picker.Controls.Find("okButton", true).Single()).PerformClick();
                return false;
            });
            Assert.Equal(DialogResult.OK, result);
            // After OK, Path holds the chosen object's name.
            Assert.Equal("Contact", picker.Path);
        }
    }
}
