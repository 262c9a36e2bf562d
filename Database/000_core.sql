-- Framework tables of the LORROLIO query layer (XQueryManager): the statement map, extra
-- connections and the translated strings. Conventions: see Database/README.md.

CREATE TABLE XQueryConnection (
    XQueryConnectionId  integer      NOT NULL PRIMARY KEY,
    XQueryDSN           varchar(400) NOT NULL
);

-- XQueryStatementType 2 runs as CommandType.StoredProcedure (XQueryStatement = function name),
-- any other value as CommandType.Text (XQueryStatement = SQL). Every column is read without a
-- NULL check, so none may be NULL; names are unique case-insensitively (the statement cache).
CREATE TABLE XQueryMap (
    XQueryId            integer      NOT NULL PRIMARY KEY,
    XQueryName          varchar(100) NOT NULL,
    XQueryStatement     text         NOT NULL,
    XQueryStatementType integer      NOT NULL DEFAULT 0,
    XQueryNumParam      integer      NOT NULL DEFAULT 0,
    XQueryResultType    varchar(10)  NOT NULL DEFAULT 'RC',
    XQueryConnectionId  integer      NOT NULL DEFAULT 1
);
CREATE UNIQUE INDEX XQueryMap_XQueryName ON XQueryMap (lower(XQueryName));

-- MsgLangId: Windows LCID (1033 en-US, 1043 nl-NL); 0 is what XQueryManager asks when no
-- Language was set.
CREATE TABLE WWWStringTranslation (
    StringId            integer      NOT NULL,
    MsgLangId           integer      NOT NULL,
    StrValue            varchar(4000) NOT NULL,
    PRIMARY KEY (StringId, MsgLangId)
);

-- 1000: read by the splash screens (Fendelor, Scan2Bo) to prove the database answers.
INSERT INTO WWWStringTranslation (StringId, MsgLangId, StrValue) VALUES
    (1000, 0, 'StoreMan database'),
    (1000, 1033, 'StoreMan database'),
    (1000, 1043, 'StoreMan database');
