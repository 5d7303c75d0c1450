/*
 * Extender provider that adds an IgnoreAccept property to controls in the designer, remembers
 * which controls have it turned on, and forwards each change to IgnoreFormAccept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace DraveNix.Utilities.Windows.Forms
{
    [ProvideProperty("IgnoreAccept", typeof(Control))]
    public class ControlAcceptSkipper :
        Component, IExtenderProvider
    {
        private IContainer components;


        public ControlAcceptSkipper()
        {
            InitializeComponent();
        }

        public ControlAcceptSkipper(IContainer container)
        {
            // Registers with the container so it is disposed along with it; a null container
            // throws NullReferenceException here.
            container.Add(this);

            InitializeComponent();
        }


        public bool CanExtend(object extendee)
        {
            return (extendee is Control);
        }


        #region IgnoreAccept

        private ISet<Control> controls = new HashSet<Control>();


        public void SetIgnoreAccept(Control control, bool enable)
        {
            // Setting the current value returns early, so IgnoreFormAccept is called only when the
            // setting actually changes.
            if (enable == GetIgnoreAccept(control))
                return;

            if (enable)
            {
                controls.Add(control);
            }
            else
            {
                controls.Remove(control);
            }

            control.IgnoreFormAccept(enable);
        }

        /// <summary>
        /// The designer takes the category, description and default of the extended property from
        /// these attributes on the getter.
        /// </summary>
        [ActionWinFormsCategory]
        [Description("Form の AcceptButton 動作についてこのコントロールでは無視するようにする。")]
        [DefaultValue(false)]
        public bool GetIgnoreAccept(Control control)
        {
            return controls.Contains(control);
        }

        #endregion IgnoreAccept


        #region IDisposablePattern

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion IDisposablePattern
    }
}
