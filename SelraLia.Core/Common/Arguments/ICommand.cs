namespace SelraLia.Core.Common.Arguments
{
    /// <summary>
    /// Comando de la línea de comandos de la aplicación.
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Nombre del comando.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Reglas que aceptan los argumentos del comando.
        /// </summary>
        CommandRules ConfiguredRules { get; }

        /// <summary>
        /// Devuelve la ayuda del comando.
        /// </summary>
        string Help();

        /// <summary>
        /// Ejecuta el comando con los argumentos aceptados por sus reglas.
        /// </summary>
        /// <param name="args">Argumentos.</param>
        void Execute(NormalizedArguments args);
    }
}
