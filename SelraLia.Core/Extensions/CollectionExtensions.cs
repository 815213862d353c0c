namespace SelraLia.Core.Extensions
{
    using System.Collections.Generic;

    /// <summary>
    /// Métodos de extensión para colecciones.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Añade todos los elementos indicados al final de la colección.
        /// </summary>
        /// <param name="collection">Colección destino.</param>
        /// <param name="items">Elementos a añadir.</param>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
