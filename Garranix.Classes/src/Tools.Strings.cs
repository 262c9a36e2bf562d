/*
 * A string helper that expands tabs to the next tab stop, plus a helper that builds runs of
 * spaces.
 */
namespace Garranix.Classes
{
  internal static partial class Tools
  {
    /// <summary>
    /// Replaces all tabs in a string to the right distance with space characters.
    /// </summary>
    /// <param name="sText">The string to replace all Tabs</param>
    /// <param name="tabInSpaces">The count of space characters for every Tab</param>
    public static string ReplaceTabs(this string sText, int tabInSpaces)
    {
      if(sText == null)
      {
        return null;
      }

      int index = 0;
      // Each pass replaces the first remaining tab, so the columns are measured on the text
      // already expanded. With tabInSpaces 4 and "ab\tc", the tab is at index 2 and 2 % 4 = 2, so
      // 2 spaces are inserted and c lands at column 4.
      while((index = sText.IndexOf('\t')) > -1)
      {
        int firstPart = index % tabInSpaces;
        string before = sText.Substring(0, index);
        string after = sText.Substring(index + 1);
        sText = before + Space(tabInSpaces - firstPart) + after;
      }
      return sText;
    }

    /// <summary>
    /// Return a string with count Space characters.
    /// </summary>
    /// <param name="count">Count of Spaces</param>
    public static string Space(int count)
    {
      // A zero or negative count returns an empty string.
      string sSpace = "";
      for(int i = 0; i < count; i++)
      {
        sSpace += " ";
      }
      return sSpace;
    }
  }
}
