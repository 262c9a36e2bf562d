-- Start data of the screens that Fendelor's menus open (tables: 40_screens_schema.sql).
-- Part 1 is what the screens need to work: the reports they print, statuses, inventory reasons,
-- merchandise levels, the print groups and label types.
-- Part 2 is SAMPLE data (to show something): a few brands, models, items, SKUs with stock and
-- prices, and one scan session awaiting correction. A real database holds its own articles.

-- ===== Part 1: start data =====

-- Report centre: two groups; the reports the screens print by code hang in no group.
INSERT INTO BoRepGroup (GroupId, ParentGroupId, ScreenCode, FunctionId, DisplaySeq) VALUES
    (1, NULL, 500, 500, 1), (2, NULL, 500, 500, 2), (3, 2, 500, 500, 1);
INSERT INTO BoRepGroupDesc (GroupId, MsgLangId, StrValue) VALUES
    (1, 1043, 'Medewerkers'), (1, 1033, 'Employees'),
    (2, 1043, 'Terminal'), (2, 1033, 'Terminal'),
    (3, 1043, 'Scans'), (3, 1033, 'Scans');

-- RepTypeCode CR: ReportFileName is the .rpt file in the ReportDir setting; LP: the XQueryMap id
-- (8001-8099) whose rows are the lines.
INSERT INTO BoRepDef (ReportId, ReportCode, ReportFileName, ReportFunctionId, GroupId, ReportSelCritModule, ReportDisplaySeq, RepTypeCode) VALUES
    (1, 'CREmployee', 'Werknemers.rpt', 500, 1, 'StoreManApp.PresentationLayer.SelCritUIEmployee', 1, 'CR'),
    (2, 'LPEmployee', '8001', 500, 1, 'StoreManApp.PresentationLayer.SelCritUIBase', 2, 'LP'),
    (3, 'ScanDetail', 'ScanOverzichtDetail.rpt', 910, NULL, NULL, 1, 'CR'),
    (4, 'ScanNoDet', 'ScanOverzicht.rpt', 910, NULL, NULL, 2, 'CR'),
    (5, 'LPRep2', '8002', 910, NULL, NULL, 3, 'LP'),
    (6, 'CRS2BPutBk', 'ScanTerugleglijst.rpt', 920, NULL, NULL, 1, 'CR'),
    (7, 'LPS2BPutBk', '8003', 920, NULL, NULL, 2, 'LP'),
    (8, 'CRSalesRpl', 'AanvulOverzicht.rpt', 230, NULL, NULL, 1, 'CR'),
    (9, 'LPSalesRpl', '8004', 230, NULL, NULL, 2, 'LP'),
    (10, 'CRScanRep', 'ScanOverzicht.rpt', 910, 3, 'StoreManApp.PresentationLayer.SelCritScanRep', 1, 'CR'),
    (12, 'InventInfo', 'Inventarisatie.rpt', 400, NULL, NULL, 1, 'CR'),
    (13, 'InvArtBlk', 'InventarisatieArtikelen.rpt', 400, NULL, NULL, 2, 'CR'),
    (14, 'InvArtPrk', 'InventarisatieArtikelen.rpt', 400, NULL, NULL, 3, 'CR'),
    (15, 'InvArtSel', 'InventarisatieArtikelen.rpt', 400, NULL, NULL, 4, 'CR'),
    (16, 'InvArtAll', 'InventarisatieArtikelen.rpt', 400, NULL, NULL, 5, 'CR'),
    (17, 'LPGtIPrt', '8005', 400, NULL, NULL, 6, 'LP');
INSERT INTO BoRepDefDesc (ReportId, MsgLangId, StrValue, DescLong) VALUES
    (1, 1043, 'Werknemers', 'Overzicht van de werknemers'), (1, 1033, 'Employees', 'List of the employees'),
    (2, 1043, 'Werknemers (bonprinter)', 'Werknemerslijst op de bonprinter'), (2, 1033, 'Employees (line printer)', 'List of the employees on the line printer'),
    (3, 1043, 'Scanoverzicht met details', NULL), (3, 1033, 'Scan overview with details', NULL),
    (4, 1043, 'Scanoverzicht', NULL), (4, 1033, 'Scan overview', NULL),
    (5, 1043, 'Scanoverzicht (bonprinter)', NULL), (5, 1033, 'Scan overview (line printer)', NULL),
    (6, 1043, 'Terugleglijst', NULL), (6, 1033, 'Put-back list', NULL),
    (7, 1043, 'Terugleglijst (bonprinter)', NULL), (7, 1033, 'Put-back list (line printer)', NULL),
    (8, 1043, 'Aanvuloverzicht verkopen', NULL), (8, 1033, 'Sales replenishment', NULL),
    (9, 1043, 'Aanvuloverzicht verkopen (bonprinter)', NULL), (9, 1033, 'Sales replenishment (line printer)', NULL),
    (10, 1043, 'Scanoverzicht', 'Scans per sessie'), (10, 1033, 'Scan overview', 'Scans per session'),
    (12, 1043, 'Inventarisatie', NULL), (12, 1033, 'Inventory', NULL),
    (13, 1043, 'Artikelen per blok', NULL), (13, 1033, 'Articles per block', NULL),
    (14, 1043, 'Artikelen geparkeerd blok', NULL), (14, 1033, 'Articles of a parked block', NULL),
    (15, 1043, 'Artikelen per selectie', NULL), (15, 1033, 'Articles per selection', NULL),
    (16, 1043, 'Alle artikelen', NULL), (16, 1033, 'All articles', NULL),
    (17, 1043, 'Telling (bonprinter)', NULL), (17, 1033, 'Count (line printer)', NULL);
-- Selection formulas: @@Name@@ is filled in by the screen.
INSERT INTO BoRepSelCrit (ReportId, SelCritSequence, SelCritStrPart) VALUES
    (1, 1, '{BoEmployee.MsgLangId} = @@LanguageId@@'),
    (1, 2, '{BoEmployee.EmployeeId} = @@EmployeeId@@'),
    (3, 1, '{ScanMessageCodeDesc.LanguageId} = @@LanguageId@@'),
    (3, 2, '{Scan2Bo.InsertionDate} >= #@@DateFrom@@#'),
    (4, 1, '{ScanMessageCodeDesc.LanguageId} = @@LanguageId@@'),
    (4, 2, '{Scan2Bo.InsertionDate} >= #@@DateFrom@@#'),
    (6, 1, '{ScanMessageCodeDesc.LanguageId} = @@LanguageId@@'),
    (8, 1, '{MdseStructureDesc.LanguageId} = @@LanguageId@@'),
    (12, 1, '{Inventory.InventoryId} = @@InventoryId@@'),
    (13, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'), (14, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'),
    (15, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'), (16, 1, '{StatusDesc.LanguageId} = @@LanguageId@@');
-- Document statuses; the inventory screens use the group SelectInventory (UI list) and the
-- groups Inventory and InventoryBlock (documents).
INSERT INTO Status (StatusId, StatusSystemCode, IconCode, Sequence) VALUES
    (1, 'New', 'New', 1), (2, 'Open', 'Open', 2), (3, 'Parked', 'Parked', 3), (4, 'Completed', 'Completed', 4),
    (5, 'Cancelled', 'Cancelled', 5), (6, 'Changed', 'Changed', 6), (7, 'Deleted', 'Deleted', 7),
    (8, 'Sent', 'Sent', 8), (9, 'Corrected', 'Corrected', 9);
INSERT INTO StatusDesc (StatusId, LanguageId, StatusDesc) VALUES
    (1, 1043, 'Nieuw'), (1, 1033, 'New'), (2, 1043, 'Open'), (2, 1033, 'Open'),
    (3, 1043, 'Geparkeerd'), (3, 1033, 'Parked'), (4, 1043, 'Afgesloten'), (4, 1033, 'Completed'),
    (5, 1043, 'Geannuleerd'), (5, 1033, 'Cancelled'), (6, 1043, 'Gewijzigd'), (6, 1033, 'Changed'),
    (7, 1043, 'Verwijderd'), (7, 1033, 'Deleted'), (8, 1043, 'Verzonden'), (8, 1033, 'Sent'),
    (9, 1043, 'Gecorrigeerd'), (9, 1033, 'Corrected');
INSERT INTO StatusGroup (StatusGroupCode, StatusId) VALUES
    ('SelectInventory', 1), ('SelectInventory', 2), ('SelectInventory', 3), ('SelectInventory', 4), ('SelectInventory', 5),
    ('SelectInventory', 6), ('SelectInventory', 7),
    ('Inventory', 1), ('Inventory', 2), ('Inventory', 4), ('Inventory', 5), ('Inventory', 6),
    ('InventoryBlock', 1), ('InventoryBlock', 2), ('InventoryBlock', 3), ('InventoryBlock', 4), ('InventoryBlock', 5),
    ('InventoryBlock', 6), ('InventoryBlock', 7);

INSERT INTO InventoryReason (InventoryReasonId, InventoryReasonSystemCode) VALUES (1, 'Periodic'), (2, 'Spot'), (3, 'Year');
INSERT INTO InventoryReasonDesc (InventoryReasonId, LanguageId, InventoryReasonDesc) VALUES
    (1, 1043, 'Periodieke telling'), (1, 1033, 'Periodic count'), (2, 1043, 'Steekproef'), (2, 1033, 'Spot check'),
    (3, 1043, 'Jaarinventarisatie'), (3, 1033, 'Year-end count');

INSERT INTO MdseLevel (MdseLevelId, NrOfCodeChars) VALUES (1, 2), (2, 2), (3, 2);

-- Char types: 1 size, 2 colour, 3 series (the one the article selector looks up).
INSERT INTO CharType (CharTypeId, ForItemLookup) VALUES (1, 'F'), (2, 'F'), (3, 'T');
INSERT INTO CharTypeDesc (CharTypeId, LanguageId, CharTypeDesc) VALUES
    (1, 1043, 'Maat'), (1, 1033, 'Size'), (2, 1043, 'Kleur'), (2, 1033, 'Colour'), (3, 1043, 'Serie'), (3, 1033, 'Series');

-- The current store's depots.
INSERT INTO StorageDepot (StorageDepotId, StoreId, StorageDepotDesc, IsSalesFloor) VALUES
    (1, 1, 'Winkel', 'T'), (2, 1, 'Magazijn', 'F');

-- Labels: one print group (spool directory) with a shelf label and a price tag.
INSERT INTO PrintGroup (SystemCode, ExternalCode, PrintSpoolDir, PrintQueue) VALUES
    ('Standard', 'STD', 'spool', NULL);
INSERT INTO PrintGroupDesc (PrintGroupId, LanguageId, PrintGroupDesc) VALUES (1, 1043, 'Standaard etiketten'), (1, 1033, 'Standard labels');
INSERT INTO LabelType (LabelTypeId, SystemCode, ExternalCode, IsPromotionLabel, PrintGroupId) VALUES
    (1, 'Shelf', 'SH', 'F', 1), (2, 'PriceTag', 'PT', 'F', 1), (3, 'Promotion', 'PR', 'T', 1);
INSERT INTO LabelTypeDesc (LabelTypeId, LanguageId, LabelTypeDesc) VALUES
    (1, 1043, 'Schapetiket'), (1, 1033, 'Shelf label'), (2, 1043, 'Prijskaartje'), (2, 1033, 'Price tag'),
    (3, 1043, 'Actie-etiket'), (3, 1033, 'Promotion label');
INSERT INTO Label (LabelId, LabelCode, LabelDesc) VALUES (1, 'SH40x20', 'Schap 40x20'), (2, 'PT30x15', 'Prijs 30x15'), (3, 'PR50x30', 'Actie 50x30');
INSERT INTO LabelSet (LabelSetId, LabelSetCode, LabelSetDesc) VALUES (1, 'Default', 'Standaard');
INSERT INTO LabelSetLabel (LabelSetId, LabelTypeId, LabelId) VALUES (1, 1, 1), (1, 2, 2), (1, 3, 3);
-- The default values on every label of a print job.
INSERT INTO Field (KeyStr, LanguageId, ValueStr) VALUES
    ('Currency', 1043, 'EUR'), ('Currency', 1033, 'EUR'), ('PriceText', 1043, 'Prijs'), ('PriceText', 1033, 'Price');

-- Sort fields of the sales replenishment list.
INSERT INTO PrintSequenceField (EntityType, FieldName, LanguageId, FieldDescription) VALUES
    ('SalesRepl', 'BrandName', 1043, 'Merk'), ('SalesRepl', 'BrandName', 1033, 'Brand'),
    ('SalesRepl', 'ModelName', 1043, 'Model'), ('SalesRepl', 'ModelName', 1033, 'Model'),
    ('SalesRepl', 'MdseNumber', 1043, 'Artikelgroep'), ('SalesRepl', 'MdseNumber', 1033, 'Article group'),
    ('SalesRepl', 'SkuNumber', 1043, 'Artikelnummer'), ('SalesRepl', 'SkuNumber', 1033, 'Article number');

-- ===== Part 2: SAMPLE data =====

INSERT INTO MdseStructure (MdseId, MdseNumber, MdseLevelId, ParentId) VALUES
    (1, '10', 1, NULL), (2, '1010', 2, 1), (3, '1020', 2, 1);
INSERT INTO MdseStructureDesc (MdseId, LanguageId, MdseDesc) VALUES
    (1, 1043, 'Schoenen'), (1, 1033, 'Shoes'), (2, 1043, 'Hardloopschoenen'), (2, 1033, 'Running shoes'),
    (3, 1043, 'Wandelschoenen'), (3, 1033, 'Walking shoes');
INSERT INTO Brand (BrandId, BrandCode, BrandName) VALUES (1, 'VLX', 'Velox'), (2, 'NKP', 'Nordkap');
INSERT INTO Model (ModelId, BrandId, ModelName) VALUES (1, 1, 'Sprint'), (2, 1, 'Marathon'), (3, 2, 'Fjell');
INSERT INTO Item (ItemId, ItemCode, ModelId, MdseId, ItemDesc) VALUES
    (1, '1001', 1, 2, 'Velox Sprint hardloopschoen'), (2, '1002', 2, 2, 'Velox Marathon hardloopschoen'),
    (3, '2001', 3, 3, 'Nordkap Fjell wandelschoen');
INSERT INTO ItemCharType (ItemId, CharTypeId, Sequence) VALUES
    (1, 1, 1), (1, 2, 2), (1, 3, 3), (2, 1, 1), (2, 2, 2), (2, 3, 3), (3, 1, 1), (3, 2, 2), (3, 3, 3);
INSERT INTO CharRefValue (CharRefValueId, CharTypeId, CharValue, Sequence) VALUES
    (1, 1, '41', 1), (2, 1, '42', 2), (3, 1, '43', 3),
    (11, 2, 'Zwart', 1), (12, 2, 'Rood', 2),
    (21, 3, '100.10', 1), (22, 3, '100.20', 2), (23, 3, '200.10', 3);
-- SKU n: item, size, colour, series.
CREATE TEMP TABLE s (SkuId integer, ItemId integer, Size integer, Colour integer, Serie integer, Nr varchar, Price numeric, Shop integer, Room integer, Sold integer);
INSERT INTO s VALUES
    (1, 1, 1, 11, 21, '8710001000411', 89.95, 2, 4, 1), (2, 1, 2, 11, 21, '8710001000428', 89.95, 1, 3, 2),
    (3, 1, 3, 11, 21, '8710001000435', 89.95, 0, 2, 1), (4, 1, 2, 12, 22, '8710001000527', 94.95, 1, 1, 0),
    (5, 2, 2, 11, 22, '8710001001426', 119.00, 3, 0, 0), (6, 2, 3, 11, 22, '8710001001433', 119.00, 0, 5, 3),
    (7, 3, 1, 12, 23, '8720002000415', 139.50, 1, 2, 1), (8, 3, 2, 12, 23, '8720002000422', 139.50, 2, 2, 0);
INSERT INTO Sku (SkuId, ItemId) SELECT SkuId, ItemId FROM s;
INSERT INTO SkuCharValue (SkuId, CharRefValueId)
    SELECT SkuId, Size FROM s UNION ALL SELECT SkuId, Colour FROM s UNION ALL SELECT SkuId, Serie FROM s;
INSERT INTO SkuSerial (SkuSerialId, SkuId, PreferredSkuAliasId) SELECT SkuId, SkuId, SkuId FROM s;
INSERT INTO SkuAlias (SkuAliasId, SkuSerialId, SkuNumber) SELECT SkuId, SkuId, Nr FROM s;
INSERT INTO SkuPrice (SkuId, StoreId, SellingPrice) SELECT SkuId, 1, Price FROM s;
INSERT INTO SkuInStock (StorageDepotId, SkuId, InStockAmt, SoldAmt) SELECT 1, SkuId, Shop, Sold FROM s;
INSERT INTO SkuInStock (StorageDepotId, SkuId, InStockAmt) SELECT 2, SkuId, Room FROM s;
DROP TABLE s;
INSERT INTO ItemLabelSet (ItemId, LabelSetId, IsDefaultLabelSet) VALUES (1, 1, 'T'), (2, 1, 'T'), (3, 1, 'T');

-- A scanned store transfer (session 1) kept for later because its order number was not found
-- (error 138): what the scan correction screen shows.
INSERT INTO Scan2Bo (SessionId, ScanMessageCodeId, SessionSerialNumber, RecordSequenceNumber, ProcessingStatus, ErrorNumber,
                     M_ScanDateTime, M_TransactionDate, M_SourceStoreNr, M_TargetStoreNr, M_Employee, M_ScanCode, M_Amount, InsertionDate)
SELECT 1, c.ScanMessageCodeId, 'HHT-0001', v.seq, st.Scan2BoStatusId, v.err, LOCALTIMESTAMP - interval '1 day', current_date - 1,
       v.src, v.tgt, '1', v.code, v.amt, LOCALTIMESTAMP - interval '1 day'
FROM (VALUES (1, 'F', 138, '1', '2', 'V0000123', NULL), (2, 'A', NULL, NULL, NULL, '8710001000411', 2),
             (3, 'A', NULL, NULL, NULL, '8710001001433', 1)) v(seq, msg, err, src, tgt, code, amt)
     JOIN ScanMessageCode c ON c.ScanMessageCode = v.msg
     CROSS JOIN Scan2BoStatus st WHERE st.StatusSystemCode = 'Retry Later'
ORDER BY v.seq;
