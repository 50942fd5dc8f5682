/*
 * Checks the data layer under Program: that Start creates the database and config files, that
 * queries, joins, updates and deletes through Program.Manager and its Instance give the expected
 * rows and counts, that a transaction rolls back on a throw, that BagCodeDeduplicator keeps the
 * newest link, and that settings survive a save, a load and a damaged file. Each instance points
 * Program.PersonalFolder at its own new folder before Start, and Dispose deletes it, so every test
 * begins on fresh files. The Program collection keeps these tests off the other classes sharing
 * Program's static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HandyProcess.Models;
using Xunit;

namespace ICRSystem.Tests
{
    [Collection("Program")]
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps each instance's folder apart from others and from earlier runs.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ICRSystemTests", Guid.NewGuid().ToString("N"));

        public DataLayerTests()
        {
            Program.PersonalFolder = folder;
            Program.Start();
        }

        public void Dispose()
        {
            // An IOException, as when a file in the folder is still open, is ignored so cleanup
            // never fails a test that passed.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>
        /// The 250 ms in CodeDate lets the round trip below check that milliseconds survive
        /// storage.
        /// </summary>
        private static SC_Lv1Lv2Table Bag(string bag, string box) =>
            new SC_Lv1Lv2Table { OrderSN = "SN1", Lv1Code = bag, Lv2Code = box, CodeDate = new DateTime(2025, 3, 1, 8, 30, 15, 250) };

        [Fact]
        public void StartCreatesFilesAndLinksAreFoundByTheFormsQueries()
        {
            Assert.True(File.Exists(Program.DataFilePath));
            Assert.True(File.Exists(Path.Combine(folder, "ApplicationConfig.json")) && File.Exists(Path.Combine(folder, "ParametersConfig.json")));
            var db = Program.Manager;
            // Inserting a list returns the number of rows added.
            Assert.Equal(3, db.Insert(new List<SC_Lv1Lv2Table> { Bag("B1", "X1"), Bag("B2", "X1"), Bag("B3", "X2") }));
            // X1 is linked to two bags and X9 to none, which gives the left join below a
            // one-to-many match and an unmatched row.
            db.Insert(new SC_Lv2Lv3Table { OrderSN = "SN1", Lv2Code = "X1", Lv3Code = "P1", UpLoadState = true });
            db.Insert(new SC_Lv2Lv3Table { OrderSN = "SN1", Lv2Code = "X9", Lv3Code = "P2" });
            db.Insert(new WorkOrder { OrderSN = "SN1", OrderNo = "WO-2025-07" });

            string code = "B1";
            // The filter uses a captured local rather than a constant, so a parameterised
            // condition is exercised.
            SC_Lv1Lv2Table row = db.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv1Code == code).ToOne();
            Assert.Equal(new DateTime(2025, 3, 1, 8, 30, 15, 250), row.CodeDate);
            var boxes = new List<string> { "X2", "X3" };
            // A list's Contains becomes a membership test: of X2 and X3 only X2 is stored, linked
            // to B3.
            Assert.Equal(new[] { "B3" }, db.Instance.Select<SC_Lv1Lv2Table>().Where(a => boxes.Contains(a.Lv2Code)).ToList(a => a.Lv1Code));
            Assert.Single(db.Select<WorkOrder>(a => a.OrderNo.Contains("2025")));
            // A percent sign in the searched text is matched literally, so with no OrderNo
            // containing it no row comes back.
            Assert.Empty(db.Select<WorkOrder>(a => a.OrderNo.Contains("%")));

            // Each level-3 row is paired with every bag whose Lv2Code matches: box X1 of P1 gives
            // B1 and B2, and box X9 of P2 gives no bag, so that row's Lv1Code is null.
            var joined = db.Instance.Select<SC_Lv2Lv3Table, SC_Lv1Lv2Table>().LeftJoin((a, b) => a.Lv2Code == b.Lv2Code)
                .Where((a, b) => a.OrderSN == "SN1").OrderBy((a, b) => a.Lv3Code)
                .ToList((a, b) => new { b.Lv1Code, a.Lv3Code, a.UpLoadState });
            // The strings are sorted ordinally because the two P1 rows have no fixed order; the
            // null Lv1Code formats as empty, and "/" sorts before "B".
            Assert.Equal(new[] { "/P2/False", "B1/P1/True", "B2/P1/True" }, joined.Select(j => $"{j.Lv1Code}/{j.Lv3Code}/{j.UpLoadState}").OrderBy(s => s, StringComparer.Ordinal));
            // OrderBy on Lv3Code puts P2 after both P1 rows.
            Assert.Equal("P2", joined.Last().Lv3Code);
        }

        [Fact]
        public void UpdateAndDeleteReportTheRowsTheyChange()
        {
            var db = Program.Manager;
            db.Insert(new List<SC_Lv1Lv2Table> { Bag("B1", "X1"), Bag("B2", "X1"), Bag("B3", "X2") });

            // Two rows had X1; the second update finds none left and reports 0.
            Assert.Equal(2, db.Instance.Update<SC_Lv1Lv2Table>().Set(a => a.Lv2Code, "X5").Where(a => a.Lv2Code == "X1").ExecuteAffrows());
            Assert.Equal(0, db.Instance.Update<SC_Lv1Lv2Table>().Set(a => a.Lv2Code, "X6").Where(a => a.Lv2Code == "X1").ExecuteAffrows());
            Assert.Equal(2, db.Instance.Select<SC_Lv1Lv2Table>().Where(a => a.Lv2Code == "X5").Count());

            // Delete returns the affected count, here the two rows moved to X5.
            Assert.Equal(2, db.Delete<SC_Lv1Lv2Table>(a => a.Lv2Code == "X5"));
            Assert.Equal(new[] { "B3" }, db.Select<SC_Lv1Lv2Table>().Select(a => a.Lv1Code));
        }

        [Fact]
        public void TransactionRollsBackOnThrowAndDeduplicationKeepsTheNewestBag()
        {
            var db = Program.Manager;
            // The exception escapes Transaction unchanged, and the insert made inside it must be
            // undone.
            Assert.Throws<InvalidOperationException>(() => db.Instance.Transaction(() =>
            {
                db.Insert(Bag("B1", "X1"));
                throw new InvalidOperationException();
            }));
            Assert.False(db.Instance.Select<SC_Lv1Lv2Table>().Any());

            SC_Lv1Lv2Table newer = Bag("B1", "X2");
            // B1 is linked twice; the X2 link is one minute newer, so it is the one kept, while B2
            // has no duplicate and stays.
            newer.CodeDate = newer.CodeDate.AddMinutes(1);
            db.Insert(new List<SC_Lv1Lv2Table> { Bag("B1", "X1"), newer, Bag("B2", "X1") });
            var log = new List<string>();
            // The log callback receives exactly one message for this order.
            BagCodeDeduplicator.RemoveOlderDuplicates(db.Instance, "SN1", log.Add);
            Assert.Equal(new[] { "B1:X2", "B2:X1" }, db.Select<SC_Lv1Lv2Table>().Select(a => a.Lv1Code + ":" + a.Lv2Code).OrderBy(s => s));
            Assert.Single(log);
        }

        [Fact]
        public void SettingsAreSavedAndADamagedFileFallsBackToItsBackup()
        {
            Program.Settings.InterfaceKey = "key-1";
            Program.Parameter.LineCode = "CX09";
            // Saving then loading round-trips both config files.
            SettingManager.SaveAllSettings();
            SettingManager.LoadAllSettings();
            Assert.Equal("key-1", Program.Settings.InterfaceKey);
            Assert.Equal("CX09", Program.Parameter.LineCode);
            // The hardware list holds exactly one entry after the reload.
            Assert.Single(Program.Parameter.HardwareList);

            // Truncated JSON makes ApplicationConfig.json unreadable, so loading with true must
            // fall back to the backup and keep key-1.
            File.WriteAllText(Path.Combine(folder, "ApplicationConfig.json"), "{ \"InterfaceKey\": ");
            SettingManager.LoadApplicationConfig(true);
            Assert.Equal("key-1", Program.Settings.InterfaceKey);
        }
    }
}
