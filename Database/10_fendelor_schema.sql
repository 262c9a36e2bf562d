-- The tables behind StoreMan's start, logon, menus and settings (Fendelor.exe and the LORROLIO
-- framework in LORROLIO.Support): languages, employees, roles, functions and function groups, the rights that
-- the SecurityCache loads, licences, user/application settings, window state, program
-- compatibility, the current store with its parameters, and the business options.
-- Conventions: Database/README.md. Queries: 11_fendelor_queries.sql; start data: 19_fendelor_data.sql.

-- Languages by Windows LCID (1043 Dutch, 1033 English ...); IsUILanguage 'T' for the languages
-- the program's texts come in.
CREATE TABLE Language (
    LanguageId          integer      NOT NULL PRIMARY KEY,
    Description         varchar(50)  NOT NULL,
    IsUILanguage        char(1)      NOT NULL DEFAULT 'F'
);

-- Users. Password: hex text of UserEncryption.WWWEncrypt(LogName, password); '' = no password.
-- A duplicate EmployeeId is error 2627 (primary key), a duplicate LogName 2601 (unique index):
-- Security.UpdateUsersByDataset tells them apart.
CREATE TABLE BoEmployee (
    EmployeeId          integer      NOT NULL PRIMARY KEY,
    LastName            varchar(50),
    FirstName           varchar(50),
    LogName             varchar(30)  NOT NULL,
    Password            varchar(100),
    MsgLangId           integer,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE UNIQUE INDEX BoEmployee_LogName ON BoEmployee (LogName);

CREATE TABLE BoRole (
    RoleId              integer      NOT NULL PRIMARY KEY,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);

CREATE TABLE BoRoleDesc (
    RoleId              integer      NOT NULL REFERENCES BoRole,
    LanguageId          integer      NOT NULL,
    StrValue            varchar(100),
    PRIMARY KEY (RoleId, LanguageId)
);

-- The roles ("jobs") an employee holds.
CREATE TABLE BoJob (
    EmployeeId          integer      NOT NULL,
    RoleId              integer      NOT NULL,
    PRIMARY KEY (EmployeeId, RoleId)
);

-- Function groups form a tree (FunctionGroupParentId NULL = top).
CREATE TABLE FunctionGroup (
    FunctionGroupId         integer  NOT NULL PRIMARY KEY,
    FunctionGroupParentId   integer
);

CREATE TABLE FunctionGroupDesc (
    FunctionGroupId     integer      NOT NULL,
    LanguageId          integer      NOT NULL,
    StrValue            varchar(100),
    PRIMARY KEY (FunctionGroupId, LanguageId)
);

-- The functions: the ids of SecurityCache.SecurityFunctions and the other ids HasAccess2 asks.
CREATE TABLE BoFunction (
    FunctionId          integer      NOT NULL PRIMARY KEY,
    FunctionGroupId     integer
);

CREATE TABLE BoFunctionDesc (
    FunctionId          integer      NOT NULL,
    LanguageId          integer      NOT NULL,
    StrValue            varchar(100),
    PRIMARY KEY (FunctionId, LanguageId)
);

-- Column order as RoleFuncForm adds rows: FunctionId, RoleId, IsDeleted.
CREATE TABLE BoRoleFunction (
    FunctionId          integer      NOT NULL,
    RoleId              integer      NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (FunctionId, RoleId)
);

-- Functions granted to an employee outside the roles (ExFuncForm adds EmployeeId, FunctionId).
CREATE TABLE BoEmplFunctionExtra (
    EmployeeId          integer      NOT NULL,
    FunctionId          integer      NOT NULL,
    PRIMARY KEY (EmployeeId, FunctionId)
);

-- User settings (AppSettingsUser) and, with EmployeeId -1, application settings.
-- SettingsValueType 'I' (SettingsIntValue) or 'S' (SettingsStringValue).
CREATE TABLE BoSettings (
    EmployeeId          integer      NOT NULL,
    SettingsGroupName   varchar(100) NOT NULL,
    SettingsName        varchar(100) NOT NULL,
    SettingsValueType   char(1)      NOT NULL,
    SettingsIntValue    integer,
    SettingsStringValue varchar(1000),
    PRIMARY KEY (EmployeeId, SettingsGroupName, SettingsName)
);

-- Module licences (SecurityCache.FillLicenses). No rows: no key is made here.
CREATE TABLE SI_Licenses (
    LicenceKey          varchar(400) NOT NULL PRIMARY KEY,
    ApplicationCode     varchar(20),
    ModuleCode          varchar(20),
    ComputerSID         varchar(200),
    StoreIdReserved     integer,
    StoreId             integer,
    Info                varchar(400),
    OesiRowVersion      varchar(50),
    ComputerName        varchar(100),
    OesiIsCompleted     char(1),
    OesiParentCompleted char(1),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    KeyId               integer
);

-- Window state (LORROLIOWinStateSVC): forms, their grids and columns, and per employee the
-- values kept for each.
CREATE TABLE Form (
    FormId              serial       PRIMARY KEY,
    FormName            varchar(200) NOT NULL,
    FormSubName         varchar(100) NOT NULL DEFAULT '',
    UNIQUE (FormName, FormSubName)
);

CREATE TABLE FormGrid (
    FormGridId          serial       PRIMARY KEY,
    FormId              integer      NOT NULL REFERENCES Form ON DELETE CASCADE,
    FormGridName        varchar(300) NOT NULL,
    UNIQUE (FormId, FormGridName)
);

CREATE TABLE FormGridColumn (
    FormGridColumnId    serial       PRIMARY KEY,
    FormGridId          integer      NOT NULL REFERENCES FormGrid ON DELETE CASCADE,
    FormColumnName      varchar(200) NOT NULL,
    UNIQUE (FormGridId, FormColumnName)
);

CREATE TABLE FormState (
    FormId              integer      NOT NULL REFERENCES Form ON DELETE CASCADE,
    FormEmployeeId      integer      NOT NULL,
    FormPropertyName    varchar(100) NOT NULL,
    FormPropertyValue   varchar(400),
    PRIMARY KEY (FormId, FormEmployeeId, FormPropertyName)
);

CREATE TABLE FormGridState (
    FormGridId              integer      NOT NULL REFERENCES FormGrid ON DELETE CASCADE,
    FormGridEmployeeId      integer      NOT NULL,
    FormGridPropertyName    varchar(100) NOT NULL,
    FormGridPropertyValue   varchar(400),
    PRIMARY KEY (FormGridId, FormGridEmployeeId, FormGridPropertyName)
);

CREATE TABLE FormGridColumnState (
    FormGridColumnId            integer      NOT NULL REFERENCES FormGridColumn ON DELETE CASCADE,
    FormGridColumnEmployeeId    integer      NOT NULL,
    FormGridColumnPropertyName  varchar(100) NOT NULL,
    FormGridColumnPropertyValue varchar(400),
    PRIMARY KEY (FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName)
);

-- Program compatibility (BlProgramCompatibility): the database's version, which database
-- versions each program version (ProgramName NULL = general list) works with, and the
-- "system down" message per language (no row = up).
CREATE TABLE DbVersion (
    DbVersion           varchar(20)  NOT NULL PRIMARY KEY
);

CREATE TABLE ProgramCompatibility (
    ProgramName         varchar(50),
    AppVersion          varchar(50)  NOT NULL,
    DbVersion           varchar(20)  NOT NULL
);

CREATE TABLE SystemDown (
    LanguageId          integer      NOT NULL PRIMARY KEY,
    IsDown              char(1)      NOT NULL DEFAULT 'F',
    DownMessage         varchar(400)
);

-- Stores; the current one is named by the OESI_Param row 'StoreId'.
CREATE TABLE Store (
    StoreId             integer      NOT NULL PRIMARY KEY,
    StoreNumber         varchar(10)  NOT NULL,
    StoreName           varchar(100),
    StoreEmailAddress   varchar(100),
    BlockedForShipment  char(1)      NOT NULL DEFAULT 'F',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);

CREATE TABLE OESI_Param (
    ParamName           varchar(50)  NOT NULL PRIMARY KEY,
    DataType            varchar(20),
    IsSystem            char(1)      NOT NULL DEFAULT 'T',
    DefaultValue        varchar(200),
    ParamValue          varchar(200),
    PossibleValues      varchar(400),
    OesiParamDesc       varchar(400),
    LastChanged         timestamp    NOT NULL DEFAULT LOCALTIMESTAMP
);

-- Business options (StoreManInst, BlBusOption): BusValueType TRUE_FALSE_DT ('T'/'F') or INT;
-- Indent 'T' = sub-option of the one before it in Sequence.
CREATE TABLE BusOption (
    BusOptionId             integer      NOT NULL PRIMARY KEY,
    BusOptionSystemCode     varchar(50)  NOT NULL UNIQUE,
    BusValueType            varchar(20)  NOT NULL,
    BusOptionValue          varchar(50),
    BusOptionDefaultValue   varchar(50),
    Indent                  char(1)      NOT NULL DEFAULT 'F',
    Sequence                integer      NOT NULL,
    IsDeleted               char(1)      NOT NULL DEFAULT 'F'
);

CREATE TABLE BusOptionDesc (
    BusOptionDescId     serial       PRIMARY KEY,
    BusOptionId         integer      NOT NULL REFERENCES BusOption,
    LanguageId          integer      NOT NULL,
    BusOptionDescr      varchar(400),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    UNIQUE (BusOptionId, LanguageId)
);
