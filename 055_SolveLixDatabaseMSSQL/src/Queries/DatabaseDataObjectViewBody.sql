SELECT v.object_id AS ObjectId,
       s.name AS SchemaName,
       v.name AS Name,
       m.definition AS Body
FROM sys.views v
JOIN sys.schemas s ON s.schema_id = v.schema_id
JOIN sys.sql_modules m ON m.object_id = v.object_id
WHERE v.is_ms_shipped = 0
