/*
 * Builds a minimal xlsx package in a temp file and checks how
 * XlsxCodePackageReader.ReadBagCodeRows reads it. WriteXlsx creates only a workbook, its
 * relationships and one sheet, with every cell stored as an inline string. The test expects the
 * reader to skip rows whose first cell is blank and to pad short rows to five columns. It also
 * expects a different fifth header to be refused. The assembly attribute turns off parallel test
 * runs for the whole assembly.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ICRSystem.Tests
{
    public class XlsxCodePackageReaderTests
    {
        /// <summary>
        /// Row 1 is always the four fixed headers plus headerE, and data rows start at row 2.
        /// </summary>
        internal static string WriteXlsx(string headerE, params string[][] rows)
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            void Row(int r, string[] cells)
            {
                sheet.Append($"<row r=\"{r}\">");
                for (int c = 0; c < cells.Length; c++)
                    sheet.Append($"<c r=\"{(char)('A' + c)}{r}\" t=\"inlineStr\"><is><t>{cells[c]}</t></is></c>");
                sheet.Append("</row>");
            }
            Row(1, new[] { "序号", "码", "批号", "日期", headerE });
            for (int i = 0; i < rows.Length; i++) Row(i + 2, rows[i]);
            sheet.Append("</sheetData></worksheet>");
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                void Put(string name, string text)
                {
                    // Disposing the writer closes the entry before the next one is created. In
                    // Create mode, a ZipArchive allows only one open entry.
                    using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write(text);
                }
                Put("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets><sheet name=\"S1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Put("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
                Put("xl/worksheets/sheet1.xml", sheet.ToString());
            }
            return path;
        }

        [Fact]
        public void ReadsRowsSkipsBlankFirstCellsAndRefusesOtherLayouts()
        {
            string path = WriteXlsx("GTIN",
                new[] { "1", " CODE1 ", "B1", "2026-01-01", " 06901234567892 " },
                new[] { " ", "CODE2", "B1", "2026-01-01", "06901234567892" },
                new[] { "3", "CODE3" });
            var rows = XlsxCodePackageReader.ReadBagCodeRows(path);
            Assert.Equal(2, rows.Count);
            // The fifth cell comes back trimmed while the second keeps its spaces.
            Assert.Equal(new[] { "1", " CODE1 ", "B1", "2026-01-01", "06901234567892" }, rows[0]);
            // The row whose first cell is " " is skipped, so "CODE3" comes second, padded with ""
            // to five cells.
            Assert.Equal(new[] { "3", "CODE3", "", "", "" }, rows[1]);

            // A header of "EAN" instead of "GTIN" must throw, even with no data rows.
            Assert.Throws<InvalidDataException>(() => XlsxCodePackageReader.ReadBagCodeRows(WriteXlsx("EAN")));
        }
    }
}
