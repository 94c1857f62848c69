// Stand-in for the helper library ToolLib, which cannot be had here: the table through which an editor
// shares its DTM objects with its pages.
using System.Collections;
using System.Collections.Generic;

namespace ToolLib
{
  /// <summary>A table shared by the whole process, keyed by string.</summary>
  public static class GlobalDataManager
  {
    /// <summary>The entries. Add throws on a key that is there already; the indexer gives null for a missing key.</summary>
    public static Hashtable Data = new Hashtable();

    /// <summary>Removes every entry whose key starts with the prefix.</summary>
    public static void RemoveEntries(string prefix)
    {
      List<string> keys = new List<string>();
      foreach (object key in Data.Keys)
      {
        if (key.ToString().StartsWith(prefix))
        {
          keys.Add(key.ToString());
        }
      }
      foreach (string key in keys)
      {
        Data.Remove(key);
      }
    }
  }
}
