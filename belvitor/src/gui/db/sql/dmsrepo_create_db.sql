-- BelviTor DMSREPO schema, Firebird 3 dialect.
-- Run by DbAdminUtils.RunDataPopulationScripts (resource belvitor.gui.db.sql.dmsrepo): a statement ends with ';' at the end of a line,
-- lines starting with '--' are skipped, no SET TERM / PSQL blocks. Each statement commits on its own.
-- Tables and columns follow the NHibernate mappings (src/db/model/*.hbm.xml, src/db/repo/*.hbm.xml);
-- booleans are SMALLINT (0/1) so that the HQL idiom "xxValid<>0" works. Ids come from HIBERNATE_SEQUENCE
-- (NHibernate generator "native"); the base data uses ids below 10000.

CREATE SEQUENCE HIBERNATE_SEQUENCE;

CREATE TABLE DOCPAGES (
  dpgID BIGINT NOT NULL,
  dpgDocID BIGINT,
  dpgValid SMALLINT DEFAULT 0 NOT NULL,
  dpgPageNo INTEGER,
  dpgPageName VARCHAR(255),
  dpgExternalName VARCHAR(255),
  dpgPageData BLOB SUB_TYPE 0,
  dpgPageText BLOB SUB_TYPE TEXT,
  dpgSettings BLOB SUB_TYPE TEXT,
  dpgAdded TIMESTAMP,
  dpgAddedBy BIGINT,
  dpgModified TIMESTAMP,
  dpgModifiedBy BIGINT,
  dpgDeleted TIMESTAMP,
  dpgDeletedBy BIGINT,
  CONSTRAINT PK_DOCPAGES PRIMARY KEY (dpgID)
);

CREATE TABLE DOCPAGEHISTORIES (
  dphID BIGINT NOT NULL,
  dphDhID BIGINT,
  dphDpgID BIGINT,
  dphValid SMALLINT DEFAULT 0 NOT NULL,
  dphPageNo INTEGER,
  dphPageName VARCHAR(255),
  dphExternalName VARCHAR(255),
  dphPageData BLOB SUB_TYPE 0,
  dphPageText BLOB SUB_TYPE TEXT,
  dphSettings BLOB SUB_TYPE TEXT,
  dphAdded TIMESTAMP,
  dphAddedBy BIGINT,
  dphModified TIMESTAMP,
  dphModifiedBy BIGINT,
  dphDeleted TIMESTAMP,
  dphDeletedBy BIGINT,
  CONSTRAINT PK_DOCPAGEHISTORIES PRIMARY KEY (dphID)
);

CREATE TABLE Version (
  vID BIGINT NOT NULL,
  vVersion VARCHAR(255),
  CONSTRAINT PK_VERSION PRIMARY KEY (vID)
);

CREATE INDEX IDX_DOCPAGES_DOCID ON DOCPAGES (dpgDocID);
CREATE INDEX IDX_DOCPAGEHISTORIES_DHID ON DOCPAGEHISTORIES (dphDhID);
