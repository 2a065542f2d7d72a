namespace Textbausteine.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Textbausteine.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Drawing.Bitmap door_open => (System.Drawing.Bitmap)ResourceManager.GetObject("door_open");
    }
}
