-- Receipts: the status groups the receipt screens select on (start data), then sample rows: a
-- supplier, an open order with it (external notice) and an open packing slip of store 2
-- 'Filiaal Noord' (internal notice), both for the current store 1, in sizes and colours of the
-- sample articles of 69_screens_data.sql.

-- SelectReceipt: the status list of the receipt main screens; OpenReceiptNotice: notices that can
-- still be received on; ReceiptNotice: all notice statuses.
INSERT INTO StatusGroup (StatusGroupCode, StatusId) VALUES
    ('SelectReceipt', 1), ('SelectReceipt', 6), ('SelectReceipt', 4), ('SelectReceipt', 5), ('SelectReceipt', 9),
    ('OpenReceiptNotice', 1), ('ReceiptNotice', 1), ('ReceiptNotice', 4);

-- ===== SAMPLE data =====

INSERT INTO ThirdParty (ThirdPartyId, ThirdPartyTypeId, ThirdPartyCode, ThirdPartyName, E_mailAddress) VALUES
    (1, 1, 'VELOX', 'Velox Sportschoenen B.V.', 'orders@velox.invalid');

INSERT INTO ReceiptNotice (ReceiptNoticeId, InternalNr, IntExt, ThirdPartyId, SourceStoreId, TargetStoreId, ExternalOrderNr,
                           OrderDate, PlannedReceivingDate, StatusId) VALUES
    (1, 'ORD-1001', 'E', 1, NULL, 1, 'VLX-55120', current_date - 10, current_date + 2, StatusIdOf('New')),
    (2, 'PB-2001', 'I', NULL, 2, 1, NULL, current_date - 3, current_date, StatusIdOf('New'));
SELECT setval(pg_get_serial_sequence('receiptnotice', 'receiptnoticeid'), 2);
-- Order ORD-1001: Velox Sprint 41/42/43 black and 42 red, Velox Marathon 42/43 black.
-- Packing slip PB-2001: Nordkap Fjell 41/42 red, Velox Sprint 41 black.
INSERT INTO ReceiptNoticeRow (ReceiptNoticeId, SkuId, AmtOrdered) VALUES
    (1, 1, 4), (1, 2, 6), (1, 3, 4), (1, 4, 2), (1, 5, 3), (1, 6, 3),
    (2, 7, 2), (2, 8, 3), (2, 1, 1);

-- Reports of receipts and notices: PrintStockMan asks for them by code (Crystal: placeholder
-- .rpt files in Fendelor/Reports; line printer: statements 8020-8023); CRExtRcSel is the
-- report centre's receipt report with its selection screen SelCritExtReceipt (group Goederenstroom).
INSERT INTO BoRepGroup (GroupId, ParentGroupId, ScreenCode, FunctionId, DisplaySeq) VALUES (20, NULL, 500, 320, 3);
INSERT INTO BoRepGroupDesc (GroupId, MsgLangId, StrValue) VALUES (20, 1043, 'Goederenstroom'), (20, 1033, 'Goods flow');
INSERT INTO BoRepDef (ReportId, ReportCode, ReportFileName, ReportFunctionId, GroupId, ReportSelCritModule, ReportDisplaySeq, RepTypeCode) VALUES
    (20, 'CRExtRecpt', 'ExterneOntvangst.rpt', 320, NULL, NULL, 1, 'CR'),
    (21, 'LPExtRecpt', '8020', 320, NULL, NULL, 2, 'LP'),
    (22, 'CRIntRecpt', 'InterneOntvangst.rpt', 300, NULL, NULL, 1, 'CR'),
    (23, 'LPIntRecpt', '8021', 300, NULL, NULL, 2, 'LP'),
    (24, 'CRExtRecNt', 'ExternOntvangstbericht.rpt', 320, NULL, NULL, 1, 'CR'),
    (25, 'LPExtRecNt', '8022', 320, NULL, NULL, 2, 'LP'),
    (26, 'CRIntRecNt', 'InternOntvangstbericht.rpt', 300, NULL, NULL, 1, 'CR'),
    (27, 'LPIntRecNt', '8023', 300, NULL, NULL, 2, 'LP'),
    (28, 'CRExtRcSel', 'ExterneOntvangst.rpt', 320, 20, 'StoreManApp.PresentationLayer.SelCritExtReceipt', 1, 'CR');
INSERT INTO BoRepDefDesc (ReportId, MsgLangId, StrValue, DescLong) VALUES
    (20, 1043, 'Externe ontvangst', NULL), (20, 1033, 'External receipt', NULL),
    (21, 1043, 'Externe ontvangst (bonprinter)', NULL), (21, 1033, 'External receipt (line printer)', NULL),
    (22, 1043, 'Interne ontvangst', NULL), (22, 1033, 'Internal receipt', NULL),
    (23, 1043, 'Interne ontvangst (bonprinter)', NULL), (23, 1033, 'Internal receipt (line printer)', NULL),
    (24, 1043, 'Order', NULL), (24, 1033, 'Order', NULL),
    (25, 1043, 'Order (bonprinter)', NULL), (25, 1033, 'Order (line printer)', NULL),
    (26, 1043, 'Pakbon', NULL), (26, 1033, 'Packing slip', NULL),
    (27, 1043, 'Pakbon (bonprinter)', NULL), (27, 1033, 'Packing slip (line printer)', NULL),
    (28, 1043, 'Externe ontvangst', 'Een externe ontvangst op nummer'), (28, 1033, 'External receipt', 'An external receipt by number');
INSERT INTO BoRepSelCrit (ReportId, SelCritSequence, SelCritStrPart) VALUES
    (20, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'), (22, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'),
    (24, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'), (26, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'),
    (28, 1, '{StatusDesc.LanguageId} = @@LanguageId@@'), (28, 2, '{Receipt.UIReceiptNr} = "@@ReceiptNr@@"');
