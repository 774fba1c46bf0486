SELECT ic.object_id AS ObjectId,
       ic.index_id AS IndexId,
       ic.column_id AS ColumnId
FROM sys.index_columns ic
JOIN sys.objects o ON o.object_id = ic.object_id AND o.type = 'U' AND o.is_ms_shipped = 0
WHERE ic.is_included_column = 0
ORDER BY ic.object_id, ic.index_id, ic.key_ordinal
