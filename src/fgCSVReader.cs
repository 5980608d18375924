using System.IO;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Reader CSV.
/// </summary>
public class fgCSVReader
{
    /// <summary>
    /// Reads CSV data from a file.
    /// </summary>
    /// Read from the CSV file line by line.
    /// <param name="line_reader">Line reader.</param>
    public static void LoadFromFile(string file_name, ReadLineDelegate line_reader)
    {
        LoadFromString(File.ReadAllText(file_name), line_reader);
    }

    /// <summary>
    /// Reads CSV data from a string.
    /// </summary>
    /// Read from the CSV file line by line.
    /// <param name="line_reader">Line reader.</param>
    public static void LoadFromString(string file_contents, ReadLineDelegate line_reader)
    {
        // Single pass parser; commas and newlines inside quotes stay part of the value, and ""
        // inside quotes is one quote.
        int end = file_contents.Length;
        int begin = 0;

        List<string> line = new List<string>();
        int line_number = 0;

        StringBuilder value = new StringBuilder(string.Empty);
        bool in_quote = false; // Are we inside a quote?

        while (begin < end)
        {
            char c = file_contents[begin++];

            // One of the special characters.
            switch (c)
            {

                case '"':
                    if (!in_quote)
                    {
                        in_quote = true;
                    }
                    else
                    {
                        // A closing quote as the very last character ends the final line through
                        // the newline branch.
                        if (begin == end)
                        {
                            in_quote = false;
                            goto case '\n';
                        }
                        
                        // We got double quote.
                        if ('"' == file_contents[begin])
                        {
                            value.Append("\"");
                            begin++;
                        }
                        else
                        {
                            in_quote = false;
                        }
                    }
                    break;

                // Carriage returns are dropped everywhere, including inside quotes, so CRLF files
                // read like LF.
                case '\r':
                    break;

                case ',':
                case '\n':
                    if (in_quote)
                    {
                        value.Append(c);
                        break;
                    }

                    line.Add(value.ToString());
                    value.Length = 0; // This is faster than creating a new value.

                    // A trailing comma at end of input also ends the line, e.g. "a," gives ["a",
                    // ""].
                    if (c != ',')
                    {
                        // Done reading the line.
                        line_reader(line_number++, line);
                        // The same list instance is reused for every line; readers must copy
                        // values they keep.
                        line.Clear();
                    }
                    break;
                default:
                    value.Append(c);
                    break;
            }
        }

        // The last line has no line break after it.
        if (value.Length > 0 || line.Count > 0)
        {
            line.Add(value.ToString());
            line_reader(line_number, line);
        }
    }

    /// <summary>
    /// The delegate to read from the CSV file.
    /// </summary>
    /// <param name="line_index">Line index.</param>
    /// <param name="values">Values of the line.</param>
    public delegate void ReadLineDelegate(int line_index, List<string> line);
}
