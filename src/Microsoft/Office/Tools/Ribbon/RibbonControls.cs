/*
 * Declares the ribbon control types as COM-imported interfaces, each bound by its Guid attribute
 * to a COM interface identity, so ribbon objects are reached through these interfaces rather than
 * through managed classes. The interfaces nest: a tab lists groups, and groups, menus, the Office
 * menu and split buttons list RibbonControl children. Dropdowns and galleries list both buttons
 * and dropdown items. Most members are label, description and tooltip text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// Signature for ribbon control events such as the split button's Click below, with the event
    /// data passed as RibbonControlEventArgs.
    /// </summary>
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    /// <summary>
    /// Compiled into the Office stand-in, whose ribbon classes implement these interfaces. The GUIDs
    /// are the host's.
    /// </summary>
    [ComImport]
    [Guid("dbee9dd2-d9b1-4d37-bb31-099fd6d64a68")]
    public interface RibbonDropDown : RibbonControl
    {
        /// <summary>
        /// A dropdown keeps two separate lists, buttons and selectable items, and a gallery has the
        /// same pair.
        /// </summary>
        IList<RibbonButton> Buttons { get; }
        string Label { get; set; }
        IList<RibbonDropDownItem> Items { get; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("e715f92b-e5a0-434e-b8d2-9c43f4a6c0c2")]
    public interface RibbonDropDownItem
    {
        /// <summary>
        /// RibbonDropDownItem has no base interface, so it is not a RibbonControl, and code walking
        /// controls needs its own case for it.
        /// </summary>
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("14396b39-63c4-4fc2-92fe-cbccdbe5f306")]
    public interface RibbonEditBox : RibbonControl
    {
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("c1cff037-81e7-44a0-8f9d-150237dfd312")]
    public interface RibbonGallery : RibbonControl
    {
        IList<RibbonButton> Buttons { get; }
        string Description { get; set; }
        IList<RibbonDropDownItem> Items { get; }
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("5d8ffee9-0105-497d-af15-6dcc5cc78310")]
    public interface RibbonGroup : RibbonComponent
    {
        /// <summary>
        /// Group items are typed as RibbonControl, so one group can mix any control kinds derived
        /// from it.
        /// </summary>
        IList<RibbonControl> Items { get; }
        string Label { get; set; }
    }

    [ComImport]
    [Guid("7182361b-5a62-424e-9ab4-6d9a78432fb7")]
    public interface RibbonLabel : RibbonControl
    {
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("59dc7f42-aca2-484a-9622-1ee34a6cfd7d")]
    public partial interface RibbonMenu : RibbonControl
    {
        IList<RibbonControl> Items { get; }
        string Description { get; set; }
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("49cea6a9-3670-4ae0-9a36-9305e27f302b")]
    public interface RibbonOfficeMenu : RibbonComponent
    {
        /// <summary>
        /// Like tabs and groups, the Office menu derives from RibbonComponent rather than
        /// RibbonControl.
        /// </summary>
        IList<RibbonControl> Items { get; }
    }

    [ComImport]
    [Guid("79cda0e6-be5b-4889-a068-08a6ed0c54cc")]
    public interface RibbonSeparator : RibbonControl
    {
        /// <summary>
        /// A separator carries only a title, with no label or tooltip text.
        /// </summary>
        string Title { get; set; }
    }

    [ComImport]
    [Guid("9d4c5611-01e0-4ad2-9614-8b9edaf6fe2c")]
    public interface RibbonSplitButton : RibbonControl
    {
        /// <summary>
        /// The split button is the only interface here that declares an event.
        /// </summary>
        event RibbonControlEventHandler Click;

        string Description { get; set; }
        IList<RibbonControl> Items { get; }
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }

    [ComImport]
    [Guid("b2c81178-b119-41af-b358-46460ae005d9")]
    public interface RibbonTab : RibbonComponent
    {
        /// <summary>
        /// Tabs sit at the top of the nesting shown here: tab, then group, then controls.
        /// </summary>
        IList<RibbonGroup> Groups { get; }
        string Label { get; set; }
    }

    [ComImport]
    [Guid("fc50977f-187c-4082-ab53-087e81f4ded1")]
    public interface RibbonToggleButton : RibbonControl
    {
        string Description { get; set; }
        string Label { get; set; }
        string ScreenTip { get; set; }
        string SuperTip { get; set; }
    }
}
