-- System initialization of a SQL Server database: the tool's system objects live in their own
-- schema, cc_system.
IF SCHEMA_ID(N'cc_system') IS NULL
    EXEC(N'CREATE SCHEMA [cc_system]');
GO
