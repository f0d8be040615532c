namespace Doozy.Properties
{
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Doozy.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap setup_icon_128
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("setup_icon_128")));
            }
        }

        internal static global::System.Drawing.Bitmap About__2
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("About__2")));
            }
        }

        internal static global::System.Drawing.Bitmap ppdonate
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ppdonate")));
            }
        }
    }
}
