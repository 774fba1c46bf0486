-- System initialization of a PostgreSQL database: the tool's system objects live in their own
-- schema. %%SYSTEM_SCHEMA%% is replaced with the connection's system schema before deployment.
CREATE SCHEMA IF NOT EXISTS %%SYSTEM_SCHEMA%%;
