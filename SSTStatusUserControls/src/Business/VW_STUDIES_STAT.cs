/*
 * Maps one row of the view VW_STUDIES_STAT onto a DBBaseObject: DBFieldName ties each property to
 * a column, StudyId carries the key, and each setter hands its value, with the property's name, to
 * SetProperty.
 */
using System;
using DBConnectionLayer;

namespace SSTStatus.Business
{
    /// <summary>
    /// One study as the view VW_STUDIES_STAT shows it: the rows of ucRequests' grid.
    /// </summary>
    [DBTableName("VW_STUDIES_STAT")]
    public class VW_STUDIES_STAT : DBBaseObject
    {
        private int _studyId;
        private DateTime _terminDatum;
        private string _patientFullName;
        private string _procedure;
        private string _referrer;
        private DateTime _requestTime;

        /// <summary>
        /// When DBLayer.Load reads this view, it sets the property that KeyField names by
        /// converting the key's text to that property's type, e.g. "42" to the int 42 for an int
        /// key.
        /// </summary>
        [DBKey(false)]
        [DBFieldName("STUDY_ID")]
        public int StudyId { get { return _studyId; } set { SetProperty("StudyId", value, ref _studyId); } }

        [DBFieldName("TERMIN_DATUM")]
        public DateTime TerminDatum { get { return _terminDatum; } set { SetProperty("TerminDatum", value, ref _terminDatum); } }

        [DBFieldName("PATIENT_FULL_NAME")]
        public string PatientFullName { get { return _patientFullName; } set { SetProperty("PatientFullName", value, ref _patientFullName); } }

        [DBFieldName("PROCEDURE_NAME")]
        public string Procedure { get { return _procedure; } set { SetProperty("Procedure", value, ref _procedure); } }

        [DBFieldName("REFERRER")]
        public string Referrer { get { return _referrer; } set { SetProperty("Referrer", value, ref _referrer); } }

        [DBFieldName("REQUEST_TIME")]
        public DateTime RequestTime { get { return _requestTime; } set { SetProperty("RequestTime", value, ref _requestTime); } }
    }
}
