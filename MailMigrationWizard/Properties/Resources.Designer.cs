namespace LotusNotesToGApps.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("LotusNotesToGApps.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        private static global::System.Drawing.Bitmap GetBitmap(string name)
        {
            return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static global::System.Drawing.Bitmap m_exit { get { return GetBitmap("m_exit"); } }
        internal static global::System.Drawing.Bitmap helpp { get { return GetBitmap("helpp"); } }
        internal static global::System.Drawing.Bitmap About { get { return GetBitmap("About"); } }
        internal static global::System.Drawing.Bitmap buy { get { return GetBitmap("buy"); } }
        internal static global::System.Drawing.Bitmap alert32 { get { return GetBitmap("alert32"); } }
        internal static global::System.Drawing.Bitmap m_home { get { return GetBitmap("m_home"); } }
        internal static global::System.Drawing.Bitmap FirstStep { get { return GetBitmap("FirstStep"); } }
    }
}
