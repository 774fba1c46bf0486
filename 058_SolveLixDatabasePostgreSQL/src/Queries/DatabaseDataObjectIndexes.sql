-- Indexes of the user tables, grouped by table.
SELECT i.indexrelid::int AS "Id", i.indrelid::int AS "ObjectId", ic.relname AS "Name",
       i.indisunique AS "IsUnique", i.indisprimary AS "IsPrimaryKey"
FROM pg_index i
JOIN pg_class ic ON ic.oid = i.indexrelid
JOIN pg_namespace n ON n.oid = ic.relnamespace
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
ORDER BY i.indrelid, i.indexrelid
