namespace SelraLia.Core.Model
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Lista de comandos del lanzador.
    /// </summary>
    public class CommandCollection : List<Command>
    {
        /// <summary>
        /// Extrae el icono asociado al fichero de cada comando que existe.
        /// </summary>
        /// <param name="force">true para extraerlo de todos; false solo de los que no tienen icono.</param>
        public void ExtractAllIcons(bool force)
        {
            foreach (Command command in this)
            {
                if ((force || command.Icon == null) && File.Exists(command.Path))
                {
                    command.Icon = Icon.ExtractAssociatedIcon(command.Path);
                }
            }
        }
    }
}
