-- Stand-in for SQL Server, part 3 of 3: run on PostgreSQL itself before the schema, so that it
-- takes SQL Server's datetime2 type and its + on strings.
create domain datetime2 as timestamp;
create function sqlserver_concat(text, text) returns text as 'select $1 || $2' language sql immutable;
create operator + (leftarg = text, rightarg = text, function = sqlserver_concat);
