namespace SelraLia.Core.Model
{
    using System.Drawing;
    using Newtonsoft.Json;

    /// <summary>
    /// Comando del lanzador: un nombre y la ruta del programa que ejecuta.
    /// </summary>
    public class Command
    {
        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// Icono asociado al fichero. No se guarda en la configuración.
        /// </summary>
        [JsonIgnore]
        public Icon Icon { get; set; }
    }
}
