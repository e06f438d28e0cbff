/*
 * Pairs a category label with a descriptive text for a report data filter, builds the translated
 * no-filter entry, and orders entries by category.
 */
using System;
using System.Globalization;
using LoadResources;

namespace VReport
{
  public class FilterShowData : IComparable
  {
    public readonly string Category;
    public readonly string List;

    public FilterShowData(string Category, string List)
    {
      this.Category = Category;
      this.List = List;
    }

    public static FilterShowData NoFilter()
    {
      return NoFilter(LoadPack.CurrentCulture);
    }

    public static FilterShowData NoFilter(CultureInfo Culture)
    {
      // The period is appended after translation, so it stays outside the translated text.
      return new FilterShowData(LoadPack.Translate(Culture, "Aucun") /* None */,
        LoadPack.Translate(Culture, "aucun filtre de données n'est positionné pour cette analyse (hormis ceux du profil, si existants)") /* no data filter is set for this analysis  (apart those of the profile if exist) */ + ".");
    }

    public int CompareTo(object obj)
    {
      var filter = obj as FilterShowData;
      // A null argument or an object of another type compares as equal (0); otherwise the order
      // follows the culture-sensitive comparison of Category alone.
      return (filter != null ? Category.CompareTo(filter.Category) : 0);
    }
  }
}
