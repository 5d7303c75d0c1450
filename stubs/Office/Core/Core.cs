// Stand-in for Office: the Microsoft.Office.Core types (office.dll) that the add-ins and the DraveNix.Utilities.Office libraries call.
// It keeps everything in memory; only members the code calls are declared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public interface _IMsoDispObj
    {
    }

    /// <summary>The command bars of the stand-in application: it has no built-in controls.</summary>
    public class CommandBars : _CommandBars
    {
        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null) => null;

        /// <summary>
        /// Enumerates no command bars at all, where Office yields its built-in bars.
        /// </summary>
        public IEnumerator GetEnumerator() => Enumerable.Empty<object>().GetEnumerator();
    }

    public class CommandBarControl
    {
    }

    public class CommandBarButton : CommandBarControl
    {
        public MsoButtonState State { get; set; }

        public void Execute()
        {
            // Only flips State between down and up; Office's Execute runs the control's command.
            State = State == MsoButtonState.msoButtonDown ? MsoButtonState.msoButtonUp : MsoButtonState.msoButtonDown;
        }
    }

    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1
    }

    public enum MsoDocProperties
    {
        msoPropertyTypeNumber = 1,
        msoPropertyTypeBoolean = 2,
        msoPropertyTypeDate = 3,
        msoPropertyTypeString = 4,
        msoPropertyTypeFloat = 5
    }

    public interface DocumentProperty
    {
        object Application { get; }
        int Creator { get; }
        object Parent { get; }
        string Name { get; set; }
        bool LinkToContent { get; set; }
        string LinkSource { get; set; }
        MsoDocProperties Type { get; set; }
        object Value { get; set; }
        void Delete();
    }
}

namespace OfficeStandIn
{
    using Microsoft.Office.Core;

    /// <summary>Stand-in for Office's document property collection (custom or built-in properties of a document).</summary>
    public class DocumentPropertyCollection : DocumentProperties
    {
        internal readonly List<DocumentPropertyItem> items = new List<DocumentPropertyItem>();

        public DocumentPropertyCollection(object parent, object application)
        {
            Parent = parent;
            Application = application;
        }

        public object Parent { get; }

        public object Application { get; }

        public int Creator => 0x4D535744;

        public int Count => items.Count;

        /// <summary>1-based index or property name; a missing one throws as Office does.</summary>
        public DocumentProperty this[object Index]
        {
            get
            {
                var item = Index is string name
                    ? items.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))
                    : items.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
                return item ?? throw new ArgumentException("Value does not fall within the expected range.");
            }
        }

        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            if (string.IsNullOrEmpty(Name) || items.Any(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new COMException("A property with this name already exists.", unchecked((int)0x80004005));
            }
            var type = Type == null || Type == System.Type.Missing ? MsoDocProperties.msoPropertyTypeString : (MsoDocProperties)Convert.ToInt32(Type);
            // LinkSource is dropped here, while Office ties a property added with LinkToContent
            // true to that source.
            var item = new DocumentPropertyItem(this) { Name = Name, LinkToContent = LinkToContent, Type = type, Value = Value };
            items.Add(item);
            return item;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    /// <summary>Stand-in for one Office document property.</summary>
    public class DocumentPropertyItem : DocumentProperty
    {
        private readonly DocumentPropertyCollection owner;

        internal DocumentPropertyItem(DocumentPropertyCollection owner)
        {
            this.owner = owner;
        }

        public object Application => owner.Application;

        public int Creator => owner.Creator;

        public object Parent => owner;

        public string Name { get; set; }

        public bool LinkToContent { get; set; }

        public string LinkSource { get; set; }

        public MsoDocProperties Type { get; set; }

        public object Value { get; set; }

        public void Delete() => owner.items.Remove(this);
    }
}
