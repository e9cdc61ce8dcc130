/*
 * Declares the records that the tests map through DBLayer: attributes name each table, column and
 * key, and every setter goes through SetProperty so that changes raise PropertyChanged. Test
 * parallelization is turned off for the whole assembly, since the tests share one database, the
 * static transliteration table, the global cache and CurrentCulture.
 */
using System;
using DBConnectionLayer;
using SSTStatus.Business;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A record with an identity key, each type that Save formats, and a lazily loaded child.</summary>
    [DBTableName("TBL_VISIT")]
    public class Visit : DBBaseObject
    {
        private int _id, _modalityId;
        private string _name;
        private DateTime _date;
        private bool _paid;
        private decimal _amount;
        private double? _weight;
        private TBL_MODALITY _modality;

        /// <summary>
        /// true marks VISIT_ID as an identity key; the tests expect Save to answer consecutive ids.
        /// </summary>
        [DBKey(true), DBFieldName("VISIT_ID")]
        public int Id { get { return _id; } set { SetProperty("Id", value, ref _id); } }
        /// <summary>
        /// Save passes this value through DBLayer.TransliterationTable, which maps single
        /// characters to replacement text.
        /// </summary>
        [Transliterate, DBFieldName("NAME")]
        public string Name { get { return _name; } set { SetProperty("Name", value, ref _name); } }
        [DBFieldName("VISIT_DATE")]
        public DateTime Date { get { return _date; } set { SetProperty("Date", value, ref _date); } }
        [DBFieldName("PAID")]
        public bool Paid { get { return _paid; } set { SetProperty("Paid", value, ref _paid); } }
        [DBFieldName("AMOUNT")]
        public decimal Amount { get { return _amount; } set { SetProperty("Amount", value, ref _amount); } }
        [DBFieldName("MODALITY_ID")]
        public int ModalityId { get { return _modalityId; } set { SetProperty("ModalityId", value, ref _modalityId); } }
        [DBFieldName("WEIGHT")]
        public double? Weight { get { return _weight; } set { SetProperty("Weight", value, ref _weight); } }

        /// <summary>
        /// Loads the modality lazily by ModalityId through GetProperty; with false the cached
        /// instance is returned, which the tests rely on.
        /// </summary>
        public TBL_MODALITY Modality { get { GetProperty(ref _modality, ModalityId, false); return _modality; } }
    }

    /// <summary>Its table lacks OptiLock and ROOM_NAME.</summary>
    [DBTableName("TBL_ROOM")]
    public class Room : DBBaseObject
    {
        private int _roomId;
        private string _roomName;

        [DBKey(false), DBFieldName("ROOM_ID")]
        public int RoomId { get { return _roomId; } set { SetProperty("RoomId", value, ref _roomId); } }
        [DBFieldName("ROOM_NAME")]
        public string RoomName { get { return _roomName; } set { SetProperty("RoomName", value, ref _roomName); } }
    }

    [DBTableName("TBL_GONE")]
    public class Gone : DBBaseObject
    {
    }
}
