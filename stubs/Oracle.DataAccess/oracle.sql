-- Part of the Oracle stand-in: what Oracle has and PostgreSQL lacks that this code reads.
-- Run once per database, before any kurum (schema) is prepared.
CREATE EXTENSION IF NOT EXISTS orafce;

-- Oracle's data dictionary views over the foreign keys, primary and unique keys of every schema.
-- OWNER is the schema (the kurum) in upper case, names are upper case as Oracle keeps them.
CREATE OR REPLACE VIEW public.ALL_CONSTRAINTS AS
SELECT upper(n.nspname)::varchar AS OWNER,
       upper(c.conname)::varchar AS CONSTRAINT_NAME,
       (CASE c.contype WHEN 'f' THEN 'R' WHEN 'p' THEN 'P' WHEN 'u' THEN 'U' ELSE 'C' END)::varchar AS CONSTRAINT_TYPE,
       upper(t.relname)::varchar AS TABLE_NAME,
       upper(rn.nspname)::varchar AS R_OWNER,
       (SELECT upper(k.conname) FROM pg_constraint k
         WHERE k.conrelid = c.confrelid AND k.conindid = c.conindid AND k.contype IN ('p', 'u'))::varchar AS R_CONSTRAINT_NAME
  FROM pg_constraint c
  JOIN pg_class t ON t.oid = c.conrelid
  JOIN pg_namespace n ON n.oid = t.relnamespace
  LEFT JOIN pg_class rt ON rt.oid = c.confrelid
  LEFT JOIN pg_namespace rn ON rn.oid = rt.relnamespace
 WHERE c.contype IN ('f', 'p', 'u', 'c');

CREATE OR REPLACE VIEW public.ALL_CONS_COLUMNS AS
SELECT upper(n.nspname)::varchar AS OWNER,
       upper(c.conname)::varchar AS CONSTRAINT_NAME,
       upper(t.relname)::varchar AS TABLE_NAME,
       upper(a.attname)::varchar AS COLUMN_NAME,
       k.ord::numeric AS POSITION
  FROM pg_constraint c
  JOIN pg_class t ON t.oid = c.conrelid
  JOIN pg_namespace n ON n.oid = t.relnamespace
  CROSS JOIN LATERAL unnest(c.conkey) WITH ORDINALITY AS k(attnum, ord)
  JOIN pg_attribute a ON a.attrelid = c.conrelid AND a.attnum = k.attnum;
