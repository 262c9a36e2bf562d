-- Internal shipments (tables: 52_shipments_schema.sql, statements: 53_shipments_queries.sql).
-- Part 1 (start data): the status groups of shipments and shipment orders, the reports PrintStockMan
-- prints by code. Part 2 (SAMPLE data): two open shipment orders of the current store for store 2
-- 'Filiaal Noord' with articles of 69_screens_data.sql.

-- ===== Part 1: start data =====

-- SelectIntShipment: the status list of the shipment main screen (BlShipmentCrit's default);
-- OpenShipmentOrder: an order that may still be shipped.
INSERT INTO StatusGroup (StatusGroupCode, StatusId, IsCorrection) VALUES
    ('SelectIntShipment', 1, 'F'), ('SelectIntShipment', 6, 'F'), ('SelectIntShipment', 4, 'F'),
    ('SelectIntShipment', 5, 'F'), ('SelectIntShipment', 9, 'T'),
    ('OpenShipmentOrder', 1, 'F'), ('OpenShipmentOrder', 2, 'F');

-- PrintStockMan: shipintpb (Crystal) and LPShipment (line printer) print a shipment, LPShipOrd an order.
INSERT INTO BoRepDef (ReportId, ReportCode, ReportFileName, ReportFunctionId, GroupId, ReportSelCritModule, ReportDisplaySeq, RepTypeCode) VALUES
    (40, 'shipintpb', 'VerzendingIntern.rpt', 316, NULL, NULL, 1, 'CR'),
    (41, 'LPShipment', '8040', 316, NULL, NULL, 2, 'LP'),
    (42, 'LPShipOrd', '8041', 316, NULL, NULL, 3, 'LP');
INSERT INTO BoRepDefDesc (ReportId, MsgLangId, StrValue, DescLong) VALUES
    (40, 1043, 'Interne verzending', NULL), (40, 1033, 'Internal shipment', NULL),
    (41, 1043, 'Interne verzending (bonprinter)', NULL), (41, 1033, 'Internal shipment (line printer)', NULL),
    (42, 1043, 'Verzendopdracht (bonprinter)', NULL), (42, 1033, 'Shipment order (line printer)', NULL);

-- ===== Part 2: SAMPLE data =====

INSERT INTO ShipmentOrder (ShipmentOrderId, InternalNr, SourceStoreId, TargetStoreId, ReceivingStoreId, OrderDate, PlannedShipmentDate, StatusId) VALUES
    (1, 'VO-1001', 1, 2, 2, LOCALTIMESTAMP - interval '3 days', LOCALTIMESTAMP + interval '2 days', 1),
    (2, 'VO-1002', 1, 2, 2, LOCALTIMESTAMP - interval '1 day', LOCALTIMESTAMP + interval '5 days', 1);
SELECT setval(pg_get_serial_sequence('shipmentorder', 'shipmentorderid'), 2);
-- Order 1: Velox Sprint in three sizes and colours, Velox Marathon; order 2: Velox Sprint, Nordkap Fjell.
INSERT INTO ShipmentOrderRow (ShipmentOrderId, SkuSerialId, AmtOrdered) VALUES
    (1, 1, 2), (1, 2, 3), (1, 4, 1), (1, 5, 2), (1, 6, 1),
    (2, 3, 1), (2, 7, 2), (2, 8, 1);
