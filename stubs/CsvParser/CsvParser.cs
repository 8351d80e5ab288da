// Stand-in for CsvParser (Ideafixxxer.CsvParser): hands on to Microsoft.VisualBasic's TextFieldParser.
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace Ideafixxxer.CsvParser
{
    public class CsvParser
    {
        /// <summary>Rows of fields; quoted fields may hold commas, doubled quotes and line breaks.</summary>
        public string[][] Parse(string csvData)
        {
            var rows = new List<string[]>();
            using (var parser = new TextFieldParser(new StringReader(csvData ?? "")))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = false;
                while (!parser.EndOfData) rows.Add(parser.ReadFields());
            }
            return rows.ToArray();
        }
    }
}
