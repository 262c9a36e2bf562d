-- Scan2Bo: the lines imported from handheld scan files (Scan2Bo.exe), their statuses and message
-- codes, the error messages of the import, and the export queue of lines the store can't process
-- (ExportSession*). Conventions: see Database/README.md.

-- Processing status of a Scan2Bo line. Waiting: being imported; new: imported, to be processed;
-- Retry Later / Retry Never: the user's answer for transfers that are not processed automatically;
-- Completed: booked by the post-processor (query 1270), which leaves a transfer it can't book at
-- Retry Later with its error number for the scan correction.
CREATE TABLE Scan2BoStatus (
    Scan2BoStatusId     integer      NOT NULL PRIMARY KEY,
    StatusSystemCode    varchar(30)  NOT NULL UNIQUE,
    StatusDesc          varchar(60)  NOT NULL
);
INSERT INTO Scan2BoStatus (Scan2BoStatusId, StatusSystemCode, StatusDesc) VALUES
    (1, 'Waiting', 'Wordt ingelezen'),
    (2, 'new', 'Nieuw'),
    (3, 'Retry Later', 'Later verwerken'),
    (4, 'Retry Never', 'Niet verwerken'),
    (5, 'In Progress', 'In behandeling'),
    (6, 'Completed', 'Verwerkt'),
    (7, 'Rejected', 'Afgekeurd');

-- The message code of a Scan2Bo line: session start/end, the transaction headers and the article line.
CREATE TABLE ScanMessageCode (
    ScanMessageCodeId     integer     NOT NULL PRIMARY KEY,
    ScanMessageCode       varchar(2)  NOT NULL UNIQUE,
    ScanMessageSystemCode varchar(30) NOT NULL,
    IsDeleted             char(1)     NOT NULL DEFAULT 'F'
);
CREATE TABLE ScanMessageCodeDesc (
    ScanMessageCodeDescId integer     NOT NULL PRIMARY KEY,
    ScanMessageCodeId     integer     NOT NULL REFERENCES ScanMessageCode,
    LanguageId            integer     NOT NULL,
    ScanMessageCodeDesc   varchar(60) NOT NULL,
    UNIQUE (ScanMessageCodeId, LanguageId)
);
INSERT INTO ScanMessageCode (ScanMessageCodeId, ScanMessageCode, ScanMessageSystemCode) VALUES
    (1, 'SS', 'SessionStart'),
    (2, 'SE', 'SessionEnd'),
    (3, 'F', 'StoreTransferSent'),
    (4, 'J', 'StoreTransferReceived'),
    (5, 'O', 'ExternalReceipt'),
    (6, 'I', 'InventoryBlock'),
    (7, 'A', 'Article');
INSERT INTO ScanMessageCodeDesc (ScanMessageCodeDescId, ScanMessageCodeId, LanguageId, ScanMessageCodeDesc) VALUES
    (1, 1, 1043, 'Sessie begin'),                 (2, 1, 1033, 'Session start'),
    (3, 2, 1043, 'Sessie einde'),                 (4, 2, 1033, 'Session end'),
    (5, 3, 1043, 'Filiaaltransactie verzenden'),  (6, 3, 1033, 'Store transfer sent'),
    (7, 4, 1043, 'Filiaaltransactie ontvangen'),  (8, 4, 1033, 'Store transfer received'),
    (9, 5, 1043, 'Externe ontvangst'),            (10, 5, 1033, 'External receipt'),
    (11, 6, 1043, 'Inventarisatieblok'),          (12, 6, 1033, 'Inventory block'),
    (13, 7, 1043, 'Artikel'),                     (14, 7, 1033, 'Article');

-- Errors of the import (MessageNo by system code, text per language).
CREATE TABLE Scan2BoMessage (
    MessageNo           integer      NOT NULL PRIMARY KEY,
    MsgSystemCode       varchar(30)  NOT NULL UNIQUE,
    IsDeleted           char(1)      NOT NULL DEFAULT 'F'
);
CREATE TABLE Scan2BoMessageTxt (
    MessageNo           integer      NOT NULL REFERENCES Scan2BoMessage,
    LanguageId          integer      NOT NULL,
    MessageText         varchar(255) NOT NULL,
    PRIMARY KEY (MessageNo, LanguageId)
);
INSERT INTO Scan2BoMessage (MessageNo, MsgSystemCode) VALUES
    (1, 'GeenU_regel'), (2, 'GeenQ_regel'), (3, 'GeenC_regel'), (4, 'GeenS_regel'), (5, 'GeenVS_regel'),
    (6, 'VersieFout'), (7, 'RegellengteFout'), (8, 'OnbekendeMsgCode'), (9, 'OngeldigeMsgCode'),
    (10, 'OngeldigeDatum'), (11, 'VeldNietNumeriek'), (12, 'VoorAnderFiliaal');
INSERT INTO Scan2BoMessageTxt (MessageNo, LanguageId, MessageText) VALUES
    (1, 1043, 'Het bestand begint niet met een U-regel'),     (1, 1033, 'The file does not start with a U line'),
    (2, 1043, 'Transactie zonder voorafgaande Q-regel'),      (2, 1033, 'Transaction without a preceding Q line'),
    (3, 1043, 'Het bestand begint niet met een C-regel'),     (3, 1033, 'The file does not start with a C line'),
    (4, 1043, 'Sessie zonder S-regel (serienummer)'),         (4, 1033, 'Session without an S line (serial number)'),
    (5, 1043, 'Het bestand begint niet met een VS-regel'),    (5, 1033, 'The file does not start with a VS line'),
    (6, 1043, 'Onjuiste versie van het scanbestand'),         (6, 1033, 'Wrong version of the scan file'),
    (7, 1043, 'Onjuiste regellengte'),                        (7, 1033, 'Wrong line length'),
    (8, 1043, 'Onbekende berichtcode'),                       (8, 1033, 'Unknown message code'),
    (9, 1043, 'Ongeldige berichtcode'),                       (9, 1033, 'Invalid message code'),
    (10, 1043, 'Ongeldige datum'),                            (10, 1033, 'Invalid date'),
    (11, 1043, 'Veld is niet numeriek'),                      (11, 1033, 'Field is not numeric'),
    (12, 1043, 'Opdracht voor een ander filiaal'),            (12, 1033, 'Order for another store');

-- One row per scanned line. SessionId: the Scan2BoId of the session's SS line (every line of a
-- session carries it). The M_ columns hold the line's fields as read from the file.
CREATE TABLE Scan2Bo (
    Scan2BoId            integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    SessionId            integer      NOT NULL,
    ScanMessageCodeId    integer      NOT NULL REFERENCES ScanMessageCode,
    SessionSerialNumber  varchar(60)  NOT NULL,
    RecordSequenceNumber integer      NOT NULL,
    ProcessingStatus     integer      NOT NULL REFERENCES Scan2BoStatus,
    ErrorNumber          integer      NULL,
    M_ScanDateTime       timestamp    NULL,
    M_TransactionDate    timestamp    NULL,
    M_SourceStoreNr      varchar(10)  NULL,
    M_TargetStoreNr      varchar(10)  NULL,
    M_ReceivingStoreNr   varchar(10)  NULL,
    M_Employee           varchar(10)  NULL,
    M_ScanCode           varchar(40)  NULL,
    M_Amount             integer      NULL,
    M_Other              varchar(255) NULL,
    InsertionDate        timestamp    NOT NULL DEFAULT LOCALTIMESTAMP,
    ProcessingDate       timestamp    NULL,
    IsDeleted            char(1)      NOT NULL DEFAULT 'F'
);
CREATE INDEX Scan2Bo_SessionId ON Scan2Bo (SessionId);
CREATE INDEX Scan2Bo_SessionSerialNumber ON Scan2Bo (SessionSerialNumber);

-- The transaction header (F, J, O, I line) each line belongs to: a header itself, or for an
-- article line the last header before it in its session.
CREATE VIEW Scan2BoLineHeader AS
SELECT s.Scan2BoId, s.SessionId,
       CASE WHEN c.ScanMessageCode IN ('F', 'J', 'O', 'I') THEN s.Scan2BoId
            WHEN c.ScanMessageCode = 'A' THEN
                (SELECT max(h.Scan2BoId) FROM Scan2Bo h JOIN ScanMessageCode hc ON hc.ScanMessageCodeId = h.ScanMessageCodeId
                 WHERE h.SessionId = s.SessionId AND h.Scan2BoId < s.Scan2BoId AND hc.ScanMessageCode IN ('F', 'J', 'O', 'I'))
       END AS HeaderId
FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId;

-- Export queue ("Scan to Back Office"): blocks of a scan file that this store can't process, kept
-- as text lines in the MobileX layout, with their status (Waiting, completed, Has Errors) and a log.
CREATE TABLE ExportSession (
    ExportSessionId      integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    SessionSerialNumber  varchar(60)  NOT NULL,
    StatusSystemCode     varchar(30)  NOT NULL,
    InsertionDate        timestamp    NOT NULL DEFAULT LOCALTIMESTAMP,
    ChangeDate           timestamp    NULL
);
CREATE TABLE ExportSessionTxt (
    ExportSessionTxtId   integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    ExportSessionId      integer      NOT NULL REFERENCES ExportSession ON DELETE CASCADE,
    Txt                  varchar(255) NOT NULL
);
-- No foreign keys: the log is written on its own connection, also for export sessions not yet
-- committed, and with -1 (stored as NULL) where there is no session.
CREATE TABLE ExportSessionLog (
    ExportSessionLogId   integer      GENERATED BY DEFAULT AS IDENTITY PRIMARY KEY,
    ExportSessionId      integer      NULL,
    Scan2BoSessionId     integer      NULL,
    MessageNo            integer      NULL,
    LogText              varchar(1000) NULL,
    LogDate              timestamp    NOT NULL DEFAULT LOCALTIMESTAMP
);
