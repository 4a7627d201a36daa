// Stand-in for the Ideafixxxer CsvParser script: CSV text to rows, handed on to the CsvHelper package.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CsvHelper.Configuration;

namespace Ideafixxxer.CsvParser
{
    public class CsvParser
    {
        /// <summary>
        /// Every record of the text, row 0 included (no header handling). Quoted fields may hold
        /// commas, quotes ("") and line breaks; blank lines are skipped.
        /// </summary>
        public string[][] Parse(string text)
        {
            List<string[]> rows = new List<string[]>();
            if (string.IsNullOrEmpty(text))
                return rows.ToArray();

            // A byte order mark left at the start would stick to the first column name.
            if (text[0] == '\uFEFF')
                text = text.Substring(1);

            CsvConfiguration config = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = ",",
                HasHeaderRecord = false,
                IgnoreBlankLines = true,
                BadDataFound = null,
            };

            using (StringReader reader = new StringReader(text))
            using (global::CsvHelper.CsvParser parser = new global::CsvHelper.CsvParser(reader, config))
            {
                while (parser.Read())
                    rows.Add(parser.Record);
            }
            return rows.ToArray();
        }
    }
}
