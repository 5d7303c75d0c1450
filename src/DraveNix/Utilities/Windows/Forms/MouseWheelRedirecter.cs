/*
 * Adds a designer-visible MouseWheel property to every Control. Turning it on asks a repository of
 * MouseOverMessageForwarder instances, created one per control by the Factory, to attach the
 * control with WM_MOUSEWHEEL. Turning it off detaches the control, and the getter reports whether
 * the control is attached.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace DraveNix.Utilities.Windows.Forms
{
    [ProvideProperty("MouseWheel", typeof(Control))]
    public class MouseWheelRedirecter : Component, IExtenderProvider
    {
        private const Int32 WM_MOUSEWHEEL = 0x20A;

        private IContainer components;

        private FilterMessageForwarderRepository<MouseOverMessageForwarder> forwarders = new FilterMessageForwarderRepository<MouseOverMessageForwarder>
        {
            Factory = c => new MouseOverMessageForwarder()
        };

        public MouseWheelRedirecter()
        {
            InitializeComponent();
            // InitializeComponent must run first because it creates components; adding the
            // repository there releases it together with this component.
            components.Add(forwarders);
        }

        public MouseWheelRedirecter(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            components.Add(forwarders);
        }

        #region IExtenderProvider

        public bool CanExtend(object extendee)
        {
            return extendee is Control;
        }

        #endregion
        #region アクセサ

        public void SetMouseWheel(Control control, Boolean enable)
        {
            if(enable)
            {
                forwarders.Attach(control, WM_MOUSEWHEEL);
            }
            else
            {
                forwarders.Detach(control, WM_MOUSEWHEEL);
            }
        }

        /// <summary>
        /// With a default of false, the designer writes the property only for controls where it is
        /// enabled.
        /// </summary>
        [MouseWinFormsCategory]
        [DefaultValue(false)]
        public Boolean GetMouseWheel(Control control)
        {
            return forwarders.IsAttach(control);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region デザイナ生成コード

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion
    }
}
