namespace SelraLia.Core.Common.Arguments
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Grupo de la línea de comandos: un modificador (empieza por '-') y los argumentos que le siguen.
    /// </summary>
    public class NormalizedArguments
    {
        #region Constructors

        public NormalizedArguments(string command, string[] args)
        {
            Command = command;
            Args = args;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Modificador del grupo, por ejemplo "--sha512".
        /// </summary>
        public string Command { get; }

        /// <summary>
        /// Argumentos que siguen al modificador.
        /// </summary>
        public string[] Args { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Divide la línea de comandos en grupos. Lo que va antes del primer modificador se descarta.
        /// </summary>
        /// <param name="args">Argumentos de la línea de comandos.</param>
        /// <returns>Grupos en el orden de la línea de comandos.</returns>
        public static List<NormalizedArguments> Parse(string[] args)
        {
            var groups = new List<NormalizedArguments>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("-"))
                {
                    string[] groupArgs = args.Skip(i + 1).TakeWhile(a => !a.StartsWith("-")).ToArray();
                    groups.Add(new NormalizedArguments(args[i], groupArgs));
                    i += groupArgs.Length;
                }
            }
            return groups;
        }

        #endregion
    }
}
