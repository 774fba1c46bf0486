-- Column pairs of each foreign key, in key order.
SELECT con.oid::int AS "RelationId", k.child::int AS "ChildColumnId", k.parent::int AS "ParentColumnId"
FROM pg_constraint con
JOIN pg_class c ON c.oid = con.conrelid
JOIN pg_namespace n ON n.oid = c.relnamespace
CROSS JOIN LATERAL unnest(con.conkey, con.confkey) WITH ORDINALITY AS k(child, parent, ord)
WHERE con.contype = 'f'
  AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
ORDER BY con.oid, k.ord
