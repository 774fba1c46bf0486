-- Tables ("r"), views ("v") and materialized views ("m") of the user schemas.
SELECT c.oid::int AS "ObjectId", n.nspname AS "SchemaName", c.relname AS "Name", c.relkind::text AS "Type"
FROM pg_class c
JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('r', 'v', 'm')
  AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
ORDER BY n.nspname, c.relname
