CREATE TABLE TBL_VISIT (VISIT_ID int IDENTITY(1,1) PRIMARY KEY, NAME nvarchar(200), VISIT_DATE datetime, PAID bit, AMOUNT decimal(10,2), MODALITY_ID int, WEIGHT float, OptiLock timestamp)
GO
-- No OptiLock and no ROOM_NAME: CheckMyFields and CheckTableExist find them missing.
CREATE TABLE TBL_ROOM (ROOM_ID int NOT NULL PRIMARY KEY)
GO
