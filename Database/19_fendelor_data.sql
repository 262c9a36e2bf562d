-- Start data for StoreMan: languages, the function tree, two roles, two employees, one store
-- with the parameter naming it, the compatible program versions and the business options.
--   beheer / storeman : role 1 "Beheerder", every function.
--   kassa  / kassa    : role 2 "Verkoper", every function except 4 (log on: so it cannot log on) and
--                       the settings (20, 600, 610, 620).
-- Passwords are stored as UserEncryption.WWWEncrypt(LogName, password) gives them.

INSERT INTO Language (LanguageId, Description, IsUILanguage) VALUES
    (1043, 'Nederlands', 'T'), (1033, 'English', 'T'), (1036, 'Français', 'F'),
    (1031, 'Deutsch', 'F'), (3082, 'Español', 'F');

INSERT INTO FunctionGroup (FunctionGroupId, FunctionGroupParentId) VALUES
    (1, NULL), (2, NULL), (3, NULL), (31, 3), (32, 3), (33, 3), (4, NULL), (5, NULL), (6, NULL), (7, NULL), (8, NULL);

INSERT INTO FunctionGroupDesc (FunctionGroupId, LanguageId, StrValue) VALUES
    (1, 1043, 'Algemeen'), (1, 1033, 'General'),
    (2, 1043, 'Informatie'), (2, 1033, 'Information'),
    (3, 1043, 'Goederenstroom'), (3, 1033, 'Goods flow'),
    (31, 1043, 'Interne ontvangsten'), (31, 1033, 'Internal receipts'),
    (32, 1043, 'Interne verzendingen'), (32, 1033, 'Internal shipments'),
    (33, 1043, 'Externe ontvangsten'), (33, 1033, 'External receipts'),
    (4, 1043, 'Inventarisatie'), (4, 1033, 'Inventory'),
    (5, 1043, 'Terminal'), (5, 1033, 'Terminal'),
    (6, 1043, 'Instellingen'), (6, 1033, 'Settings'),
    (7, 1043, 'Venster'), (7, 1033, 'Window'),
    (8, 1043, 'Help'), (8, 1033, 'Help');

-- Every id of SecurityCache.SecurityFunctions, in its group.
CREATE TEMPORARY TABLE f (FunctionId integer, FunctionGroupId integer, Nl varchar(100), En varchar(100));
INSERT INTO f VALUES
    (4, 1, 'Aanmelden', 'Log on'), (5, 1, 'Wachtwoord wijzigen', 'Change password'),
    (6, 1, 'Afmelden', 'Log off'), (10, 1, 'Schermen herstellen', 'Reset screens'),
    (210, 1, 'Programma afsluiten', 'Close program'), (220, 1, 'Code genereren', 'Generate code'),
    (7, 2, 'Voorraad', 'Stock'), (9, 2, 'Info', 'Info'), (200, 2, 'Voorraadinformatie', 'Stock information'),
    (202, 2, 'Voorraadkenmerken', 'Stock characteristics'), (230, 2, 'Aanvuloverzicht verkopen', 'Sales replenishment'),
    (500, 2, 'Rapportencentrum', 'Report centre'), (530, 2, 'Artikel zoeken', 'Search article'),
    (300, 31, 'Interne ontvangst', 'Internal receipt'), (313, 31, 'Ontvangst in de wacht', 'Receipt on hold'),
    (314, 31, 'Nieuwe ontvangst', 'New receipt'), (315, 31, 'Ontvangsten beheren', 'Manage receipts'),
    (3180, 31, 'Ontvangst afsluiten met restant', 'Close receipt with remainder'),
    (3182, 31, 'Restant pakbon verwijderen', 'Remove packing slip remainder'),
    (310, 3, 'Correctie', 'Correction'),
    (316, 32, 'Interne verzending', 'Internal shipment'), (317, 32, 'Verzending in de wacht', 'Shipment on hold'),
    (318, 32, 'Nieuwe verzending', 'New shipment'), (319, 32, 'Verzendingen beheren', 'Manage shipments'),
    (3190, 32, 'Verzending afsluiten met restant', 'Close shipment with remainder'),
    (3192, 32, 'Restant opdracht verwijderen', 'Remove order remainder'),
    (320, 33, 'Externe ontvangst', 'External receipt'), (322, 33, 'Externe ontvangst in de wacht', 'External receipt on hold'),
    (323, 33, 'Nieuwe externe ontvangst', 'New external receipt'), (324, 33, 'Externe ontvangsten beheren', 'Manage external receipts'),
    (3240, 33, 'Externe ontvangst afsluiten met restant', 'Close external receipt with remainder'),
    (3242, 33, 'Restant order verwijderen', 'Remove order remainder'),
    (350, 4, 'Nieuwe selectie', 'New selection'), (352, 4, 'Blokken definiëren', 'Define blocks'),
    (354, 4, 'Blokken parkeren', 'Park blocks'), (356, 4, 'Blokken annuleren', 'Cancel blocks'),
    (358, 4, 'Inventarisatie annuleren', 'Cancel inventory'), (360, 4, 'Inventarisatie gereed', 'Inventory ready'),
    (400, 4, 'Inventarisatie', 'Inventory'), (450, 4, 'Correcties toestaan', 'Allow corrections'),
    (8, 5, 'Terminal', 'Terminal'), (910, 5, 'Scanoverzicht', 'Scan overview'), (920, 5, 'Scancorrectie', 'Scan correction'),
    (930, 5, 'Communicatie', 'Communication'), (940, 5, 'NavScan beheren', 'Manage NavScan'),
    (20, 6, 'Instellingen', 'Settings'), (600, 6, 'Bedrijfsopties', 'Business options'),
    (610, 6, 'Gebruikers', 'Users'), (620, 6, 'Rollen', 'Roles'),
    (22, 7, 'Venster', 'Window'), (700, 7, 'Trapsgewijs', 'Cascade'), (710, 7, 'Pictogrammen schikken', 'Arrange icons'),
    (720, 7, 'Naast elkaar', 'Tile'), (730, 7, 'Wisselen', 'Switch'), (740, 7, 'Afdrukken', 'Print'), (750, 7, 'Status', 'Status'),
    (24, 8, 'Help', 'Help'), (800, 8, 'Over', 'About'), (810, 8, 'Schermnamen', 'Screen names');

INSERT INTO BoFunction (FunctionId, FunctionGroupId) SELECT FunctionId, FunctionGroupId FROM f;
INSERT INTO BoFunctionDesc (FunctionId, LanguageId, StrValue)
    SELECT FunctionId, 1043, Nl FROM f UNION ALL SELECT FunctionId, 1033, En FROM f;

INSERT INTO BoRole (RoleId) VALUES (1), (2);
INSERT INTO BoRoleDesc (RoleId, LanguageId, StrValue) VALUES
    (1, 1043, 'Beheerder'), (1, 1033, 'Administrator'), (2, 1043, 'Verkoper'), (2, 1033, 'Sales');
INSERT INTO BoRoleFunction (FunctionId, RoleId) SELECT FunctionId, 1 FROM f;
INSERT INTO BoRoleFunction (FunctionId, RoleId) SELECT FunctionId, 2 FROM f WHERE FunctionId NOT IN (4, 20, 600, 610, 620);
DROP TABLE f;

INSERT INTO BoEmployee (EmployeeId, LastName, FirstName, LogName, Password, MsgLangId) VALUES
    (1, 'Beheer', 'StoreMan', 'beheer', '27DF8188AEB485AD2CB4A5DF670C', 1043),
    (2, 'Kassa', 'Verkoop', 'kassa', '9CBEB54BF00AB93E08DF74', 1043);
INSERT INTO BoJob (EmployeeId, RoleId) VALUES (1, 1), (2, 2);

INSERT INTO Store (StoreId, StoreNumber, StoreName, StoreEmailAddress) VALUES
    (1, '1', 'Filiaal Centrum', 'filiaal001@storeman.invalid'), (2, '2', 'Filiaal Noord', 'filiaal002@storeman.invalid');
INSERT INTO OESI_Param (ParamName, DataType, IsSystem, DefaultValue, ParamValue, OesiParamDesc) VALUES
    ('StoreId', 'INT', 'T', NULL, '1', 'Current store (Store.StoreId)');

-- Application version 0.0.0.0: the programs carry no version attributes.
INSERT INTO DbVersion (DbVersion) VALUES ('1.0');
INSERT INTO ProgramCompatibility (ProgramName, AppVersion, DbVersion) VALUES
    (NULL, '0.0.0.0', '1.0'), ('Scan2Bo', '0.0.0.0', '1.0'), ('Scan2BoPostProc', '0.0.0.0', '1.0');

-- StoreManInst treats the option at Sequence + 1 after an AutoTransmit option as its sub-option.
INSERT INTO BusOption (BusOptionId, BusOptionSystemCode, BusValueType, BusOptionValue, BusOptionDefaultValue, Indent, Sequence) VALUES
    (1, 'AutoTransmitIR', 'TRUE_FALSE_DT', 'F', 'F', 'F', 10),
    (2, 'AutoTransmitIS', 'TRUE_FALSE_DT', 'F', 'F', 'F', 20),
    (3, 'AutoTransmitER', 'TRUE_FALSE_DT', 'F', 'F', 'F', 30),
    (4, 'AutoTransmitERWithOrder', 'TRUE_FALSE_DT', 'F', 'F', 'T', 31),
    (5, 'ShowToStore', 'TRUE_FALSE_DT', 'F', 'F', 'F', 40),
    (6, 'RecvShipCorrAllowed', 'TRUE_FALSE_DT', 'T', 'T', 'F', 50),
    (7, 'RoleManagementAllowed', 'TRUE_FALSE_DT', 'T', 'T', 'F', 60);
INSERT INTO BusOptionDesc (BusOptionId, LanguageId, BusOptionDescr) VALUES
    (1, 1043, 'Interne ontvangsten automatisch verwerken'), (1, 1033, 'Process internal receipts automatically'),
    (2, 1043, 'Interne verzendingen automatisch verwerken'), (2, 1033, 'Process internal shipments automatically'),
    (3, 1043, 'Externe ontvangsten automatisch verwerken'), (3, 1033, 'Process external receipts automatically'),
    (4, 1043, 'Alleen met order'), (4, 1033, 'Only with an order'),
    (5, 1043, 'Bestemmingsfiliaal tonen'), (5, 1033, 'Show the target store'),
    (6, 1043, 'Correcties bij ontvangst en verzending toestaan'), (6, 1033, 'Allow corrections on receipt and shipment'),
    (7, 1043, 'Rollenbeheer toestaan'), (7, 1033, 'Allow role management');
