-- Scan2Bo's post-processing (1270, Scan2Bo_PostProcess in 31_scan2bo_queries.sql): checking a
-- scanned transfer against the shipment orders, receipt notices and stores, and booking it through
-- the statements of the shipment (53_shipments_queries.sql) and receipt (51_receipts_queries.sql)
-- screens; loads after them.

-- The store of a store number as the scan files write it (leading zeros: MobileX 0002, Telxon 02).
CREATE FUNCTION Scan2Bo_StoreId(p_StoreNr varchar) RETURNS integer AS $$
    SELECT min(StoreId) FROM Store WHERE StoreNumber = ltrim(trim(p_StoreNr), '0') AND IsDeleted = 'F'
$$ LANGUAGE sql STABLE;

-- The article lines of a transfer (header line) per SKU: the SKU of the scan code (NULL: unknown
-- code) and the amount scanned.
CREATE FUNCTION Scan2Bo_TransferSkus(p_HeaderId integer)
RETURNS TABLE (SkuId integer, ItemId integer, SkuSerialId integer, Amount integer) AS $$
    SELECT k.SkuId, k.ItemId, min(ss.SkuSerialId), sum(coalesce(a.M_Amount, 0))::integer
    FROM Scan2BoLineHeader l JOIN Scan2Bo a ON a.Scan2BoId = l.Scan2BoId
         LEFT JOIN SkuAlias sa ON sa.SkuNumber = trim(a.M_ScanCode) AND sa.IsDeleted = 'F'
         LEFT JOIN SkuSerial ss ON ss.SkuSerialId = sa.SkuSerialId
         LEFT JOIN Sku k ON k.SkuId = ss.SkuId
    WHERE l.HeaderId = p_HeaderId AND a.Scan2BoId <> p_HeaderId AND a.IsDeleted = 'F'
    GROUP BY k.SkuId, k.ItemId
$$ LANGUAGE sql STABLE;

-- Checks a transfer against the shipment orders (F), the receipt notices (J internal, O external)
-- and the stores; returns the error number FormScan2BoCorrectDocNumbers explains, or NULL. An
-- approved transfer (CorrectionStatus 34) passes the errors the user may approve (138, 140, 141).
--  F: 5014 target store unknown; 138 no or unknown order number (139: and the target store is
--     blocked for shipments); 5128 target store not the order's; 141 order closed (142: and the
--     target store is blocked); 140 articles unknown, not on the order or more than it still asks.
--  J: 5017 source store unknown; 138 no or unknown packing slip; 5129 source store not the
--     notice's; 143 notice closed; 140 as for F.   O: 5014; 138; 143; 140.
CREATE FUNCTION Scan2Bo_CheckTransfer(p_HeaderId integer) RETURNS integer AS $$
DECLARE
    h Scan2Bo%ROWTYPE;
    v_code varchar;
    v_ok boolean;
    v_store integer;
    v_blocked boolean;
    v_order ShipmentOrder%ROWTYPE;
    v_notice ReceiptNotice%ROWTYPE;
BEGIN
    SELECT * INTO h FROM Scan2Bo WHERE Scan2BoId = p_HeaderId;
    SELECT ScanMessageCode INTO v_code FROM ScanMessageCode WHERE ScanMessageCodeId = h.ScanMessageCodeId;
    v_ok := coalesce(h.CorrectionStatus, 0) = 34;
    IF v_code = 'F' THEN
        v_store := Scan2Bo_StoreId(h.M_TargetStoreNr);
        IF v_store IS NULL THEN RETURN 5014; END IF;
        v_blocked := (SELECT BlockedForShipment = 'T' FROM Store WHERE StoreId = v_store);
        SELECT * INTO v_order FROM ShipmentOrder o WHERE o.InternalNr = trim(h.M_ScanCode) AND o.IntExt = 'I' AND o.IsDeleted = 'F';
        IF v_order.ShipmentOrderId IS NULL THEN
            IF v_blocked THEN RETURN 139; END IF;
            IF NOT v_ok THEN RETURN 138; END IF;
            RETURN NULL;
        END IF;
        IF v_order.TargetStoreId <> v_store THEN RETURN 5128; END IF;
        IF NOT EXISTS (SELECT 1 FROM StatusGroup g WHERE g.StatusGroupCode = 'OpenShipmentOrder' AND g.StatusId = v_order.StatusId) THEN
            IF v_blocked THEN RETURN 142; END IF;
            IF NOT v_ok THEN RETURN 141; END IF;
        END IF;
        IF NOT v_ok AND EXISTS (SELECT 1 FROM Scan2Bo_TransferSkus(p_HeaderId) t
                               WHERE t.SkuId IS NULL OR t.Amount > coalesce((SELECT sum(OrderRowRemainder(o.ShipmentOrderRowId, -1))
                                   FROM ShipmentOrderRow o JOIN SkuSerial ss ON ss.SkuSerialId = o.SkuSerialId
                                   WHERE o.ShipmentOrderId = v_order.ShipmentOrderId AND ss.SkuId = t.SkuId), 0)) THEN
            RETURN 140;
        END IF;
        RETURN NULL;
    ELSIF v_code IN ('J', 'O') THEN
        IF v_code = 'J' AND Scan2Bo_StoreId(h.M_SourceStoreNr) IS NULL THEN RETURN 5017; END IF;
        IF v_code = 'O' AND Scan2Bo_StoreId(h.M_TargetStoreNr) IS NULL THEN RETURN 5014; END IF;
        SELECT * INTO v_notice FROM ReceiptNotice n
        WHERE n.InternalNr = trim(h.M_ScanCode) AND n.IntExt = CASE v_code WHEN 'J' THEN 'I' ELSE 'E' END AND n.IsDeleted = 'F';
        IF v_notice.ReceiptNoticeId IS NULL THEN
            RETURN CASE WHEN v_ok THEN NULL ELSE 138 END;
        END IF;
        IF v_code = 'J' AND v_notice.SourceStoreId IS DISTINCT FROM Scan2Bo_StoreId(h.M_SourceStoreNr) THEN RETURN 5129; END IF;
        IF NOT EXISTS (SELECT 1 FROM StatusGroup g WHERE g.StatusGroupCode = 'OpenReceiptNotice' AND g.StatusId = v_notice.StatusId) THEN
            RETURN 143;
        END IF;
        IF NOT v_ok AND EXISTS (SELECT 1 FROM Scan2Bo_TransferSkus(p_HeaderId) t
                               WHERE t.SkuId IS NULL OR t.Amount > coalesce((SELECT sum(NoticeRowLeft(n.ReceiptNoticeRowId, -1))
                                   FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = v_notice.ReceiptNoticeId AND n.SkuId = t.SkuId), 0)) THEN
            RETURN 140;
        END IF;
    END IF;
    RETURN NULL;
END $$ LANGUAGE plpgsql;

-- Books a checked transfer as the document the scan stands for, through the statements of the
-- shipment and receipt screens: F a completed internal shipment on its order (1245, 1246, 1244's
-- update, 1251, 1263 per SKU, 1257); J / O a completed internal / external receipt on its notice
-- (1219, 1233 / 1217, 1222, 1155 per SKU, 1206). Article codes that are no SKU are not booked.
CREATE FUNCTION Scan2Bo_BookTransfer(p_HeaderId integer) RETURNS void AS $$
DECLARE
    h Scan2Bo%ROWTYPE;
    v_code varchar;
    v_nr integer;
    v_id integer;
    v_date timestamp;
    v_remark varchar;
    v_order ShipmentOrder%ROWTYPE;
    v_notice ReceiptNotice%ROWTYPE;
    t record;
BEGIN
    SELECT * INTO h FROM Scan2Bo WHERE Scan2BoId = p_HeaderId;
    SELECT ScanMessageCode INTO v_code FROM ScanMessageCode WHERE ScanMessageCodeId = h.ScanMessageCodeId;
    v_date := coalesce(h.M_TransactionDate, LOCALTIMESTAMP);
    v_remark := 'Scan2Bo ' || h.SessionId || '/' || h.Scan2BoId;
    IF v_code = 'F' THEN
        SELECT * INTO v_order FROM ShipmentOrder o WHERE o.InternalNr = trim(h.M_ScanCode) AND o.IntExt = 'I' AND o.IsDeleted = 'F';
        SELECT m.ShipmentNr INTO v_nr FROM Shipment_MakeShipmentNr('I') m;
        SELECT a.ShipmentId INTO v_id FROM Shipment_AddIntShipment(v_nr, coalesce(trim(h.M_ScanCode), ''),
            coalesce(Scan2Bo_StoreId(h.M_SourceStoreNr), CurrentStoreId()), v_date, Scan2Bo_StoreId(h.M_TargetStoreNr),
            coalesce(v_order.ReceivingStoreId, Scan2Bo_StoreId(h.M_TargetStoreNr))) a;
        IF v_order.ShipmentOrderId IS NOT NULL THEN
            UPDATE Shipment SET ShipmentOrderId = v_order.ShipmentOrderId WHERE ShipmentId = v_id;
            PERFORM Shipment_InsShipmentDetail(v_id, v_order.ShipmentOrderId);
        END IF;
        FOR t IN SELECT * FROM Scan2Bo_TransferSkus(p_HeaderId) x WHERE x.SkuId IS NOT NULL LOOP
            PERFORM * FROM Shipment_MatrixUpdate(t.ItemId, v_id, t.SkuId, -1, -1, t.Amount, 0, NULL, NULL, NULL, NULL);
        END LOOP;
        PERFORM * FROM Shipment_Complete(v_id, h.M_Employee, v_remark);
    ELSIF v_code IN ('J', 'O') THEN
        SELECT * INTO v_notice FROM ReceiptNotice n
        WHERE n.InternalNr = trim(h.M_ScanCode) AND n.IntExt = CASE v_code WHEN 'J' THEN 'I' ELSE 'E' END AND n.IsDeleted = 'F';
        IF v_code = 'J' THEN
            SELECT m.ReceiptNr INTO v_nr FROM Receipt_MakeReceiptNr('I') m;
            SELECT a.ReceiptId INTO v_id FROM Receipt_AddInt(v_nr, coalesce(trim(h.M_ScanCode), ''), Scan2Bo_StoreId(h.M_SourceStoreNr), v_date,
                coalesce(Scan2Bo_StoreId(h.M_TargetStoreNr), CurrentStoreId())) a;
        ELSE
            SELECT m.ReceiptNr INTO v_nr FROM Receipt_MakeReceiptNr('E') m;
            SELECT a.ReceiptId INTO v_id FROM Receipt_AddExt(v_nr, coalesce(trim(h.M_ScanCode), ''), coalesce(v_notice.ThirdPartyId, -1),
                coalesce(v_notice.ExternalOrderNr, ''), '', v_date, ltrim(trim(h.M_TargetStoreNr), '0')) a;
        END IF;
        IF v_notice.ReceiptNoticeId IS NOT NULL THEN
            PERFORM Receipt_InsReceiptDetail(v_id, v_notice.ReceiptNoticeId);
        END IF;
        FOR t IN SELECT * FROM Scan2Bo_TransferSkus(p_HeaderId) x WHERE x.SkuId IS NOT NULL LOOP
            PERFORM * FROM Receipt_MatrixUpdate(t.ItemId, v_id, t.SkuSerialId, -1, -1, t.Amount, 0, NULL, NULL, NULL, NULL);
        END LOOP;
        PERFORM * FROM Receipt_Complete(v_id, h.M_Employee, v_remark);
    END IF;
END $$ LANGUAGE plpgsql;
