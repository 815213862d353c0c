namespace SelraLia.Core.Common.Arguments
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Reglas de los modificadores de un comando: cada modificador acepta una o varias listas de parámetros.
    /// </summary>
    public class CommandRules
    {
        #region Attributes

        private readonly List<Switch> _switches = new List<Switch>();

        #endregion

        #region Methods

        /// <summary>
        /// Añade un modificador y devuelve sus reglas.
        /// </summary>
        /// <param name="command">Modificador, por ejemplo "-d".</param>
        public Switch ForCommand(string command)
        {
            var item = new Switch(command);
            _switches.Add(item);
            return item;
        }

        /// <summary>
        /// Indica si el modificador es uno de los del comando (sin distinguir mayúsculas) y sus argumentos
        /// cumplen exactamente una de sus reglas.
        /// </summary>
        /// <param name="args">Grupo de la línea de comandos.</param>
        public bool IsValid(NormalizedArguments args)
        {
            return _switches.Any(s => string.Equals(s.Command, args.Command, StringComparison.OrdinalIgnoreCase)
                                      && s.Rules.Any(r => r.Accepts(args.Args)));
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Reglas de un modificador.
        /// </summary>
        public class Switch
        {
            internal Switch(string command)
            {
                Command = command;
            }

            internal string Command { get; }

            internal List<Rule> Rules { get; } = new List<Rule>();

            /// <summary>
            /// Añade una lista de parámetros, vacía hasta que se le añaden con AddParam.
            /// </summary>
            public Rule AddRule()
            {
                var rule = new Rule();
                Rules.Add(rule);
                return rule;
            }
        }

        /// <summary>
        /// Lista de parámetros de un modificador.
        /// </summary>
        public class Rule
        {
            private readonly List<Func<string, bool>> _params = new List<Func<string, bool>>();

            /// <summary>
            /// Añade un parámetro que debe convertirse a T (cultura invariante) y cumplir la condición.
            /// </summary>
            /// <param name="check">Condición del parámetro.</param>
            public Rule AddParam<T>(Func<T, bool> check)
            {
                _params.Add(value =>
                {
                    try
                    {
                        return check((T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture));
                    }
                    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                    {
                        return false;
                    }
                });
                return this;
            }

            internal bool Accepts(string[] args)
            {
                return args.Length == _params.Count && _params.Zip(args, (check, arg) => check(arg)).All(ok => ok);
            }
        }

        #endregion
    }
}
