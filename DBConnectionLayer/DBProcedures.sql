-- Procedures that DBBaseObject.Save calls through PARISConnector.

-- NEWID @table: the next key of the table named, one more than the highest value of its first column.
CREATE PROCEDURE NEWID @table sysname
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @key sysname = (SELECT COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @table AND ORDINAL_POSITION = 1)
    DECLARE @sql nvarchar(max) = N'SELECT ISNULL(MAX(' + QUOTENAME(@key) + N'), 0) + 1 FROM ' + QUOTENAME(@table)
    EXEC sp_executesql @sql
END
GO

-- AUTO_INS @insert: runs the INSERT given and answers the identity that it created.
CREATE PROCEDURE AUTO_INS @insert nvarchar(max)
AS
BEGIN
    SET NOCOUNT ON
    EXEC sp_executesql @insert
    SELECT CAST(@@IDENTITY AS int)
END
GO
