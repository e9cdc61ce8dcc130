-- The tables of SSTStatus.Business.
CREATE TABLE TBL_MODALITY (
    MODALITY_ID int NOT NULL PRIMARY KEY,
    MODALITY_NAME varchar(64),
    OptiLock timestamp)
GO
CREATE TABLE VW_STUDIES_STAT (
    STUDY_ID int NOT NULL PRIMARY KEY,
    TERMIN_DATUM datetime,
    PATIENT_FULL_NAME nvarchar(200),
    PROCEDURE_NAME nvarchar(400),
    REFERRER nvarchar(200),
    REQUEST_TIME datetime,
    OptiLock timestamp)
GO
