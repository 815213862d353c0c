namespace SelraLia.Core.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// Lista de alias.
    /// </summary>
    public class AliasCollection : List<Alias>
    {
    }
}
