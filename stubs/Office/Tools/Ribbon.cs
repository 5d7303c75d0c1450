// Stand-in for Office: the VSTO ribbon types (Microsoft.Office.Tools.Common) that the add-ins and DraveNix.Utilities.Office.Tools call.
// A ribbon built here is a plain tree of components in memory; a host shows it and raises Click and Load.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public interface RibbonComponent : IComponent
    {
        string Name { get; set; }
        object Tag { get; set; }
        void SuspendLayout();
        void ResumeLayout(bool performLayout);
        void PerformLayout();
    }

    public interface RibbonControl : RibbonComponent
    {
        bool Enabled { get; set; }
    }

    public interface RibbonButton : RibbonControl
    {
        event RibbonControlEventHandler Click;
        RibbonControlSize ControlSize { get; set; }
        Image Image { get; set; }
        bool ShowImage { get; set; }
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
        string Description { get; set; }
    }

    public partial interface RibbonMenu
    {
        RibbonControlSize ControlSize { get; set; }
        Image Image { get; set; }
        RibbonControlSize ItemSize { get; set; }
        bool ShowImage { get; set; }
    }

    public interface RibbonCheckBox : RibbonControl
    {
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
        string Description { get; set; }
    }

    public interface RibbonComboBox : RibbonControl
    {
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    public interface RibbonBox : RibbonControl
    {
        IList<RibbonControl> Items { get; }
    }

    public interface RibbonButtonGroup : RibbonControl
    {
        IList<RibbonControl> Items { get; }
    }

    public interface OfficeRibbon : RibbonComponent
    {
        RibbonOfficeMenu OfficeMenu { get; }
    }

    public class RibbonControlEventArgs : EventArgs
    {
        public RibbonControlEventArgs(RibbonControl control)
        {
            Control = control;
        }

        public RibbonControl Control { get; }
    }

    /// <summary>
    /// Carries no data in this stub, unlike VSTO's RibbonUIEventArgs, which exposes the ribbon's
    /// RibbonUI, so Load handlers get nothing from their arguments here.
    /// </summary>
    public class RibbonUIEventArgs : EventArgs
    {
    }

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    /// <summary>The ribbon base class: its Tabs are filled by the designer code through <see cref="Factory"/>.</summary>
    public abstract class RibbonBase : Component, OfficeRibbon
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; }

        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public string Name { get; set; }

        public string RibbonType { get; set; }

        public object Tag { get; set; }

        public RibbonOfficeMenu OfficeMenu { get; } = new OfficeStandIn.RibbonOfficeMenuObject();

        public event RibbonUIEventHandler Load;

        /// <summary>
        /// Does nothing in this stub, as do ResumeLayout and PerformLayout below, unlike VSTO,
        /// where they suspend, resume and apply the ribbon's layout; the designer code's calls to
        /// them have no effect.
        /// </summary>
        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }

        /// <summary>Raises <see cref="Load"/>, as Office does when it shows the ribbon (called by the host).</summary>
        public void PerformLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    /// <summary>Creates the ribbon components.</summary>
    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new OfficeStandIn.RibbonTabObject();

        public RibbonGroup CreateRibbonGroup() => new OfficeStandIn.RibbonGroupObject();

        public RibbonButton CreateRibbonButton() => new OfficeStandIn.RibbonButtonObject();

        public RibbonSeparator CreateRibbonSeparator() => new OfficeStandIn.RibbonSeparatorObject();

        public RibbonMenu CreateRibbonMenu() => new OfficeStandIn.RibbonMenuObject();
    }
}

namespace Microsoft.Office.Tools.Excel
{
    /// <summary>VSTO's factory behind Globals.Factory in the Excel add-in.</summary>
    public class ApplicationFactory
    {
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory() => new Microsoft.Office.Tools.Ribbon.RibbonFactory();
    }
}

namespace Microsoft.Office.Tools.Word
{
    /// <summary>VSTO's factory behind Globals.Factory in the Word add-in.</summary>
    public class ApplicationFactory
    {
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory() => new Microsoft.Office.Tools.Ribbon.RibbonFactory();
    }
}

namespace OfficeStandIn
{
    using Microsoft.Office.Tools.Ribbon;

    /// <summary>Common part of the stand-in ribbon components.</summary>
    public abstract class RibbonComponentObject : Component, RibbonComponent
    {
        public string Name { get; set; }

        public object Tag { get; set; }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonTabObject : RibbonComponentObject, RibbonTab
    {
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();

        public string Label { get; set; }
    }

    public class RibbonGroupObject : RibbonComponentObject, RibbonGroup
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();

        public string Label { get; set; }
    }

    public class RibbonOfficeMenuObject : RibbonComponentObject, RibbonOfficeMenu
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public abstract class RibbonControlObject : RibbonComponentObject, RibbonControl
    {
        public bool Enabled { get; set; } = true;
    }

    public class RibbonSeparatorObject : RibbonControlObject, RibbonSeparator
    {
        public string Title { get; set; }
    }

    public class RibbonButtonObject : RibbonControlObject, RibbonButton
    {
        public event RibbonControlEventHandler Click;

        public RibbonControlSize ControlSize { get; set; }

        public Image Image { get; set; }

        public bool ShowImage { get; set; }

        public string Label { get; set; }

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public string Description { get; set; }

        /// <summary>Raises <see cref="Click"/> with this button as sender, as Office does on a click (called by the host).</summary>
        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs(this));
    }

    public class RibbonMenuObject : RibbonControlObject, RibbonMenu
    {
        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();

        public string Description { get; set; }

        public string Label { get; set; }

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public RibbonControlSize ControlSize { get; set; }

        public Image Image { get; set; }

        public RibbonControlSize ItemSize { get; set; }

        public bool ShowImage { get; set; }
    }
}
