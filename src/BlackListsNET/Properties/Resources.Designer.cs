namespace BlackListsNET.Properties
{
    /// <summary>Recursos del programa (Resources.resx).</summary>
    internal static class Resources
    {
        static readonly System.Resources.ResourceManager resourceManager =
            new System.Resources.ResourceManager("BlackListsNET.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>Clave del sistema.</summary>
        internal static string ProgramName => resourceManager.GetString("ProgramName");

        /// <summary>Imagen del boton Exportar Excel.</summary>
        internal static System.Drawing.Bitmap _2 => (System.Drawing.Bitmap)resourceManager.GetObject("2");
    }
}
