namespace SelraLia.Common.Arguments
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Windows;
    using Core.Common.Arguments;
    
    /// <summary>
    /// Comando para generar un HASH SHA512 de cualquier fichero que se envíe por parámetro.
    /// Guarda el resultado en el portapates y además muestra el HASH en un cuadro de diálogo.
    /// </summary>
    public class SHA512Command : ICommand
    {
        #region Attributes

        /// <summary>
        /// Not used in this class.
        /// </summary>
        private const int TAB_SIZE = 30;

        private CommandRules _rules;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor por defecto de la clase.
        /// </summary>
        public SHA512Command()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Nombre del comando a utilizar.
        /// </summary>
        public string Name => "sha512";

        /// <summary>
        /// Obtiene las reglas configuradas para el comando.
        /// </summary>
        public CommandRules ConfiguredRules
        {
            get
            {
                // The rules are built lazily on first access and then reused. The lazy build is
                // not guarded for concurrent first access.
                if (_rules == null)
                {
                    _rules = new CommandRules();

                    // -sha (ruta-archivo)
                    _rules.ForCommand("-sha").AddRule()
                        .AddParam<string>(f => File.Exists(f));

                    // --sha512 (ruta-archivo)
                    _rules.ForCommand("--sha512").AddRule()
                        .AddParam<string>(f => File.Exists(f));

                }
                return _rules;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Devuelve la cadena de ayuda de instrucciones del comando.
        /// </summary>
        /// <returns>Cadena de ayuda del comando.</returns>
        public string Help()
        {
            return "-sha, --sha512 <ruta_fichero>   Genera el resumen SHA512 del fichero especificado" + Environment.NewLine;
        }

        /// <summary>
        /// Ejecuta el comando en función de los parámetros
        /// </summary>
        /// <param name="args">Argumentos.</param>
        public void Execute(NormalizedArguments args)
        {
            // The file is checked again here because it may have been removed after the arguments
            // were validated.
            if (File.Exists(args.Args[0]))
            {
                using (SHA512 sha = SHA512.Create())
                using (FileStream fileStream = File.OpenRead(args.Args[0]))
                {
                    // The hash is shown as Base64, not hex. The 64-byte digest becomes 88
                    // characters.
                    string hash = Convert.ToBase64String(sha.ComputeHash(fileStream));
                    // Clipboard.SetText requires an STA thread.
                    Clipboard.SetText(hash);
                    MessageBox.Show("SHA512: " + hash, 
                        " SelraLia SHA512", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }
        #endregion
    }
}
