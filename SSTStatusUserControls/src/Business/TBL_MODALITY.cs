using DBConnectionLayer;

namespace SSTStatus.Business
{
    /// <summary>
    /// A modality; its name is the AET that the printed worklist names.
    /// </summary>
    [DBTableName("TBL_MODALITY")]
    public class TBL_MODALITY : DBBaseObject
    {
        private int _modalityId;
        private string _modalityName;

        [DBKey(false)]
        [DBFieldName("MODALITY_ID")]
        public int ModalityId { get { return _modalityId; } set { SetProperty("ModalityId", value, ref _modalityId); } }

        [DBFieldName("MODALITY_NAME")]
        public string ModalityName { get { return _modalityName; } set { SetProperty("ModalityName", value, ref _modalityName); } }
    }
}
