/*
 * Update confirmation dialog that takes its layout from the base class and its resources. It sets
 * the add-in's icon and the release notes address from the add-in's resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using SVFCloud.Windows.Forms.Update;

namespace SVFCloud.Word.Windows.Forms.Update
{
    public class UpdateConfirmForm : UpdateConfirmFormBase
    {
        private IContainer components;

        public UpdateConfirmForm()
        {
            this.InitializeComponent();
            this.Icon = Properties.Resources.FAVICON;
            // The address is read from the localized messages.
            this.ReleaseNotesUrl = Resources.Messages.RELEASE_NOTES_URL;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateConfirmForm));
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // UpdateConfirmForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "UpdateConfirmForm";
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
