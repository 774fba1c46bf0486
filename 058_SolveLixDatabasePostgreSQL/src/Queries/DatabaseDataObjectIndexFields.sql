-- Key columns of each index in key order, grouped by table.
SELECT i.indrelid::int AS "ObjectId", i.indexrelid::int AS "IndexId", k.attnum::int AS "ColumnId"
FROM pg_index i
JOIN pg_class ic ON ic.oid = i.indexrelid
JOIN pg_namespace n ON n.oid = ic.relnamespace
CROSS JOIN LATERAL unnest(i.indkey) WITH ORDINALITY AS k(attnum, ord)
WHERE k.attnum > 0
  AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
ORDER BY i.indrelid, i.indexrelid, k.ord
