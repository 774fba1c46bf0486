SELECT CONCAT(c.TABLE_SCHEMA, '.', c.TABLE_NAME) AS ObjectId,
       c.ORDINAL_POSITION AS ColumnId,
       c.COLUMN_NAME AS Name,
       c.DATA_TYPE AS DataType,
       c.COLUMN_TYPE AS ColumnType,
       COALESCE(c.CHARACTER_MAXIMUM_LENGTH, 0) AS Length,
       COALESCE(c.NUMERIC_PRECISION, c.DATETIME_PRECISION, 0) AS `Precision`,
       COALESCE(c.NUMERIC_SCALE, 0) AS Scale,
       c.COLLATION_NAME AS Collation,
       c.IS_NULLABLE = 'YES' AS IsNullable,
       c.EXTRA LIKE '%auto_increment%' AS IsIdentity,
       c.EXTRA LIKE '%GENERATED%' AS IsComputed,
       0 AS IsRowguid,
       NULL AS IdentitySeed,
       NULL AS IdentityIncrement,
       c.GENERATION_EXPRESSION AS ComputedBody,
       c.COLUMN_DEFAULT AS DefaultValue
FROM INFORMATION_SCHEMA.COLUMNS c
WHERE c.TABLE_SCHEMA = DATABASE()
ORDER BY c.TABLE_SCHEMA, c.TABLE_NAME, c.ORDINAL_POSITION
