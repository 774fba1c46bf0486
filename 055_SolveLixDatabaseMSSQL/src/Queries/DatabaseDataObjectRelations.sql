SELECT fk.object_id AS Id,
       fk.name AS Name,
       fk.parent_object_id AS ChildId,
       fk.referenced_object_id AS ParentId,
       fk.key_index_id AS ParentIndexId,
       fk.is_disabled AS IsDisabled,
       fk.is_not_trusted AS IsNotTrusted,
       fk.update_referential_action AS UpdateRefAction,
       fk.delete_referential_action AS DeleteRefAction,
       fk.is_system_named AS IsSystemNamed
FROM sys.foreign_keys fk
WHERE fk.is_ms_shipped = 0
ORDER BY fk.object_id
