// Stand-in for the native platform layer (DFExports): reading delimited and fixed-width text files, guessing
// their fields and their end-of-line length, in the encodings of this machine's .NET runtime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FendeVel.Platform
{
    public static partial class DFExports
    {
        /// <summary>The encoding of a code page; -1 or 0 (and an unknown page) mean the system default.</summary>
        private static Encoding GetEncoding(int codePage)
        {
            if (codePage > 0)
            {
                try
                {
                    return Encoding.GetEncoding(codePage);
                }
                catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
                {
                }
            }
            return Encoding.Default;
        }

        private static StreamReader OpenText(string path, int codePage, bool useBOM)
        {
            return new StreamReader(path, GetEncoding(codePage), useBOM);
        }

        /// <summary>Splits a delimited line; the qualifier (when not '\0') quotes fields and doubles inside them.</summary>
        public static List<string> SplitDelimited(string line, char delimiter, char qualifier)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (qualifier != '\0' && c == qualifier)
                {
                    if (quoted && i + 1 < line.Length && line[i + 1] == qualifier)
                    {
                        field.Append(c);
                        i++;
                    }
                    else
                        quoted = !quoted;
                }
                else if (c == delimiter && !quoted)
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                }
                else
                    field.Append(c);
            }
            fields.Add(field.ToString());
            return fields;
        }

        /// <summary>
        /// Guesses the fields of a delimited file from its first sampleRows data rows: names from the header row
        /// (or Field1, Field2, ...), length the longest value seen and at least defaultLength.
        /// </summary>
        public static bool GuessTextFileFields(string path, char delimiter, char qualifier, int sampleRows, int defaultLength,
            bool hasHeader, int codePage, bool useBOM, List<string> names, List<int> lengths, out string errMessage)
        {
            errMessage = "";
            try
            {
                using (StreamReader reader = OpenText(path, codePage, useBOM))
                {
                    string line;
                    int rows = 0;
                    if (hasHeader && (line = reader.ReadLine()) != null)
                        names.AddRange(SplitDelimited(line, delimiter, qualifier));
                    while ((sampleRows <= 0 || rows < sampleRows) && (line = reader.ReadLine()) != null)
                    {
                        List<string> values = SplitDelimited(line, delimiter, qualifier);
                        for (int i = 0; i < values.Count; i++)
                        {
                            if (i == lengths.Count)
                                lengths.Add(defaultLength);
                            lengths[i] = Math.Max(lengths[i], values[i].Length);
                        }
                        rows++;
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                errMessage = ex.Message;
                return false;
            }
            while (lengths.Count < names.Count)
                lengths.Add(defaultLength);
            for (int i = names.Count; i < lengths.Count; i++)
                names.Add("Field" + (i + 1));
            if (names.Count == 0)
            {
                errMessage = "The file " + path + " holds no fields.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// The values of one field of a delimited file, after skipRows rows; at most maxRows when above 0.
        /// Values are trimmed unless preserveWhitespace.
        /// </summary>
        public static bool ReadDelimitedColumn(string path, char delimiter, char qualifier, int skipRows, bool preserveWhitespace,
            bool useBOM, int codePage, int fieldIndex, int maxRows, List<string> values, out string errMessage)
        {
            errMessage = "";
            try
            {
                using (StreamReader reader = OpenText(path, codePage, useBOM))
                {
                    string line;
                    for (int i = 0; i < skipRows && reader.ReadLine() != null; i++)
                    {
                    }
                    while ((maxRows <= 0 || values.Count < maxRows) && (line = reader.ReadLine()) != null)
                    {
                        List<string> fields = SplitDelimited(line, delimiter, qualifier);
                        string value = fieldIndex < fields.Count ? fields[fieldIndex] : "";
                        values.Add(preserveWhitespace ? value : value.Trim());
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                errMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The values of one field (start from 1, length, in characters, as the fixed-width pages give them) of a fixed-width file of recordLength characters
        /// a record, after skipRows records; at most maxRows when above 0. A record shorter than the field gives
        /// what it holds when truncate is set, else an error. Values are trimmed of trailing blanks.
        /// </summary>
        public static bool ReadFixedColumn(string path, int recordLength, int skipRows, bool truncate, bool useBOM, int codePage,
            int start, int length, int maxRows, List<string> values, out string errMessage)
        {
            errMessage = "";
            if (recordLength <= 0)
            {
                errMessage = "The record length must be above 0.";
                return false;
            }
            start--;
            try
            {
                using (StreamReader reader = OpenText(path, codePage, useBOM))
                {
                    char[] record = new char[recordLength];
                    int number = 0;
                    int read;
                    while ((maxRows <= 0 || values.Count < maxRows) && (read = reader.ReadBlock(record, 0, recordLength)) > 0)
                    {
                        if (number++ < skipRows)
                            continue;
                        if (start + length > read && !truncate)
                        {
                            errMessage = "Record " + number + " is shorter than the field.";
                            return false;
                        }
                        int take = Math.Max(0, Math.Min(length, read - start));
                        values.Add(new string(record, Math.Min(start, read), take).TrimEnd());
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                errMessage = ex.Message;
                return false;
            }
        }

        /// <summary>How many characters end a line of the file: 2 for CR LF, 1 for LF or CR, 0 when no line ends.</summary>
        public static int GetEndOfLineLength(string path, int codePage, bool useBOM)
        {
            using (StreamReader reader = OpenText(path, codePage, useBOM))
            {
                int c;
                while ((c = reader.Read()) >= 0)
                {
                    if (c == '\n')
                        return 1;
                    if (c == '\r')
                        return reader.Peek() == '\n' ? 2 : 1;
                }
            }
            return 0;
        }
    }
}
