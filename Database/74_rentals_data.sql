-- Start data of rentals and rental returns (tables: 60_rentals_schema.sql; statements:
-- 61_rentals_queries.sql): the statuses the rental screens select, the rental types with their
-- prices, the fine per article per day overdue, and the two line-printer reports. Then SAMPLE
-- data: rentable articles (cross-country skis and snowshoes); the shoes of 69_screens_data.sql
-- are not rentable.

INSERT INTO StatusGroup (StatusGroupCode, StatusId) VALUES
    ('SelectRental', 1), ('SelectRental', 6), ('SelectRental', 4), ('SelectRental', 5), ('SelectRental', 9),
    ('SelectRentalReturn', 1), ('SelectRentalReturn', 6), ('SelectRentalReturn', 4), ('SelectRentalReturn', 5);

INSERT INTO RentalType (RentalTypeId, Price, RentalDays) VALUES (1, 7.50, 1), (2, 17.50, 3), (3, 35.00, 7);
INSERT INTO RentalTypeDesc (RentalTypeId, LanguageId, RentalTypeDesc) VALUES
    (1, 1043, 'Dag'), (1, 1033, 'Day'), (2, 1043, 'Weekend'), (2, 1033, 'Weekend'), (3, 1043, 'Week'), (3, 1033, 'Week');

-- The late fine: per article per day past its return date (DlRental.GetRentalFinePrice).
INSERT INTO OESI_Param (ParamName, DataType, IsSystem, DefaultValue, ParamValue, OesiParamDesc) VALUES
    ('RentalFinePrice', 'money', 'F', '2.50', '2.50', 'Boete verhuur per artikel per dag te laat');

-- LPRtDue: FormRentalReport (open rentals due between two dates); LPRtRecpt: the rental return
-- receipt that the return grid prints.
INSERT INTO BoRepDef (ReportId, ReportCode, ReportFileName, ReportFunctionId, GroupId, ReportSelCritModule, ReportDisplaySeq, RepTypeCode) VALUES
    (60, 'LPRtDue', '8060', NULL, NULL, NULL, 1, 'LP'),
    (61, 'LPRtRecpt', '8061', NULL, NULL, NULL, 2, 'LP');
INSERT INTO BoRepDefDesc (ReportId, MsgLangId, StrValue, DescLong) VALUES
    (60, 1043, 'Lijst openstaande verhuur', NULL), (60, 1033, 'Open rentals', NULL),
    (61, 1043, 'Retourbon verhuur', NULL), (61, 1033, 'Rental return receipt', NULL);

-- ===== SAMPLE data =====
INSERT INTO MdseStructure (MdseId, MdseNumber, MdseLevelId, ParentId) VALUES (90, '90', 1, NULL);
INSERT INTO MdseStructureDesc (MdseId, LanguageId, MdseDesc) VALUES (90, 1043, 'Verhuur wintersport'), (90, 1033, 'Winter sports rental');
INSERT INTO Model (ModelId, BrandId, ModelName) VALUES (90, 2, 'Loipe'), (91, 2, 'Snow');
INSERT INTO Item (ItemId, ItemCode, ModelId, MdseId, ItemDesc) VALUES
    (90, '9001', 90, 90, 'Nordkap Loipe langlaufski'), (91, '9002', 91, 90, 'Nordkap Snow sneeuwschoenen');
INSERT INTO Sku (SkuId, ItemId, SkuDesc) VALUES
    (901, 90, 'Nordkap Loipe langlaufski 180 cm'), (902, 90, 'Nordkap Loipe langlaufski 195 cm'),
    (903, 91, 'Nordkap Snow sneeuwschoenen');
INSERT INTO SkuSerial (SkuSerialId, SkuId, PreferredSkuAliasId) VALUES (901, 901, 901), (902, 902, 902), (903, 903, 903);
INSERT INTO SkuAlias (SkuAliasId, SkuSerialId, SkuNumber) VALUES
    (901, 901, '8790090000180'), (902, 902, '8790090000195'), (903, 903, '8790091000001');
INSERT INTO SkuPrice (SkuId, StoreId, SellingPrice) VALUES (901, 1, 299.00), (902, 1, 299.00), (903, 1, 149.00);
INSERT INTO SkuInStock (StorageDepotId, SkuId, InStockAmt) VALUES (2, 901, 4), (2, 902, 4), (2, 903, 6);
INSERT INTO RentalSku (SkuId) VALUES (901), (902), (903);
