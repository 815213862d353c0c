namespace SelraLia.Core.Model
{
    /// <summary>
    /// Búsqueda web: un nombre y la dirección de búsqueda.
    /// </summary>
    public class Search
    {
        public string Name { get; set; }

        public string Url { get; set; }
    }
}
