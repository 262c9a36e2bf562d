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
