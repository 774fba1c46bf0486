SELECT o.object_id AS ObjectId,
       s.name AS SchemaName,
       o.name AS Name,
       o.type AS Type
FROM sys.objects o
JOIN sys.schemas s ON s.schema_id = o.schema_id
WHERE o.type IN ('U', 'V') AND o.is_ms_shipped = 0
ORDER BY o.object_id
