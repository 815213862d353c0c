/*
 * Contract for alias settings: an autocomplete switch, a get-only alias list and file import.
 */
using SelraLia.Core;
using SelraLia.Core.Model;

namespace SelraLia.Modules.Commands.Common
{
    public interface IAliasConfiguration
    {
        bool AutocompleteLastWordWithAlias { get; set; }
        AliasCollection Items { get; }
        Result Import(string filepath);
    }
}
