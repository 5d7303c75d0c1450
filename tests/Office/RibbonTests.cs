/*
 * Checks two ribbon helpers on a small ribbon built from the Excel application factory's ribbon
 * factory. RibbonEscapeReplacer turns backslash escape sequences in labels and tips into the
 * characters they stand for. Bind and RibbonControlCommandBinderManager tie a ribbon button to an
 * ICommand. Each test builds its own TestRibbon, so no state carries between tests. The click
 * tests cast the button to OfficeStandIn.RibbonButtonObject to reach PerformClick.
 */
using System;
using System.Windows.Input;
using DraveNix.Utilities.Office.Tools.Ribbon;
using DraveNix.Utilities.Office.Tools.Ribbon.Binders;
using Microsoft.Office.Tools.Ribbon;
using Xunit;

namespace Tests.Office
{
    /// <summary>DraveNix.Utilities.Office.Tools.Ribbon's escape replacer and command binding on a ribbon made by the stand-in's factory.</summary>
    public class RibbonTests
    {
        /// <summary>
        /// Ribbon with one tab, one group, a button, a separator and a menu holding one more
        /// button, so the replacer has to reach menu items as well as group items. The labels are
        /// verbatim strings, so each backslash sequence stays as two literal characters until the
        /// replacer runs.
        /// </summary>
        private class TestRibbon : RibbonBase
        {
            public readonly RibbonTab Tab;
            public readonly RibbonButton Button;
            public readonly RibbonMenu Menu;
            public readonly RibbonButton MenuItem;

            public TestRibbon() : base(new Microsoft.Office.Tools.Excel.ApplicationFactory().GetRibbonFactory())
            {
                Tab = Factory.CreateRibbonTab();
                var group = Factory.CreateRibbonGroup();
                Button = Factory.CreateRibbonButton();
                Menu = Factory.CreateRibbonMenu();
                MenuItem = Factory.CreateRibbonButton();
                Tabs.Add(Tab);
                Tab.Groups.Add(group);
                group.Items.Add(Button);
                group.Items.Add(Factory.CreateRibbonSeparator());
                group.Items.Add(Menu);
                Menu.Items.Add(MenuItem);
                Tab.Label = @"SVF\tCloud";
                // A doubled backslash followed by n must come out as one backslash and the letter
                // n, not a newline, so an escaped backslash is not read again as the start of a
                // new escape.
                group.Label = @"Item\\n";
                Button.Label = @"Add\nField";
                Button.ScreenTip = @"tip\r";
                MenuItem.Label = @"menu\nitem";
            }
        }

        /// <summary>
        /// Command driven by hand: CanExecute returns Enabled, Execute records its parameter, and
        /// Raise fires CanExecuteChanged so the test decides when the bound button reads CanExecute
        /// again.
        /// </summary>
        private class Command : ICommand
        {
            public bool Enabled;
            public object Executed;

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter) => Enabled;

            public void Execute(object parameter) => Executed = parameter;

            public void Raise() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        [Fact]
        public void EscapeReplacer()
        {
            var ribbon = new TestRibbon();
            var replacer = new RibbonEscapeReplacer { Target = ribbon };
            // The replacement is checked only after the BeginInit and EndInit pair has run.
            replacer.BeginInit();
            replacer.EndInit();

            Assert.Equal("SVF\tCloud", ribbon.Tab.Label);
            Assert.Equal(@"Item\n", ribbon.Tab.Groups[0].Label);
            Assert.Equal("Add\nField", ribbon.Button.Label);
            Assert.Equal("tip\r", ribbon.Button.ScreenTip);
            // SuperTip was never set, so its null must pass through the replacer unchanged.
            Assert.Null(ribbon.Button.SuperTip);
            Assert.Equal("menu\nitem", ribbon.MenuItem.Label);
        }

        [Fact]
        public void ClickRunsTheBoundCommand()
        {
            var ribbon = new TestRibbon();
            var command = new Command { Enabled = false };
            // Bind returns a disposable, and the using block disposes it when the test ends; the
            // lambda supplies the command parameter at the moment of the click.
            using (ribbon.Button.Bind(command, () => "param"))
            {
                // Enabled follows CanExecute only when CanExecuteChanged is raised: false first,
                // then true after the flag flips and the event is raised again.
                command.Raise();
                Assert.False(ribbon.Button.Enabled);
                command.Enabled = true;
                command.Raise();
                Assert.True(ribbon.Button.Enabled);

                ((OfficeStandIn.RibbonButtonObject)ribbon.Button).PerformClick();
                // The click passed the lambda's value to Execute.
                Assert.Equal("param", command.Executed);
            }
        }

        [Fact]
        public void ManagerTellsWhichBinderRanTheCommand()
        {
            var ribbon = new TestRibbon();
            using (var manager = new RibbonControlCommandBinderManager())
            {
                // Binding through the manager returns the binder that both events later report as
                // e.Binder.
                var binder = manager.Bind(ribbon.Button, new Command { Enabled = true }, () => "param");
                IRibbonControlCommandBinder succeeded = null, completed = null;
                manager.ExecuteSuccessed += (sender, e) => succeeded = e.Binder;
                manager.ExecuteCompleted += (sender, e) => completed = e.Binder;

                ((OfficeStandIn.RibbonButtonObject)ribbon.Button).PerformClick();
                // Both ExecuteSuccessed and ExecuteCompleted fired during the click, and each
                // named the same binder instance.
                Assert.Same(binder, succeeded);
                Assert.Same(binder, completed);
            }
        }
    }
}
