SELECT fkc.constraint_object_id AS RelationId,
       fkc.parent_column_id AS ChildColumnId,
       fkc.referenced_column_id AS ParentColumnId
FROM sys.foreign_key_columns fkc
ORDER BY fkc.constraint_object_id, fkc.constraint_column_id
