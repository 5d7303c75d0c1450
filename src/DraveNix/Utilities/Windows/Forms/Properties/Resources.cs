namespace DraveNix.Utilities.Windows.Forms.Properties
{
    /// <summary>
    /// The resources of this library (Properties/Resources.resx). ICON_ARROW_DOWN01 is a blank
    /// placeholder image.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new System.Resources.ResourceManager("DraveNix.Utilities.Windows.Forms.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Drawing.Bitmap ICON_ARROW_DOWN01 => (System.Drawing.Bitmap)ResourceManager.GetObject("ICON_ARROW_DOWN01");
    }
}
