namespace SelraLia.Core
{
    /// <summary>
    /// Factoría tipada de Windsor para crear instancias de los componentes registrados.
    /// </summary>
    public interface IFactory
    {
        /// <summary>
        /// Crea una instancia del componente indicado.
        /// </summary>
        /// <typeparam name="T">Tipo del componente a crear.</typeparam>
        /// <returns>Instancia del componente.</returns>
        T Create<T>();
    }
}
