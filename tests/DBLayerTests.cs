/*
 * Exercises the DBLayer record mapping against a live database, using the records declared in
 * Records.cs. Each test seeds rows through the Sql helper, then checks loading, caching, saving,
 * deleting, reloading, change notification or schema checks. Records come from
 * DBLayer.GetObjectByKey, whose second argument chooses between the instance kept in DBGlobalCache
 * and a fresh read. Each test seeds its own key range (101, 201–203, 301 and so on), so its rows
 * stay apart from those of other tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DBConnectionLayer;
using SSTStatus.Business;
using Xunit;

namespace Tests
{
    public class DBLayerTests
    {
        static string Sql(string text, params object[] values)
        {
            return new PARISConnector().ExecuteCommend("EXE_ME", text, values).Trim();
        }

        /// <summary>
        /// Seeds the row with plain SQL, so DBLayer first meets it on a read rather than a save.
        /// </summary>
        static void AddModality(int id, string name)
        {
            Sql("INSERT INTO TBL_MODALITY (MODALITY_ID, MODALITY_NAME) VALUES (@p0, @p1)", id, name);
        }

        [Fact]
        public void GetObjectByKey_LoadsTheRowAndKeepsItInTheCache()
        {
            AddModality(101, "CT01");
            TBL_MODALITY modality = DBLayer.GetObjectByKey<TBL_MODALITY>(101, false);
            Assert.Equal("CT01", modality.ModalityName);
            // OptiLock is converted to int in SQL so that its text matches the loaded property's
            // ToString.
            Assert.Equal(Sql("SELECT Convert(int, OptiLock) FROM TBL_MODALITY WHERE MODALITY_ID=101"), modality.OptiLock.ToString());
            Assert.False(modality.IsPopulating);
            // With false the cached instance for key 101 comes back; with true a new instance is
            // read.
            Assert.Same(modality, DBLayer.GetObjectByKey<TBL_MODALITY>(101, false));
            Assert.NotSame(modality, DBLayer.GetObjectByKey<TBL_MODALITY>(101, true));
            // Visit.Modality resolves its lazy child through the same cache, so it yields the
            // object loaded above.
            Assert.Same(modality, new Visit { ModalityId = 101 }.Modality);
            Assert.Null(DBLayer.GetObjectByKey<TBL_MODALITY>(100, false));
        }

        [Fact]
        public void PARISCollection_LoadsTheMatchingRecordsThroughTheCache()
        {
            AddModality(201, "US01");
            AddModality(202, "US02");
            AddModality(203, "XR01");
            TBL_MODALITY cached = DBLayer.GetObjectByKey<TBL_MODALITY>(201, false);
            // The filter is an SQL WHERE fragment; of the three seeded names only US01 and US02
            // match it.
            PARISCollection<TBL_MODALITY> found = new PARISCollection<TBL_MODALITY>(true, "MODALITY_NAME LIKE 'US%'");
            Assert.Equal(new[] { "US01", "US02" }, found.Select(m => m.ModalityName));
            // Row 201 was cached first, so the collection hands back that instance rather than
            // another object.
            Assert.Same(cached, found[0]);
            // A null filter loads every row of the table.
            Assert.Equal(Sql("SELECT count(*) FROM TBL_MODALITY"), new PARISCollection<TBL_MODALITY>(true, null).Count.ToString());
        }

        [Fact]
        public void Save_InsertsWithAKeyFromNewIdOrFromTheIdentity()
        {
            AddModality(301, "CR01");
            TBL_MODALITY modality = new TBL_MODALITY { ModalityName = "CR02" };
            // Only ModalityName is set, so Save supplies the key, which must exceed the seeded 301
            // and is written back into ModalityId.
            object key = modality.Save();
            Assert.True((int)key > 301);
            Assert.Equal(key, modality.ModalityId);
            Assert.Equal(key.ToString(), Sql("SELECT MODALITY_ID FROM TBL_MODALITY WHERE MODALITY_NAME='CR02'"));

            Visit visit = new Visit { Name = "Иван O'Neil", Paid = true, Amount = 12.5m, ModalityId = 302 };
            // Only 'И' is mapped, so the expected NAME has that letter as I, the other Cyrillic
            // letters as numeric character references and the apostrophe unchanged. The table is
            // static, so it is cleared at once for the other tests.
            DBLayer.TransliterationTable['И'] = "I";
            int id = (int)visit.Save();
            DBLayer.TransliterationTable.Clear();
            Assert.Equal(id, visit.Id);
            Assert.Equal("I&#1074;&#1072;&#1085; O'Neil||1|12.5|302", Sql("SELECT NAME, VISIT_DATE, PAID, AMOUNT, MODALITY_ID FROM TBL_VISIT WHERE VISIT_ID=@p0", id));
            // The identity column gives the next insert id + 1.
            Assert.Equal(id + 1, new Visit().Save());

            // A double is written with a point, whatever the culture.
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as decimal separator, so this checks that Save still stores 72.5;
            // the culture is restored before asserting.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Visit weighed = new Visit { Weight = 72.5, ModalityId = 302 };
            weighed.Save();
            CultureInfo.CurrentCulture = culture;
            Assert.Equal(72.5, DBLayer.GetObjectByKey<Visit>(weighed.Id, true).Weight);

            // The database refuses a field that its table lacks.
            Assert.Null(new Room { RoomName = "X" }.Save());
        }

        [Fact]
        public void Save_UpdatesAnExistingRecord()
        {
            Visit visit = new Visit { Name = "A", Paid = true };
            visit.Save();
            visit.Date = new DateTime(2026, 3, 1, 9, 30, 0);
            visit.Paid = false;
            // For an existing record Save answers the same key rather than inserting a new row.
            Assert.Equal(visit.Id, visit.Save());
            // true forces a fresh read, so the assertions see the stored row and not the cached
            // instance.
            Visit loaded = DBLayer.GetObjectByKey<Visit>(visit.Id, true);
            Assert.Equal(visit.Date, loaded.Date);
            Assert.False(loaded.Paid);
        }

        [Fact]
        public void Delete_RemovesTheRowAndTheCachedRecord()
        {
            AddModality(501, "OT01");
            TBL_MODALITY modality = DBLayer.GetObjectByKey<TBL_MODALITY>(501, false);
            // Delete answers true once and removes both the row and the cache entry; a second
            // Delete on the same object answers false.
            Assert.True(modality.Delete());
            Assert.Equal("0", Sql("SELECT count(*) FROM TBL_MODALITY WHERE MODALITY_ID=501"));
            Assert.Null(DBGlobalCache.Get<TBL_MODALITY>(501, "TBL_MODALITY"));
            Assert.False(modality.Delete());
        }

        [Fact]
        public void Reload_ReadsTheFieldsOnlyWhenAnotherWriterChangedTheRow()
        {
            AddModality(601, "NM01");
            TBL_MODALITY modality = DBLayer.GetObjectByKey<TBL_MODALITY>(601, true);
            modality.ModalityName = "unsaved";
            // An unsaved edit does not make the record stale, so Reload(false) keeps the in-memory
            // value.
            Assert.True(modality.IsObjectUpToDate());
            modality.Reload(false);
            Assert.Equal("unsaved", modality.ModalityName);

            // An external UPDATE changes the stored row, so the record now reports stale and
            // Reload(false) takes the stored name.
            Sql("UPDATE TBL_MODALITY SET MODALITY_NAME='NM02' WHERE MODALITY_ID=601");
            Assert.False(modality.IsObjectUpToDate());
            modality.Reload(false);
            Assert.Equal("NM02", modality.ModalityName);
        }

        [Fact]
        public void SetProperty_RaisesPropertyChanged_AndPropertiesEqualComparesRecords()
        {
            AddModality(701, "PT01");
            TBL_MODALITY first = DBLayer.GetObjectByKey<TBL_MODALITY>(701, true);
            TBL_MODALITY second = DBLayer.GetObjectByKey<TBL_MODALITY>(701, true);
            // Both are fresh reads of the same row: two distinct objects with equal fields.
            Assert.True(first.PropertiesEqual(second));

            List<string> changed = new List<string>();
            first.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            // Assigning the current value raises nothing; only the change to PT02 raises one
            // event, named after the property.
            first.ModalityName = "PT01";
            first.ModalityName = "PT02";
            Assert.Equal(new[] { "ModalityName" }, changed);
            Assert.False(first.PropertiesEqual(second));

            // A null field against a non-null one compares unequal from either side.
            first.ModalityName = null;
            Assert.False(first.PropertiesEqual(second));
            Assert.False(second.PropertiesEqual(first));
        }

        [Fact]
        public void GlobalCache_KeepsOneLiveRecordPerKey()
        {
            AddModality(801, "MR01");
            TBL_MODALITY first = DBLayer.GetObjectByKey<TBL_MODALITY>(801, true);
            // Adding a cached record answers that record, and a second read of the unchanged row
            // also yields the first instance.
            Assert.Same(first, DBGlobalCache.Add(first));
            Assert.Same(first, DBGlobalCache.Add(DBLayer.GetObjectByKey<TBL_MODALITY>(801, true)));

            // After an external update the fresh read is newer, so Add puts it in the cache and
            // answers it.
            Sql("UPDATE TBL_MODALITY SET MODALITY_NAME='MR02' WHERE MODALITY_ID=801");
            TBL_MODALITY newer = DBLayer.GetObjectByKey<TBL_MODALITY>(801, true);
            Assert.Same(newer, DBGlobalCache.Add(newer));
            Assert.Same(newer, DBGlobalCache.Get<TBL_MODALITY>(801, "TBL_MODALITY"));

            // Replace copies the newer fields into the old instance, so first now shows MR02.
            DBGlobalCache.Replace(first, newer);
            Assert.Equal("MR02", first.ModalityName);

            DBGlobalCache.Remove(newer);
            Assert.Null(DBGlobalCache.Get<TBL_MODALITY>(801, "TBL_MODALITY"));
        }

        [Fact]
        public void CheckMyFields_AddsOptiLock_AndCheckTableExistReportsEachField()
        {
            // TBL_ROOM starts without OptiLock; CheckMyFields answers an empty string and leaves
            // the column added.
            const string optiLock = "select count(*) FROM INFORMATION_SCHEMA.COLUMNS where TABLE_NAME='TBL_ROOM' and COLUMN_NAME='OptiLock'";
            Assert.Equal("0", Sql(optiLock));
            Assert.Equal("", new Room().CheckMyFields());
            Assert.Equal("1", Sql(optiLock));

            string nl = Environment.NewLine;
            // With false each mapped field is listed with its state; with true only missing fields
            // are; a missing table gives a single line.
            Assert.Equal("->TABLE: TBL_ROOM" + nl + "   -->ROOM_ID: OK" + nl + "   -->ROOM_NAME: !!MISSING!!", new Room().CheckTableExist(false));
            Assert.Equal("->TABLE: TBL_ROOM" + nl + "   -->ROOM_NAME: !!MISSING!!", new Room().CheckTableExist(true));
            Assert.Equal("->TABLE: TBL_GONE   --> !!TABLE NOT EXISTING!!", new Gone().CheckTableExist(false));
        }
    }
}
