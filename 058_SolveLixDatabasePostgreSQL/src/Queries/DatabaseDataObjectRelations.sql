-- Foreign keys. A name of the form <table>_<columns>_fkey is the one PostgreSQL gives by itself.
SELECT con.oid::int AS "Id", con.conname AS "Name", con.conrelid::int AS "ChildId", con.confrelid::int AS "ParentId",
       con.conindid::int AS "ParentIndexId", false AS "IsDisabled", NOT con.convalidated AS "IsNotTrusted",
       con.confupdtype::text AS "UpdateRefAction", con.confdeltype::text AS "DeleteRefAction",
       con.conname = c.relname || '_' || (SELECT string_agg(a.attname, '_' ORDER BY k.ord)
                                          FROM unnest(con.conkey) WITH ORDINALITY AS k(attnum, ord)
                                          JOIN pg_attribute a ON a.attrelid = con.conrelid AND a.attnum = k.attnum) || '_fkey' AS "IsSystemNamed"
FROM pg_constraint con
JOIN pg_class c ON c.oid = con.conrelid
JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE con.contype = 'f'
  AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
ORDER BY con.oid
