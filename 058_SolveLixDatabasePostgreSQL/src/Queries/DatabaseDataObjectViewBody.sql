-- Definitions of views and materialized views.
SELECT c.oid::int AS "ObjectId", n.nspname AS "SchemaName", c.relname AS "Name", pg_get_viewdef(c.oid) AS "Body"
FROM pg_class c
JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('v', 'm')
  AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
