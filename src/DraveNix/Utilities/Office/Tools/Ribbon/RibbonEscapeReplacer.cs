/*
 * Rewrites escape sequences in a target's display text once component initialization ends. EndInit
 * dispatches on the type of Target: ribbon objects use their own ReplaceEscape extension, while a
 * WinForms control is walked recursively and each qualifying string property is rewritten through
 * reflection. Controls are rewritten at run time, and in the designer only when UsePreview is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Tools;

namespace DraveNix.Utilities.Office.Tools.Ribbon
{
    public class RibbonEscapeReplacer : Component, ISupportInitialize
    {
        /// <summary>
        /// Created by InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components;

        [Description("ラベルなどのエスケープ文字の書き換えを行う対象\n" +
                    "設定しない場合には何もしない。")]
        [DefaultValue(null)]
        public IComponent Target { get; set; }

        [Description("デザイン時に書き換えを行うと、書き換えた値がそのまま最終設定値になるため、" +
                    "このプロパティを ON にした時のみデザイン時の書き換えを行う。")]
        [DefaultValue(false)]
        public bool UsePreview { get; set; } = false;

        public RibbonEscapeReplacer()
        {
            InitializeComponent();
        }

        public RibbonEscapeReplacer(IContainer container)
        {
            // Registering with the owner's container ties this component's disposal to that
            // container.
            container.Add(this);

            InitializeComponent();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            // EndInit runs after the initialization code has assigned Target, so the rewrite sees
            // its final text; a null Target does nothing.
            if (Target is null)
                return;

            // RibbonBase is tested before RibbonComponent, and a Target matching none of the three
            // types is left untouched.
            if (Target is RibbonBase)
                ((RibbonBase)Target).ReplaceEscape();
            else if (Target is RibbonComponent)
                ((RibbonComponent)Target).ReplaceEscape();
            else if (Target is Control)
                ReplaceEscape((Control)Target);
        }

        protected void ReplaceEscape(Control control)
        {
            // A design-time rewrite would be serialized as the final value, so controls change
            // in the designer only with preview on, and always at run time.
            if (!DesignMode || UsePreview)
            {
                ReplaceEscapeControls(control);
            }
        }

        protected void ReplaceEscapeControls(Control control)
        {
            if (control is null)
                return;

            ReplaceEscapeControl(control);

            if (control.HasChildren)
            {
                // Depth-first: a parent's label is rewritten before its children are visited.
                foreach (Control child in control.Controls)
                {
                    ReplaceEscapeControls(child);
                }
            }
        }

        protected void ReplaceEscapeControl(Control control)
        {
            // Only a public instance property named exactly "Label", typed string, with both a
            // getter and a setter qualifies; a control without one is skipped.
            var NAMES = new HashSet<string> { "Label" };
            foreach (var p in from p in control.GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)
                              where NAMES.Contains(p.Name)
                              where p.PropertyType == typeof(string)
                              where p.CanRead && p.CanWrite
                              select p)
            {
                var label = (string)p.GetValue(control, null);
                label = label.ReplaceEscape();
                p.SetValue(control, label, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
