namespace SelraLia.Core.Model
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Lista de búsquedas web.
    /// </summary>
    public class SearchesCollection : ObservableCollection<Search>
    {
    }
}
