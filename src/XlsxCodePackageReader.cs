/*
 * Reads the first worksheet of an .xlsx workbook straight from its zip parts and returns its data
 * rows as five-column string arrays. ReadBagCodeRows loads the shared-string table and the sheet
 * that the workbook's first sheet entry points to. It checks that the header row has GTIN in
 * column E, then converts each later row. ReadRow maps each cell's column index to its text,
 * resolving shared, inline and plain values and decoding Excel's _xHHHH_ escapes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace ICRSystem
{
    internal static class XlsxCodePackageReader
    {
        private const string GtinHeader = "GTIN";
        /// <summary>
        /// Matches Excel's escape for a character written as four hex digits, such as "_x0041_" for
        /// "A". DecodeExcelEscapes turns each match back into that character.
        /// </summary>
        private static readonly Regex ExcelEscapePattern = new Regex("_x([0-9A-Fa-f]{4})_", RegexOptions.Compiled);

        /// <summary>
        /// The first row element is the header, whatever its row number. Rows whose column A is
        /// missing or blank are skipped. Columns beyond E are ignored, missing ones become empty,
        /// and only columns A and E are trimmed.
        /// </summary>
        public static List<string[]> ReadBagCodeRows(string path)
        {
            using (FileStream fileStream = File.OpenRead(path))
            using (ZipArchive archive = new ZipArchive(fileStream, ZipArchiveMode.Read))
            {
                List<string> sharedStrings = ReadSharedStrings(archive);
                XDocument sheet = LoadFirstWorksheet(archive);
                XNamespace ns = sheet.Root.Name.Namespace;
                List<string[]> rows = new List<string[]>();
                List<XElement> sheetRows = sheet.Descendants(ns + "row").ToList();
                if (sheetRows.Count == 0)
                    throw new InvalidDataException("Excel 中未找到标题行。");
                ValidateHeader(ReadRow(sheetRows[0], ns, sharedStrings));

                foreach (XElement row in sheetRows.Skip(1))
                {
                    Dictionary<int, string> cells = ReadRow(row, ns, sharedStrings);
                    if (!cells.TryGetValue(0, out string sequence) || string.IsNullOrWhiteSpace(sequence))
                        continue;

                    string[] values = new string[5];
                    for (int i = 0; i < values.Length; i++)
                    {
                        cells.TryGetValue(i, out values[i]);
                        values[i] = values[i] ?? string.Empty;
                    }
                    values[0] = values[0].Trim();
                    values[4] = values[4].Trim();
                    rows.Add(values);
                }

                return rows;
            }
        }

        private static void ValidateHeader(IReadOnlyDictionary<int, string> headers)
        {
            if (!headers.TryGetValue(4, out string value) ||
                !string.Equals(value?.Trim(), GtinHeader, StringComparison.Ordinal))
            {
                throw new InvalidDataException("Excel 第1行第5列标题必须为 GTIN。");
            }
        }

        /// <summary>
        /// Each si item becomes one string with all its text runs joined, so rich text reads as
        /// plain text. Without a shared-strings part the list is empty, and any shared-string cell
        /// then fails the index check.
        /// </summary>
        private static List<string> ReadSharedStrings(ZipArchive archive)
        {
            ZipArchiveEntry entry = archive.GetEntry("xl/sharedStrings.xml");
            if (entry == null)
                return new List<string>();

            using (Stream stream = entry.Open())
            {
                XDocument doc = XDocument.Load(stream);
                XNamespace ns = doc.Root.Name.Namespace;
                return doc.Root.Elements(ns + "si")
                    .Select(item => DecodeExcelEscapes(string.Concat(item.Descendants(ns + "t").Select(text => text.Value))))
                    .ToList();
            }
        }

        /// <summary>
        /// Follows the first sheet element's relationship id to its Target. Relative targets
        /// resolve under xl/, and absolute ones drop the leading slash. Example:
        /// "worksheets/sheet1.xml" and "/xl/worksheets/sheet1.xml" both map to
        /// "xl/worksheets/sheet1.xml".
        /// </summary>
        private static XDocument LoadFirstWorksheet(ZipArchive archive)
        {
            ZipArchiveEntry workbookEntry = archive.GetEntry("xl/workbook.xml");
            ZipArchiveEntry relationshipEntry = archive.GetEntry("xl/_rels/workbook.xml.rels");
            if (workbookEntry == null || relationshipEntry == null)
                throw new InvalidDataException("Excel 文件结构无效。");

            XDocument workbook;
            using (Stream stream = workbookEntry.Open())
                workbook = XDocument.Load(stream);
            XDocument relationships;
            using (Stream stream = relationshipEntry.Open())
                relationships = XDocument.Load(stream);

            XNamespace ns = workbook.Root.Name.Namespace;
            XNamespace relationshipNs = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            XElement sheet = workbook.Descendants(ns + "sheet").FirstOrDefault();
            // With no sheet element the id is null, so no relationship matches and the
            // blank-target check below throws.
            string relationshipId = (string)sheet?.Attribute(relationshipNs + "id");
            XNamespace rels = relationships.Root.Name.Namespace;
            string target = (string)relationships.Root.Elements(rels + "Relationship")
                .FirstOrDefault(item => string.Equals((string)item.Attribute("Id"), relationshipId, StringComparison.Ordinal))
                ?.Attribute("Target");
            if (string.IsNullOrWhiteSpace(target))
                throw new InvalidDataException("Excel 中未找到工作表。");

            string entryPath = target.StartsWith("/", StringComparison.Ordinal)
                ? target.TrimStart('/')
                : "xl/" + target.TrimStart('/');
            ZipArchiveEntry worksheetEntry = archive.GetEntry(entryPath.Replace('\\', '/'));
            if (worksheetEntry == null)
                throw new InvalidDataException("Excel 中未找到第一个工作表数据。");

            using (Stream stream = worksheetEntry.Open())
                return XDocument.Load(stream);
        }

        /// <summary>
        /// Keys are zero-based columns taken from each cell's reference, so gaps between stored
        /// cells have no entry. Cells of other types, such as numbers or booleans, keep the raw
        /// text of their value element.
        /// </summary>
        private static Dictionary<int, string> ReadRow(XElement row, XNamespace ns, IReadOnlyList<string> sharedStrings)
        {
            Dictionary<int, string> result = new Dictionary<int, string>();
            foreach (XElement cell in row.Elements(ns + "c"))
            {
                int column = GetColumnIndex((string)cell.Attribute("r"));
                string type = (string)cell.Attribute("t");
                string value;
                if (string.Equals(type, "s", StringComparison.Ordinal))
                {
                    // A missing or non-numeric index, or one outside the table, rejects the whole
                    // file.
                    if (!int.TryParse(cell.Element(ns + "v")?.Value, NumberStyles.None, CultureInfo.InvariantCulture, out int index) ||
                        index < 0 || index >= sharedStrings.Count)
                    {
                        throw new InvalidDataException("Excel 共享字符串索引无效。");
                    }
                    value = sharedStrings[index];
                }
                else if (string.Equals(type, "inlineStr", StringComparison.Ordinal))
                {
                    value = DecodeExcelEscapes(string.Concat(cell.Descendants(ns + "t").Select(text => text.Value)));
                }
                else
                {
                    value = DecodeExcelEscapes(cell.Element(ns + "v")?.Value ?? string.Empty);
                }
                result[column] = value;
            }
            return result;
        }

        /// <summary>
        /// Reads only the leading letters as base 26 with A = 1, then makes the result zero-based.
        /// Example: in "AB12" the digits end the loop, and 1 * 26 + 2 = 28 gives index 27.
        /// </summary>
        private static int GetColumnIndex(string reference)
        {
            if (string.IsNullOrWhiteSpace(reference))
                throw new InvalidDataException("Excel 单元格地址无效。");
            int value = 0;
            for (int i = 0; i < reference.Length && char.IsLetter(reference[i]); i++)
            {
                value = value * 26 + char.ToUpperInvariant(reference[i]) - 64;
            }
            return value - 1;
        }

        private static string DecodeExcelEscapes(string value)
        {
            return ExcelEscapePattern.Replace(value, match =>
                ((char)int.Parse(match.Groups[1].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture)).ToString());
        }
    }
}
