SELECT i.index_id AS Id,
       i.object_id AS ObjectId,
       i.name AS Name,
       i.type AS Type,
       i.fill_factor AS FillFactor,
       i.is_unique AS IsUnique,
       i.is_padded AS IsPadded,
       i.ignore_dup_key AS IgnoreDupKey,
       i.is_disabled AS IsDisabled,
       i.allow_page_locks AS AllowPageLocks,
       i.allow_row_locks AS AllowRowLocks,
       CAST(ISNULL(k.is_system_named, 0) AS bit) AS IsSystemNamed,
       i.is_primary_key AS IsPrimaryKey
FROM sys.indexes i
JOIN sys.objects o ON o.object_id = i.object_id AND o.type = 'U' AND o.is_ms_shipped = 0
LEFT JOIN sys.key_constraints k ON k.parent_object_id = i.object_id AND k.unique_index_id = i.index_id
WHERE i.type > 0
ORDER BY i.object_id, i.index_id
