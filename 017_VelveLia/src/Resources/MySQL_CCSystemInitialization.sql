-- System initialization of a MySQL database: the tool's system objects are the %%SYSTEM_PREFIX%%
-- tables of the connection's database, %%SYSTEM_SCHEMA%%, which is replaced before deployment.
CREATE DATABASE IF NOT EXISTS `%%SYSTEM_SCHEMA%%`;
