SELECT c.object_id AS ObjectId,
       c.column_id AS ColumnId,
       c.name AS Name,
       c.user_type_id AS TypeId,
       CAST(CASE WHEN t.system_type_id <> 240 THEN t.system_type_id
                 WHEN t.user_type_id < 256 THEN t.user_type_id
                 ELSE 98 END AS tinyint) AS SystemTypeId,
       CAST(c.max_length AS int) AS Length,
       c.[precision] AS [Precision],
       c.scale AS Scale,
       c.collation_name AS Collation,
       c.is_nullable AS IsNullable,
       c.is_identity AS IsIdentity,
       c.is_computed AS IsComputed,
       c.is_rowguidcol AS IsRowguid,
       ic.seed_value AS IdentitySeed,
       ic.increment_value AS IdentityIncrement,
       cc.definition AS ComputedBody,
       dc.definition AS DefaultValue
FROM sys.columns c
JOIN sys.objects o ON o.object_id = c.object_id AND o.type IN ('U', 'V') AND o.is_ms_shipped = 0
JOIN sys.types t ON t.user_type_id = c.user_type_id
LEFT JOIN sys.identity_columns ic ON ic.object_id = c.object_id AND ic.column_id = c.column_id
LEFT JOIN sys.computed_columns cc ON cc.object_id = c.object_id AND cc.column_id = c.column_id
LEFT JOIN sys.default_constraints dc ON dc.object_id = c.default_object_id
ORDER BY c.object_id, c.column_id
