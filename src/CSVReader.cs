using UnityEngine;
using System.Linq;
using System.Text.RegularExpressions;
 
/// <summary>
/// Splits CSV text into a grid indexed [column, row].
/// </summary>
public class CSVReader:MonoBehaviour
{
  static public string[,] SplitCsvGrid(string csvText)
  {
    // Splits on newline only; a trailing carriage return is excluded by the field regex.
    string[] lines = csvText.Split("\n"[0]);
 
    // finds the max width of row
    int width = 0;
    for (int i = 0; i < lines.Length; i++)
    {
        string[] row = SplitCsvLine(lines[i]);
        width = Mathf.Max(width, row.Length);
    }

    // creates new 2D string grid to output to
    string[,] outputGrid = new string[width + 1, lines.Length + 1];
    for (int y = 0; y < lines.Length; y++)
    {
        string[] row = SplitCsvLine(lines[y]);
        for (int x = 0; x < row.Length; x++)
        {
            outputGrid[x, y] = row[x];

            // This line was to replace "" with " in my output. 
            outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
        }
    }
 
    return outputGrid;
  }
 
	// splits a CSV row 
  static public string[] SplitCsvLine(string line)
  {
    // Each match yields one field: empty before a comma, quoted with "" escapes, or plain text.
    return (from Match m in Regex.Matches(line,
      @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
      RegexOptions.ExplicitCapture)
            select m.Groups[1].Value).ToArray();
  }
}
