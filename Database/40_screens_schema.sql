-- The domain tables behind the screens that Fendelor's menus open (report centre, article search,
-- sales replenishment, inventory, label printing, scan overview and correction): reports,
-- articles (brands, models, merchandise structure, items, SKUs, characteristics, prices, stock),
-- statuses, inventories, print groups, labels and print jobs.
-- Conventions: Database/README.md. Queries: 41_..49_*.sql; start data: 69_screens_data.sql.

-- Report centre: report groups form a tree (ParentGroupId NULL = top); texts per language.
CREATE TABLE BoRepGroup (
    GroupId             integer      NOT NULL PRIMARY KEY,
    ParentGroupId       integer      REFERENCES BoRepGroup,
    ScreenCode          integer,
    FunctionId          integer,
    DisplaySeq          integer      NOT NULL DEFAULT 0,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE BoRepGroupDesc (
    GroupId             integer      NOT NULL REFERENCES BoRepGroup,
    MsgLangId           integer      NOT NULL,
    StrValue            varchar(100),
    PRIMARY KEY (GroupId, MsgLangId)
);

-- Reports. RepTypeCode 'CR' = Crystal report (ReportFileName = the .rpt file in ReportDir),
-- 'LP' = line-printer report (ReportFileName = the XQueryMap id of the statement giving its
-- lines). ReportSelCritModule = the selection screen class (in Fendelor.exe) the report centre shows.
CREATE TABLE BoRepDef (
    ReportId            integer      NOT NULL PRIMARY KEY,
    ReportCode          varchar(20)  NOT NULL UNIQUE,
    ReportFileName      varchar(200),
    ReportFunctionId    integer,
    GroupId             integer      REFERENCES BoRepGroup,
    ReportSelCritModule varchar(200),
    ReportSelCritOptie  varchar(50),
    ReportSelCritCode   integer,
    ReportDisplaySeq    integer      NOT NULL DEFAULT 0,
    RepTypeCode         varchar(2)   NOT NULL DEFAULT 'CR',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE BoRepDefDesc (
    ReportId            integer      NOT NULL REFERENCES BoRepDef,
    MsgLangId           integer      NOT NULL,
    StrValue            varchar(100),
    DescLong            varchar(400),
    PRIMARY KEY (ReportId, MsgLangId)
);
-- Pieces of a Crystal selection formula; @@Name@@ stands for the value the screen fills in.
CREATE TABLE BoRepSelCrit (
    ReportId            integer      NOT NULL REFERENCES BoRepDef,
    SelCritSequence     integer      NOT NULL,
    SelCritStrPart      varchar(400) NOT NULL,
    PRIMARY KEY (ReportId, SelCritSequence)
);
CREATE TABLE BoRepParam (
    ReportId            integer      NOT NULL REFERENCES BoRepDef,
    ParamSequence       integer      NOT NULL,
    ParamName           varchar(50)  NOT NULL,
    ParamValue          varchar(200),
    PRIMARY KEY (ReportId, ParamSequence)
);

-- Articles.
CREATE TABLE Brand (
    BrandId             integer      NOT NULL PRIMARY KEY,
    BrandCode           varchar(10)  NOT NULL,
    BrandName           varchar(60)  NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE Model (
    ModelId             integer      NOT NULL PRIMARY KEY,
    BrandId             integer      NOT NULL REFERENCES Brand,
    ModelName           varchar(60)  NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE MdseLevel (
    MdseLevelId         integer      NOT NULL PRIMARY KEY,
    AllowFlashSales     char(1)      NOT NULL DEFAULT 'F',
    NrOfCodeChars       integer      NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
-- Merchandise structure (article groups): a tree of levels; MdseNumber is the full code.
CREATE TABLE MdseStructure (
    MdseId              integer      NOT NULL PRIMARY KEY,
    MdseNumber          varchar(20)  NOT NULL UNIQUE,
    MdseLevelId         integer      NOT NULL REFERENCES MdseLevel,
    ParentId            integer      REFERENCES MdseStructure,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE MdseStructureDesc (
    MdseId              integer      NOT NULL REFERENCES MdseStructure,
    LanguageId          integer      NOT NULL,
    MdseDesc            varchar(100),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (MdseId, LanguageId)
);
CREATE TABLE Item (
    ItemId              integer      NOT NULL PRIMARY KEY,
    ItemCode            varchar(30)  NOT NULL,
    ModelId             integer      NOT NULL REFERENCES Model,
    MdseId              integer      NOT NULL REFERENCES MdseStructure,
    ItemDesc            varchar(100),
    IsTrackable         char(1)      NOT NULL DEFAULT 'F',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
-- Characteristic types (size, colour, series ...); ForItemLookup 'T' = the one the article
-- selector offers.
CREATE TABLE CharType (
    CharTypeId          integer      NOT NULL PRIMARY KEY,
    ForItemLookup       char(1)      NOT NULL DEFAULT 'F',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE CharTypeDesc (
    CharTypeId          integer      NOT NULL REFERENCES CharType,
    LanguageId          integer      NOT NULL,
    CharTypeDesc        varchar(40),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (CharTypeId, LanguageId)
);
-- The char types of an item, in Sequence (1 = size, the columns of the matrix; 2 = colour, its tabs).
CREATE TABLE ItemCharType (
    ItemId              integer      NOT NULL REFERENCES Item,
    CharTypeId          integer      NOT NULL REFERENCES CharType,
    Sequence            integer      NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (ItemId, CharTypeId)
);
CREATE TABLE CharRefValue (
    CharRefValueId      integer      NOT NULL PRIMARY KEY,
    CharTypeId          integer      NOT NULL REFERENCES CharType,
    CharValue           varchar(40)  NOT NULL,
    Sequence            integer      NOT NULL DEFAULT 0,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE Sku (
    SkuId               integer      NOT NULL PRIMARY KEY,
    ItemId              integer      NOT NULL REFERENCES Item,
    SkuDesc             varchar(100),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE SkuCharValue (
    SkuId               integer      NOT NULL REFERENCES Sku,
    CharRefValueId      integer      NOT NULL REFERENCES CharRefValue,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (SkuId, CharRefValueId)
);
-- The numbers a SKU is known by (article numbers, bar codes); PreferredSkuAliasId names the one shown.
CREATE TABLE SkuSerial (
    SkuSerialId         integer      NOT NULL PRIMARY KEY,
    SkuId               integer      NOT NULL REFERENCES Sku,
    PreferredSkuAliasId integer,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE SkuAlias (
    SkuAliasId          integer      NOT NULL PRIMARY KEY,
    SkuSerialId         integer      NOT NULL REFERENCES SkuSerial,
    SkuNumber           varchar(40)  NOT NULL UNIQUE,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE SkuPrice (
    SkuId               integer      NOT NULL REFERENCES Sku,
    StoreId             integer      NOT NULL,
    SellingPrice        numeric(19,4) NOT NULL,
    DiscountPrice       numeric(19,4),
    DiscountFrom        timestamp,
    PRIMARY KEY (SkuId, StoreId)
);
CREATE TABLE SkuImage (
    SkuId               integer      NOT NULL PRIMARY KEY REFERENCES Sku,
    ItemId              integer      NOT NULL,
    Image               varchar(200),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
-- Stock: depots of a store (IsSalesFloor 'T' = the shop, 'F' = the stock room).
CREATE TABLE StorageDepot (
    StorageDepotId      integer      NOT NULL PRIMARY KEY,
    StoreId             integer      NOT NULL,
    StorageDepotDesc    varchar(60),
    IsSalesFloor        char(1)      NOT NULL DEFAULT 'T',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE SkuInStock (
    SkuInStockId        integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    StorageDepotId      integer      NOT NULL REFERENCES StorageDepot,
    SkuId               integer      NOT NULL REFERENCES Sku,
    InStockAmt          integer      NOT NULL DEFAULT 0,
    OnOrderAmt          integer      NOT NULL DEFAULT 0,
    SoldAmt             integer      NOT NULL DEFAULT 0,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    UNIQUE (StorageDepotId, SkuId)
);

-- Statuses of the documents (inventories, inventory blocks ...); IconCode names the icon the
-- screens show. StatusGroup: which statuses a selection list or document type offers.
CREATE TABLE Status (
    StatusId            integer      NOT NULL PRIMARY KEY,
    StatusSystemCode    varchar(40)  NOT NULL UNIQUE,
    IconCode            varchar(40),
    Sequence            integer      NOT NULL DEFAULT 0,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE StatusGroup (
    StatusGroupCode     varchar(30)  NOT NULL,
    StatusId            integer      NOT NULL REFERENCES Status,
    IsCorrection        char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (StatusGroupCode, StatusId)
);
CREATE TABLE StatusDesc (
    StatusId            integer      NOT NULL REFERENCES Status,
    LanguageId          integer      NOT NULL,
    StatusDesc          varchar(60),
    PRIMARY KEY (StatusId, LanguageId)
);
-- Status history of any document (EntityType = the status group code).
CREATE TABLE TransactionStatus (
    TransactionStatusId integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    EntityType          varchar(20)  NOT NULL,
    EntityId            integer      NOT NULL,
    StatusId            integer      NOT NULL REFERENCES Status,
    EmployeeId          integer,
    StatusDate          timestamp    NOT NULL DEFAULT LOCALTIMESTAMP,
    Remark              varchar(400)
);

-- Inventories: an inventory is counted in blocks (one scan session or counting sheet each);
-- its selections name the SKUs that should be counted.
CREATE TABLE InventoryReason (
    InventoryReasonId         integer      NOT NULL PRIMARY KEY,
    InventoryReasonSystemCode varchar(30)  NOT NULL UNIQUE,
    IsDeleted                 char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE InventoryReasonDesc (
    InventoryReasonId   integer      NOT NULL REFERENCES InventoryReason,
    LanguageId          integer      NOT NULL,
    InventoryReasonDesc varchar(60),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (InventoryReasonId, LanguageId)
);
CREATE TABLE Inventory (
    InventoryId         integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    InventoryNr         integer      NOT NULL,
    StatusId            integer      NOT NULL REFERENCES Status,
    InventoryDesc       varchar(100),
    CreationDate        timestamp    NOT NULL DEFAULT LOCALTIMESTAMP,
    IsForInfoOnly       char(1)      NOT NULL DEFAULT 'F',
    UserIdManager       integer,
    InventoryReasonId   integer      REFERENCES InventoryReason,
    CurrentStoreId      integer      NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE InventoryBlock (
    InventoryBlockId    integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    InventoryId         integer      NOT NULL REFERENCES Inventory,
    InventoryBlockNr    integer      NOT NULL,
    StatusId            integer      NOT NULL REFERENCES Status,
    EntryDate           timestamp,
    InventoryBlockDesc  varchar(100),
    UserId              integer,
    OriginalStoreCode   varchar(10),
    OriginalBlockNr     integer,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    UNIQUE (InventoryId, InventoryBlockNr)
);
-- Unknown scanned numbers (no SKU): kept with the count so they can be resolved later.
CREATE TABLE UnknownSku (
    UnknownSkuId        integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    SkuNumber           varchar(40)  NOT NULL,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE InventoryBlockSku (
    InventoryBlockSkuId integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    InventoryBlockId    integer      NOT NULL REFERENCES InventoryBlock,
    DateCounted         timestamp    NOT NULL DEFAULT LOCALTIMESTAMP,
    AmtCounted          integer      NOT NULL,
    SkuSerialId         integer      REFERENCES SkuSerial,
    UnknownSkuId        integer      REFERENCES UnknownSku,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE InventorySelection (
    InventorySelectionId integer     GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    InventorySelectionNr integer     NOT NULL,
    InventoryId         integer      NOT NULL REFERENCES Inventory,
    BrandName           varchar(60),
    ModelName           varchar(60),
    MdseId              integer,
    CharTypeId1         integer,
    CharRefValue1       varchar(40),
    CharTypeId2         integer,
    CharRefValue2       varchar(40),
    CharTypeId3         integer,
    CharRefValue3       varchar(40),
    CharTypeId4         integer,
    CharRefValue4       varchar(40),
    Include0Stock       char(1)      NOT NULL DEFAULT 'F',
    RefreshDate         timestamp,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE InventorySelectionSku (
    InventorySelectionSkuId integer  GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    InventorySelectionId integer     NOT NULL REFERENCES InventorySelection,
    InventoryId         integer      NOT NULL REFERENCES Inventory,
    InStockAmt          integer      NOT NULL DEFAULT 0,
    SkuSerialId         integer      REFERENCES SkuSerial,
    UnknownSkuId        integer      REFERENCES UnknownSku,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);

-- Labels: print groups (a printer queue or spool directory each), label types, labels.
CREATE TABLE PrintGroup (
    PrintGroupId        integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    SystemCode          varchar(30)  NOT NULL,
    ExternalCode        varchar(30),
    PrintSpoolDir       varchar(200),
    PrintQueue          varchar(200),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE PrintGroupDesc (
    PrintGroupId        integer      NOT NULL REFERENCES PrintGroup,
    LanguageId          integer      NOT NULL,
    PrintGroupDesc      varchar(60),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (PrintGroupId, LanguageId)
);
CREATE TABLE LabelType (
    LabelTypeId         integer      NOT NULL PRIMARY KEY,
    SystemCode          varchar(30)  NOT NULL,
    ExternalCode        varchar(30),
    IsPromotionLabel    char(1)      NOT NULL DEFAULT 'F',
    PrintGroupId        integer      REFERENCES PrintGroup,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE LabelTypeDesc (
    LabelTypeId         integer      NOT NULL REFERENCES LabelType,
    LanguageId          integer      NOT NULL,
    LabelTypeDesc       varchar(60),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (LabelTypeId, LanguageId)
);
CREATE TABLE Label (
    LabelId             integer      NOT NULL PRIMARY KEY,
    LabelCode           varchar(30)  NOT NULL,
    LabelDesc           varchar(60),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE LabelSet (
    LabelSetId          integer      NOT NULL PRIMARY KEY,
    LabelSetCode        varchar(30)  NOT NULL,
    LabelSetDesc        varchar(60),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE LabelSetLabel (
    LabelSetId          integer      NOT NULL REFERENCES LabelSet,
    LabelTypeId         integer      NOT NULL REFERENCES LabelType,
    LabelId             integer      NOT NULL REFERENCES Label,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (LabelSetId, LabelTypeId)
);
CREATE TABLE ItemLabelSet (
    ItemId              integer      NOT NULL REFERENCES Item,
    LabelSetId          integer      NOT NULL REFERENCES LabelSet,
    IsDefaultLabelSet   char(1)      NOT NULL DEFAULT 'F',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (ItemId, LabelSetId)
);
CREATE TABLE PrintJob (
    PrintJobId          integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    PrintJobGuid        uuid         NOT NULL DEFAULT gen_random_uuid(),
    PrintJobEmployee    integer,
    PrintJobCreateTime  timestamp    NOT NULL DEFAULT LOCALTIMESTAMP,
    PrintJobDesc        varchar(100),
    PrintJobAutorelease char(1)      NOT NULL DEFAULT 'F',
    PrintGroupId        integer      REFERENCES PrintGroup,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE PrintJobLine (
    PrintJobId          integer      NOT NULL REFERENCES PrintJob,
    LineSequence        integer      NOT NULL,
    SkuSerialId         integer      NOT NULL REFERENCES SkuSerial,
    PrintAmt            integer      NOT NULL DEFAULT 1,
    IsPrinted           char(1)      NOT NULL DEFAULT 'F',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (PrintJobId, LineSequence)
);
-- The default values every label of a print job carries, per language (DlField, key in lower case).
CREATE TABLE Field (
    KeyStr              varchar(40)  NOT NULL,
    LanguageId          integer      NOT NULL,
    ValueStr            varchar(200),
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    PRIMARY KEY (KeyStr, LanguageId)
);
-- Sort order of printed lists per entity type (sales replenishment: 'SalesRepl').
CREATE TABLE PrintSequenceField (
    EntityType          varchar(20)  NOT NULL,
    FieldName           varchar(40)  NOT NULL,
    LanguageId          integer      NOT NULL,
    FieldDescription    varchar(60),
    PRIMARY KEY (EntityType, FieldName, LanguageId)
);
CREATE TABLE PrintSequence (
    PrintSequenceId     integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    EntityType          varchar(20)  NOT NULL,
    FieldName           varchar(40)  NOT NULL,
    Sequence            integer      NOT NULL,
    IsIncluded          char(1)      NOT NULL DEFAULT 'T',
    SortDirection       char(1)      NOT NULL DEFAULT 'A',
    IsDeleted           char(1)      NOT NULL DEFAULT 'F',
    UNIQUE (EntityType, FieldName)
);

-- The scan correction screen keeps its decision per header line apart from the session
-- status (which Scan2Bo's queries set for all lines at once): 4 put back, 34 approved,
-- 35 corrected; and the user's remark.
ALTER TABLE Scan2Bo ADD COLUMN CorrectionStatus integer, ADD COLUMN Remark varchar(255);
