namespace SelraLia.Core.Model
{
    /// <summary>
    /// Alias: un nombre corto para un fichero o una carpeta.
    /// </summary>
    public class Alias
    {
        public string Name { get; set; }

        public string Path { get; set; }
    }
}
