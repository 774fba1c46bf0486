-- Columns grouped by object. Serial and identity columns are identity; generated columns are computed.
SELECT a.attrelid::int AS "ObjectId", a.attnum::int AS "ColumnId", a.attname AS "Name",
       t.typname AS "DataType", format_type(a.atttypid, a.atttypmod) AS "ColumnType",
       COALESCE(ic.character_maximum_length, 0) AS "Length",
       COALESCE(ic.numeric_precision, ic.datetime_precision, 0) AS "Precision",
       COALESCE(ic.numeric_scale, 0) AS "Scale",
       NOT a.attnotnull AS "IsNullable",
       (a.attidentity <> '' OR s.seqrelid IS NOT NULL) AS "IsIdentity",
       (a.attgenerated = 's') AS "IsComputed",
       false AS "IsRowguid",
       s.seqstart AS "IdentitySeed", s.seqincrement AS "IdentityIncrement",
       CASE WHEN a.attgenerated = 's' THEN pg_get_expr(d.adbin, d.adrelid) END AS "ComputedBody",
       CASE WHEN a.attgenerated = '' AND s.seqrelid IS NULL THEN pg_get_expr(d.adbin, d.adrelid) END AS "DefaultValue"
FROM pg_attribute a
JOIN pg_class c ON c.oid = a.attrelid
JOIN pg_namespace n ON n.oid = c.relnamespace
JOIN pg_type t ON t.oid = a.atttypid
LEFT JOIN information_schema.columns ic
       ON ic.table_schema = n.nspname AND ic.table_name = c.relname AND ic.column_name = a.attname
LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
LEFT JOIN (pg_depend dep JOIN pg_sequence s ON s.seqrelid = dep.objid)
       ON dep.refobjid = a.attrelid AND dep.refobjsubid = a.attnum
       AND dep.classid = 'pg_class'::regclass AND dep.deptype IN ('a', 'i')
WHERE c.relkind IN ('r', 'v', 'm') AND a.attnum > 0 AND NOT a.attisdropped
  AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg\_%'
ORDER BY a.attrelid, a.attnum
