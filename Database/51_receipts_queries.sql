-- Receipts (Fendelor FormReceiptExtMain/FormReceiptIntMain, FormReceiveExternDetail/FormReceiveInternDetail,
-- FormInternalReceiptNoticeInfo, GrdReceiptViaModelMatrix with StoreManApp.PresentationLayer's EnterByMatrix(WithTab),
-- ReceiptsGrid, PlReceipt; StoreManApp.BusinessLayer BlReceipt, BlReceiptNotice, BlThirdParty; StoreManApp.DataLayer DlReceipt,
-- DlReceiptNotice, DlThirdParty). Tables: 50_receipts_schema.sql.
-- Receipt statuses: New -> Changed (amounts entered) -> Completed or Cancelled; a correction
-- receipt (a notice's remainder removed) is Corrected. A notice is open while New, Completed when
-- nothing is left to receive or its remainder was removed. Status history: TransactionStatus with
-- EntityType 'Receipt' / 'ReceiptNotice'.

-- What is still to receive on a notice row, leaving out one receipt (-1: none).
CREATE FUNCTION NoticeRowLeft(p_RowId integer, p_ExclReceiptId integer) RETURNS integer AS $$
    SELECT n.AmtOrdered - coalesce((SELECT sum(rr.AmtReceived + rr.AmtCorrected) FROM ReceiptRow rr JOIN Receipt r ON r.ReceiptId = rr.ReceiptId
                                    WHERE rr.OrderRowId = n.ReceiptNoticeRowId AND r.ReceiptId <> coalesce(p_ExclReceiptId, -1)
                                      AND r.StatusId IN (StatusIdOf('Completed'), StatusIdOf('Corrected'))), 0)::integer
    FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeRowId = p_RowId
$$ LANGUAGE sql STABLE;

-- Info codes of a receipt's list row (PlReceipt.MakeTooltipText): unknown article numbers, articles
-- not on its notice.
CREATE FUNCTION ReceiptInfoCode(p_ReceiptId integer) RETURNS varchar AS $$
    SELECT concat_ws(',',
        CASE WHEN EXISTS (SELECT 1 FROM ReceiptRow rr WHERE rr.ReceiptId = p_ReceiptId AND rr.UnknownSkuId IS NOT NULL) THEN 'UnKnownSkuCodes' END,
        CASE WHEN EXISTS (SELECT 1 FROM ReceiptRow rr JOIN Receipt r ON r.ReceiptId = rr.ReceiptId
                          WHERE rr.ReceiptId = p_ReceiptId AND r.ReceiptNoticeId IS NOT NULL AND rr.OrderRowId IS NULL AND rr.AmtReceived <> 0)
             THEN 'SkuCodesDiffer' END)
$$ LANGUAGE sql STABLE;

CREATE FUNCTION EmployeeIdOfLogName(p_LogName varchar) RETURNS integer AS $$
    SELECT EmployeeId FROM BoEmployee WHERE lower(LogName) = lower(p_LogName)
$$ LANGUAGE sql STABLE;

-- 1219: the next receipt number of a kind ('E' / 'I') and how users see it.
CREATE FUNCTION Receipt_MakeReceiptNr(InExt varchar, OUT ReceiptNr integer, OUT UIReceiptNr varchar) AS $$
    SELECT n, Receipt_MakeReceiptNr.InExt || lpad(n::varchar, 6, '0')
    FROM (SELECT coalesce(max(r.ReceiptNr), 0) + 1 AS n FROM Receipt r WHERE r.IntExt = Receipt_MakeReceiptNr.InExt) x
$$ LANGUAGE sql;

-- 1217 / 1233: a new receipt.
CREATE FUNCTION Receipt_AddExt(ReceiptNr integer, InternalNr varchar, ThirdPartyId integer, ExternalOrderNr varchar,
                               ExternalPackingNr varchar, ReceivedDate timestamp, TargetStoreNr varchar, OUT ReceiptId integer) AS $$
    INSERT INTO Receipt (ReceiptNr, UIReceiptNr, IntExt, InternalNr, ThirdPartyId, ExternalOrderNr, ExternalPackingNr, ReceivedDate, TargetStoreId, StatusId)
    VALUES (Receipt_AddExt.ReceiptNr, 'E' || lpad(Receipt_AddExt.ReceiptNr::varchar, 6, '0'), 'E', nullif(Receipt_AddExt.InternalNr, ''),
            nullif(Receipt_AddExt.ThirdPartyId, -1), nullif(Receipt_AddExt.ExternalOrderNr, ''), nullif(Receipt_AddExt.ExternalPackingNr, ''),
            coalesce(Receipt_AddExt.ReceivedDate, LOCALTIMESTAMP),
            (SELECT s.StoreId FROM Store s WHERE s.StoreNumber = Receipt_AddExt.TargetStoreNr), StatusIdOf('New'))
    RETURNING Receipt.ReceiptId
$$ LANGUAGE sql;
CREATE FUNCTION Receipt_AddInt(ReceiptNr integer, InternalNr varchar, SourceStoreId integer, ReceivedDate timestamp,
                               TargetStoreId integer, OUT ReceiptId integer) AS $$
    INSERT INTO Receipt (ReceiptNr, UIReceiptNr, IntExt, InternalNr, SourceStoreId, ReceivedDate, TargetStoreId, StatusId)
    VALUES (Receipt_AddInt.ReceiptNr, 'I' || lpad(Receipt_AddInt.ReceiptNr::varchar, 6, '0'), 'I', nullif(Receipt_AddInt.InternalNr, ''),
            nullif(Receipt_AddInt.SourceStoreId, -1), coalesce(Receipt_AddInt.ReceivedDate, LOCALTIMESTAMP),
            nullif(Receipt_AddInt.TargetStoreId, -1), StatusIdOf('New'))
    RETURNING Receipt.ReceiptId
$$ LANGUAGE sql;

-- 1213 / 1234: the header of a receipt (ReceiptNoticeId -1: none).
CREATE FUNCTION Receipt_ChgExt(ReceiptId integer, ReceiptNoticeId integer, ThirdPartyId integer, InternalNr varchar, ExternalOrderNr varchar,
                               ExternalPackingNr varchar, ReceivedDate timestamp, TargetStoreNr varchar) RETURNS void AS $$
    UPDATE Receipt SET ReceiptNoticeId = nullif(Receipt_ChgExt.ReceiptNoticeId, -1), ThirdPartyId = nullif(Receipt_ChgExt.ThirdPartyId, -1),
           InternalNr = nullif(Receipt_ChgExt.InternalNr, ''), ExternalOrderNr = nullif(Receipt_ChgExt.ExternalOrderNr, ''),
           ExternalPackingNr = nullif(Receipt_ChgExt.ExternalPackingNr, ''), ReceivedDate = coalesce(Receipt_ChgExt.ReceivedDate, Receipt.ReceivedDate),
           TargetStoreId = (SELECT s.StoreId FROM Store s WHERE s.StoreNumber = Receipt_ChgExt.TargetStoreNr)
    WHERE Receipt.ReceiptId = Receipt_ChgExt.ReceiptId
$$ LANGUAGE sql;
CREATE FUNCTION Receipt_ChgInt(ReceiptId integer, ReceiptNoticeId integer, SourceStoreId integer, InternalNr varchar,
                               ReceivedDate timestamp, TargetStoreId integer) RETURNS void AS $$
    UPDATE Receipt SET ReceiptNoticeId = nullif(Receipt_ChgInt.ReceiptNoticeId, -1), SourceStoreId = nullif(Receipt_ChgInt.SourceStoreId, -1),
           InternalNr = nullif(Receipt_ChgInt.InternalNr, ''), ReceivedDate = coalesce(Receipt_ChgInt.ReceivedDate, Receipt.ReceivedDate),
           TargetStoreId = nullif(Receipt_ChgInt.TargetStoreId, -1)
    WHERE Receipt.ReceiptId = Receipt_ChgInt.ReceiptId
$$ LANGUAGE sql;

-- 1222: take over a notice: the receipt gets a row (amounts 0) for every notice row it lacks;
-- rows it has of the same SKU are booked on the notice rows.
CREATE FUNCTION Receipt_InsReceiptDetail(ReceiptId integer, ReceiptNoticeId integer) RETURNS void AS $$
    UPDATE Receipt SET ReceiptNoticeId = Receipt_InsReceiptDetail.ReceiptNoticeId WHERE Receipt.ReceiptId = Receipt_InsReceiptDetail.ReceiptId;
    UPDATE ReceiptRow rr SET OrderRowId = n.ReceiptNoticeRowId FROM ReceiptNoticeRow n
    WHERE rr.ReceiptId = Receipt_InsReceiptDetail.ReceiptId AND n.ReceiptNoticeId = Receipt_InsReceiptDetail.ReceiptNoticeId AND n.SkuId = rr.SkuId;
    INSERT INTO ReceiptRow (ReceiptId, SkuId, SkuSerialId, OrderRowId)
    SELECT Receipt_InsReceiptDetail.ReceiptId, n.SkuId, (SELECT min(ss.SkuSerialId) FROM SkuSerial ss WHERE ss.SkuId = n.SkuId), n.ReceiptNoticeRowId
    FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = Receipt_InsReceiptDetail.ReceiptNoticeId
      AND NOT EXISTS (SELECT 1 FROM ReceiptRow rr WHERE rr.ReceiptId = Receipt_InsReceiptDetail.ReceiptId AND rr.OrderRowId = n.ReceiptNoticeRowId);
$$ LANGUAGE sql;

-- 1155: one matrix cell (a SKU of the receipt): add, change or drop its receipt row. The row is
-- booked on the receipt's notice row of that SKU when there is one.
CREATE FUNCTION Receipt_MatrixUpdate(Itemid integer, ReceiptId integer, SkuSerialId integer, UnknownSkuId integer, ReceiptRowId integer,
                                     AmtReceived integer, AmtCorrected integer, Note varchar, SkuNumber varchar, CharTypeStr varchar, CharValueStr varchar)
RETURNS TABLE ("Type" varchar, "Code" varchar, "Message" varchar, "NewReceiptRowId" integer, "NewUnknownSkuId" integer) AS $$
#variable_conflict use_column
DECLARE
    v_row integer := nullif(Receipt_MatrixUpdate.ReceiptRowId, -1);
    v_sku integer := (SELECT ss.SkuId FROM SkuSerial ss WHERE ss.SkuSerialId = Receipt_MatrixUpdate.SkuSerialId);
    v_status varchar := (SELECT st.StatusSystemCode FROM Receipt r JOIN Status st ON st.StatusId = r.StatusId WHERE r.ReceiptId = Receipt_MatrixUpdate.ReceiptId);
BEGIN
    IF v_status IS NULL OR v_status NOT IN ('New', 'Changed') THEN
        RETURN QUERY SELECT 'Error'::varchar, '1155'::varchar, 'Receipt is not open'::varchar, -1, -1;
        RETURN;
    END IF;
    IF v_row IS NULL THEN
        SELECT rr.ReceiptRowId INTO v_row FROM ReceiptRow rr WHERE rr.ReceiptId = Receipt_MatrixUpdate.ReceiptId AND rr.SkuId = v_sku LIMIT 1;
    END IF;
    IF v_row IS NULL THEN
        INSERT INTO ReceiptRow (ReceiptId, SkuId, SkuSerialId, OrderRowId, AmtReceived, AmtCorrected, Note)
        VALUES (Receipt_MatrixUpdate.ReceiptId, v_sku, Receipt_MatrixUpdate.SkuSerialId,
                (SELECT n.ReceiptNoticeRowId FROM ReceiptNoticeRow n JOIN Receipt r ON r.ReceiptNoticeId = n.ReceiptNoticeId
                 WHERE r.ReceiptId = Receipt_MatrixUpdate.ReceiptId AND n.SkuId = v_sku),
                Receipt_MatrixUpdate.AmtReceived, Receipt_MatrixUpdate.AmtCorrected, Receipt_MatrixUpdate.Note)
        RETURNING ReceiptRow.ReceiptRowId INTO v_row;
    ELSE
        UPDATE ReceiptRow SET AmtReceived = Receipt_MatrixUpdate.AmtReceived, AmtCorrected = Receipt_MatrixUpdate.AmtCorrected
        WHERE ReceiptRow.ReceiptRowId = v_row;
    END IF;
    UPDATE Receipt SET StatusId = StatusIdOf('Changed') WHERE Receipt.ReceiptId = Receipt_MatrixUpdate.ReceiptId AND Receipt.StatusId = StatusIdOf('New');
    RETURN QUERY SELECT 'OK'::varchar, ''::varchar, ''::varchar, v_row, coalesce(Receipt_MatrixUpdate.UnknownSkuId, -1);
END
$$ LANGUAGE plpgsql;

-- The SKUs of an item in one tab (colour; @CharTypeIdTab -1: all), with the values the matrix shows.
CREATE FUNCTION ItemSkusOfTab(p_ItemId integer, p_CharTypeIdTab integer, p_CharValueTab varchar) RETURNS SETOF integer AS $$
    SELECT k.SkuId FROM Sku k WHERE k.ItemId = p_ItemId AND k.IsDeleted = 'F'
      AND (coalesce(p_CharTypeIdTab, -1) = -1 OR p_CharValueTab IS NULL OR p_CharValueTab = ''
           OR SkuCharOf(k.SkuId, p_CharTypeIdTab) = p_CharValueTab)
$$ LANGUAGE sql STABLE;

-- 1290: receive what is still to receive on the notice for the SKUs of one tab; 1296: clear them.
CREATE FUNCTION Receipt_ReceiveAll(ReceiptId integer, ItemId integer, CharTypeIdTab integer, CharValueTab varchar) RETURNS void AS $$
    SELECT Receipt_InsReceiptDetail(r.ReceiptId, r.ReceiptNoticeId) FROM Receipt r
    WHERE r.ReceiptId = Receipt_ReceiveAll.ReceiptId AND r.ReceiptNoticeId IS NOT NULL;
    UPDATE ReceiptRow rr SET AmtReceived = greatest(NoticeRowLeft(rr.OrderRowId, rr.ReceiptId), 0), AmtCorrected = 0
    WHERE rr.ReceiptId = Receipt_ReceiveAll.ReceiptId AND rr.OrderRowId IS NOT NULL
      AND rr.SkuId IN (SELECT ItemSkusOfTab(Receipt_ReceiveAll.ItemId, Receipt_ReceiveAll.CharTypeIdTab, Receipt_ReceiveAll.CharValueTab));
    UPDATE Receipt SET StatusId = StatusIdOf('Changed') WHERE Receipt.ReceiptId = Receipt_ReceiveAll.ReceiptId AND Receipt.StatusId = StatusIdOf('New');
$$ LANGUAGE sql;
CREATE FUNCTION Receipt_DeleteAmounts(ReceiptId integer, ItemId integer, CharTypeIdTab integer, CharValueTab varchar) RETURNS void AS $$
    UPDATE ReceiptRow rr SET AmtReceived = 0, AmtCorrected = 0
    WHERE rr.ReceiptId = Receipt_DeleteAmounts.ReceiptId
      AND rr.SkuId IN (SELECT ItemSkusOfTab(Receipt_DeleteAmounts.ItemId, Receipt_DeleteAmounts.CharTypeIdTab, Receipt_DeleteAmounts.CharValueTab));
$$ LANGUAGE sql;
-- 1295: still to receive on the receipt's notice for one tab value.
CREATE FUNCTION Receipt_MatrixTabOrderAmt(ItemId integer, ReceiptId integer, CharTypeId integer, CharRefValueId integer, OUT AmtOrdered integer) AS $$
    SELECT coalesce(sum(greatest(NoticeRowLeft(n.ReceiptNoticeRowId, r.ReceiptId), 0)), 0)::integer
    FROM Receipt r JOIN ReceiptNoticeRow n ON n.ReceiptNoticeId = r.ReceiptNoticeId
    WHERE r.ReceiptId = Receipt_MatrixTabOrderAmt.ReceiptId
      AND n.SkuId IN (SELECT ItemSkusOfTab(Receipt_MatrixTabOrderAmt.ItemId, Receipt_MatrixTabOrderAmt.CharTypeId,
                                           (SELECT cr.CharValue FROM CharRefValue cr WHERE cr.CharRefValueId = Receipt_MatrixTabOrderAmt.CharRefValueId)))
$$ LANGUAGE sql;

-- 1206: complete a receipt: its received amounts go into the target store's stock (its stock
-- room, else its first depot); a notice with nothing left to receive is Completed.
-- ExecStatus 0 = done, -1 = the receipt is not open.
CREATE FUNCTION Receipt_Complete(ReceiptId integer, EmployeeLogName varchar, Remark varchar,
                                 OUT ExecStatus integer, OUT StatusSystemCode varchar) AS $$
DECLARE
    v_r Receipt%ROWTYPE;
    v_depot integer;
BEGIN
    SELECT * INTO v_r FROM Receipt r WHERE r.ReceiptId = Receipt_Complete.ReceiptId;
    IF NOT FOUND OR v_r.StatusId NOT IN (StatusIdOf('New'), StatusIdOf('Changed')) THEN
        ExecStatus := -1; StatusSystemCode := ''; RETURN;
    END IF;
    SELECT d.StorageDepotId INTO v_depot FROM StorageDepot d WHERE d.StoreId = v_r.TargetStoreId AND d.IsDeleted = 'F'
    ORDER BY (d.IsSalesFloor = 'F') DESC, d.StorageDepotId LIMIT 1;
    IF v_depot IS NOT NULL THEN
        INSERT INTO SkuInStock (StorageDepotId, SkuId, InStockAmt)
        SELECT v_depot, rr.SkuId, sum(rr.AmtReceived) FROM ReceiptRow rr
        WHERE rr.ReceiptId = v_r.ReceiptId AND rr.SkuId IS NOT NULL AND rr.AmtReceived <> 0 GROUP BY rr.SkuId
        ON CONFLICT (StorageDepotId, SkuId) DO UPDATE SET InStockAmt = SkuInStock.InStockAmt + EXCLUDED.InStockAmt;
    END IF;
    UPDATE Receipt SET StatusId = StatusIdOf('Completed'), EmployeeId = coalesce(EmployeeIdOfLogName(EmployeeLogName), Receipt.EmployeeId)
    WHERE Receipt.ReceiptId = v_r.ReceiptId;
    PERFORM AddTransactionStatus('Receipt', v_r.ReceiptId, StatusIdOf('Completed'), EmployeeIdOfLogName(EmployeeLogName), nullif(Remark, ''));
    IF v_r.ReceiptNoticeId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = v_r.ReceiptNoticeId
                                                       AND NoticeRowLeft(n.ReceiptNoticeRowId, -1) > 0) THEN
        UPDATE ReceiptNotice SET StatusId = StatusIdOf('Completed') WHERE ReceiptNotice.ReceiptNoticeId = v_r.ReceiptNoticeId;
        PERFORM AddTransactionStatus('ReceiptNotice', v_r.ReceiptNoticeId, StatusIdOf('Completed'), EmployeeIdOfLogName(EmployeeLogName), NULL);
    END IF;
    ExecStatus := 0; StatusSystemCode := 'Completed';
END
$$ LANGUAGE plpgsql;

-- 1205: cancel an open receipt.
CREATE FUNCTION Receipt_Cancel(ReceiptId integer, EmployeeLogName varchar, Remark varchar) RETURNS void AS $$
    UPDATE Receipt SET StatusId = StatusIdOf('Cancelled'), EmployeeId = coalesce(EmployeeIdOfLogName(Receipt_Cancel.EmployeeLogName), Receipt.EmployeeId)
    WHERE Receipt.ReceiptId = Receipt_Cancel.ReceiptId AND Receipt.StatusId IN (StatusIdOf('New'), StatusIdOf('Changed'));
    SELECT AddTransactionStatus('Receipt', Receipt_Cancel.ReceiptId, StatusIdOf('Cancelled'), EmployeeIdOfLogName(Receipt_Cancel.EmployeeLogName),
                                nullif(Receipt_Cancel.Remark, ''));
$$ LANGUAGE sql;

-- 1203: may a notice be closed? Result row: OpenReceiptNr (an open receipt on it; 'X': no such
-- notice), its status, ReceiptAmtOk 'T' when nothing is left to receive.
CREATE FUNCTION ReceiptNotice_CanBeClosed(InternalNr varchar, OUT OrderOk varchar, OUT ReceiptAmtOk varchar, OUT Result refcursor) AS $$
DECLARE
    v_id integer := (SELECT n.ReceiptNoticeId FROM ReceiptNotice n WHERE n.InternalNr = ReceiptNotice_CanBeClosed.InternalNr);
    v_open varchar;
    v_status varchar;
BEGIN
    SELECT r.UIReceiptNr, StatusText(r.StatusId, 1043) INTO v_open, v_status FROM Receipt r
    WHERE r.ReceiptNoticeId = v_id AND r.StatusId IN (StatusIdOf('New'), StatusIdOf('Changed')) ORDER BY r.ReceiptId LIMIT 1;
    ReceiptAmtOk := CASE WHEN EXISTS (SELECT 1 FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = v_id AND NoticeRowLeft(n.ReceiptNoticeRowId, -1) > 0)
                         THEN 'F' ELSE 'T' END;
    IF v_id IS NULL THEN v_open := 'X'; END IF;
    OrderOk := CASE WHEN v_open IS NULL THEN 'T' ELSE 'F' END;
    OPEN Result FOR SELECT coalesce(v_open, '') AS "OpenReceiptNr", coalesce(v_status, '') AS "OpenReceiptStatus", ReceiptAmtOk AS "ReceiptAmtOk";
END
$$ LANGUAGE plpgsql;

-- 1204: close a notice (Completed).
CREATE FUNCTION ReceiptNotice_Close(InternalNr varchar, ReceiptStatusOk char, ReceiptAmtOk char) RETURNS void AS $$
    UPDATE ReceiptNotice SET StatusId = StatusIdOf('Completed') WHERE ReceiptNotice.InternalNr = ReceiptNotice_Close.InternalNr;
    SELECT AddTransactionStatus('ReceiptNotice', n.ReceiptNoticeId, StatusIdOf('Completed'), NULL,
                                CASE WHEN ReceiptNotice_Close.ReceiptAmtOk = 'F' THEN 'Restant verwijderd' END)
    FROM ReceiptNotice n WHERE n.InternalNr = ReceiptNotice_Close.InternalNr;
$$ LANGUAGE sql;

-- 1289: a correction receipt (Corrected) that writes off what is left on a notice.
CREATE FUNCTION Receipt_MakeCorrection(InternalNr varchar, InExt varchar, OUT ReceiptId integer) AS $$
DECLARE
    v_n ReceiptNotice%ROWTYPE;
    v_nr integer;
BEGIN
    SELECT * INTO v_n FROM ReceiptNotice n WHERE n.InternalNr = Receipt_MakeCorrection.InternalNr;
    SELECT m.ReceiptNr INTO v_nr FROM Receipt_MakeReceiptNr(Receipt_MakeCorrection.InExt) m;
    INSERT INTO Receipt (ReceiptNr, UIReceiptNr, IntExt, ReceiptNoticeId, InternalNr, ThirdPartyId, SourceStoreId, TargetStoreId, ExternalOrderNr, StatusId)
    VALUES (v_nr, Receipt_MakeCorrection.InExt || lpad(v_nr::varchar, 6, '0'), Receipt_MakeCorrection.InExt, v_n.ReceiptNoticeId, v_n.InternalNr,
            v_n.ThirdPartyId, v_n.SourceStoreId, v_n.TargetStoreId, v_n.ExternalOrderNr, StatusIdOf('Corrected'))
    RETURNING Receipt.ReceiptId INTO ReceiptId;
    INSERT INTO ReceiptRow (ReceiptId, SkuId, SkuSerialId, OrderRowId, AmtCorrected)
    SELECT Receipt_MakeCorrection.ReceiptId, n.SkuId, (SELECT min(ss.SkuSerialId) FROM SkuSerial ss WHERE ss.SkuId = n.SkuId),
           n.ReceiptNoticeRowId, NoticeRowLeft(n.ReceiptNoticeRowId, -1)
    FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = v_n.ReceiptNoticeId AND NoticeRowLeft(n.ReceiptNoticeRowId, -1) > 0;
END
$$ LANGUAGE plpgsql;

-- 1229: FIFO: the amounts of a receipt without a notice are spread over the open notices of its
-- supplier (E) or sending store (I) for its target store, oldest first; each notice that takes
-- some gets a new receipt (New) with them, what none takes stays on the receipt. Returns the new
-- receipts; or one row with ReceiptId -1 and the notice number when such a notice already has an
-- open receipt.
CREATE FUNCTION Receipt_FIFO(ReceiptId integer, ThirdPartyId integer, TargetStoreId integer, SourceStoreId integer, InternExtern varchar)
RETURNS TABLE ("ReceiptId" integer, "InternNrMetOpenReceipt" varchar, "UIReceiptNr" varchar, "InternalNr" varchar,
               "ThirdPartyCode" varchar, "ThirdPartyName" varchar, "AmtReceived" integer, "ReceiptNoticeId" integer) AS $$
#variable_conflict use_column
DECLARE
    v_r Receipt%ROWTYPE;
    v_row record;
    v_n record;
    v_left integer;
    v_take integer;
    v_new integer;
    v_nr integer;
    v_busy varchar;
BEGIN
    SELECT * INTO v_r FROM Receipt r WHERE r.ReceiptId = Receipt_FIFO.ReceiptId;
    CREATE TEMP TABLE IF NOT EXISTS FifoNew (NoticeId integer, NewReceiptId integer) ON COMMIT DROP;
    DELETE FROM FifoNew;
    SELECT n.InternalNr INTO v_busy FROM ReceiptNotice n
    WHERE n.IntExt = Receipt_FIFO.InternExtern AND n.TargetStoreId = Receipt_FIFO.TargetStoreId AND n.StatusId = StatusIdOf('New')
      AND (Receipt_FIFO.ThirdPartyId IS NULL OR n.ThirdPartyId = Receipt_FIFO.ThirdPartyId)
      AND (Receipt_FIFO.SourceStoreId IS NULL OR n.SourceStoreId = Receipt_FIFO.SourceStoreId)
      AND EXISTS (SELECT 1 FROM Receipt o WHERE o.ReceiptNoticeId = n.ReceiptNoticeId AND o.ReceiptId <> v_r.ReceiptId
                  AND o.StatusId IN (StatusIdOf('New'), StatusIdOf('Changed')))
      AND EXISTS (SELECT 1 FROM ReceiptNoticeRow nr JOIN ReceiptRow rr ON rr.SkuId = nr.SkuId
                  WHERE nr.ReceiptNoticeId = n.ReceiptNoticeId AND rr.ReceiptId = v_r.ReceiptId AND rr.AmtReceived > 0)
    ORDER BY n.OrderDate, n.ReceiptNoticeId LIMIT 1;
    IF v_busy IS NOT NULL THEN
        RETURN QUERY SELECT -1, v_busy, NULL::varchar, NULL::varchar, NULL::varchar, NULL::varchar, 0, -1;
        RETURN;
    END IF;
    FOR v_row IN SELECT rr.ReceiptRowId, rr.SkuId, rr.SkuSerialId, rr.AmtReceived FROM ReceiptRow rr
                 WHERE rr.ReceiptId = v_r.ReceiptId AND rr.OrderRowId IS NULL AND rr.AmtReceived > 0 ORDER BY rr.ReceiptRowId LOOP
        v_left := v_row.AmtReceived;
        FOR v_n IN SELECT n.ReceiptNoticeId, n.InternalNr, nr.ReceiptNoticeRowId FROM ReceiptNotice n
                   JOIN ReceiptNoticeRow nr ON nr.ReceiptNoticeId = n.ReceiptNoticeId AND nr.SkuId = v_row.SkuId
                   WHERE n.IntExt = Receipt_FIFO.InternExtern AND n.TargetStoreId = Receipt_FIFO.TargetStoreId AND n.StatusId = StatusIdOf('New')
                     AND (Receipt_FIFO.ThirdPartyId IS NULL OR n.ThirdPartyId = Receipt_FIFO.ThirdPartyId)
                     AND (Receipt_FIFO.SourceStoreId IS NULL OR n.SourceStoreId = Receipt_FIFO.SourceStoreId)
                   ORDER BY n.OrderDate, n.ReceiptNoticeId LOOP
            EXIT WHEN v_left <= 0;
            v_take := least(v_left, greatest(NoticeRowLeft(v_n.ReceiptNoticeRowId, -1), 0));
            CONTINUE WHEN v_take <= 0;
            SELECT f.NewReceiptId INTO v_new FROM FifoNew f WHERE f.NoticeId = v_n.ReceiptNoticeId;
            IF v_new IS NULL THEN
                SELECT m.ReceiptNr INTO v_nr FROM Receipt_MakeReceiptNr(v_r.IntExt) m;
                INSERT INTO Receipt (ReceiptNr, UIReceiptNr, IntExt, ReceiptNoticeId, InternalNr, ThirdPartyId, SourceStoreId, TargetStoreId,
                                     ExternalOrderNr, ExternalPackingNr, ReceivedDate, StatusId)
                VALUES (v_nr, v_r.IntExt || lpad(v_nr::varchar, 6, '0'), v_r.IntExt, v_n.ReceiptNoticeId, v_n.InternalNr, v_r.ThirdPartyId,
                        v_r.SourceStoreId, v_r.TargetStoreId, v_r.ExternalOrderNr, v_r.ExternalPackingNr, v_r.ReceivedDate, StatusIdOf('New'))
                RETURNING Receipt.ReceiptId INTO v_new;
                INSERT INTO FifoNew VALUES (v_n.ReceiptNoticeId, v_new);
            END IF;
            INSERT INTO ReceiptRow (ReceiptId, SkuId, SkuSerialId, OrderRowId, AmtReceived, Note)
            VALUES (v_new, v_row.SkuId, v_row.SkuSerialId, v_n.ReceiptNoticeRowId, v_take, 'FIFO');
            v_left := v_left - v_take;
            v_new := NULL;
        END LOOP;
        IF v_left <= 0 THEN
            DELETE FROM ReceiptRow WHERE ReceiptRow.ReceiptRowId = v_row.ReceiptRowId;
        ELSE
            UPDATE ReceiptRow SET AmtReceived = v_left WHERE ReceiptRow.ReceiptRowId = v_row.ReceiptRowId;
        END IF;
    END LOOP;
    RETURN QUERY
    SELECT r.ReceiptId, ''::varchar, r.UIReceiptNr, r.InternalNr,
           coalesce(t.ThirdPartyCode, s.StoreNumber), coalesce(t.ThirdPartyName, s.StoreName),
           (SELECT coalesce(sum(rr.AmtReceived), 0)::integer FROM ReceiptRow rr WHERE rr.ReceiptId = r.ReceiptId), r.ReceiptNoticeId
    FROM FifoNew f JOIN Receipt r ON r.ReceiptId = f.NewReceiptId
    LEFT JOIN ThirdParty t ON t.ThirdPartyId = r.ThirdPartyId LEFT JOIN Store s ON s.StoreId = r.SourceStoreId
    ORDER BY r.ReceiptId;
END
$$ LANGUAGE plpgsql;

-- 1305: open receipts of a kind (StoreManInst, before switching on an AutoTransmit option).
CREATE FUNCTION Receipt_CountOpen(InExt varchar, OUT Count integer) AS $$
    SELECT count(*)::integer FROM Receipt r
    WHERE r.IntExt = Receipt_CountOpen.InExt AND r.StatusId IN (StatusIdOf('New'), StatusIdOf('Changed'))
$$ LANGUAGE sql;

-- The model overview of a receipt (1226): per item what was ordered on its notice, what is still
-- to receive (on an open receipt: apart from this receipt), and what this receipt holds; @Met0Regels 'F' leaves out
-- items without amounts on the receipt.
CREATE FUNCTION Receipt_RowsPerItem(p_ReceiptId integer, p_Met0Regels varchar)
RETURNS TABLE (ItemId integer, BrandId integer, BrandName varchar, MdseNumber varchar, ModelId integer, ModelName varchar, AmtOrdered integer,
               AmtToReceive integer, AmtReceived integer, AmtCorrected integer) AS $$
    SELECT i.ItemId, b.BrandId, b.BrandName, ms.MdseNumber, m.ModelId, m.ModelName,
           coalesce(sum(n.AmtOrdered), 0)::integer,
           coalesce(sum(greatest(NoticeRowLeft(n.ReceiptNoticeRowId, CASE WHEN r2.StatusId IN (StatusIdOf('New'), StatusIdOf('Changed'))
                                                                          THEN p_ReceiptId ELSE -1 END), 0)), 0)::integer,
           coalesce(sum(rr.AmtReceived), 0)::integer, coalesce(sum(rr.AmtCorrected), 0)::integer
    FROM (SELECT rr.SkuId FROM ReceiptRow rr WHERE rr.ReceiptId = p_ReceiptId AND rr.SkuId IS NOT NULL
          UNION SELECT n.SkuId FROM ReceiptNoticeRow n JOIN Receipt r ON r.ReceiptNoticeId = n.ReceiptNoticeId WHERE r.ReceiptId = p_ReceiptId) k
    JOIN Sku s ON s.SkuId = k.SkuId JOIN Item i ON i.ItemId = s.ItemId JOIN Model m ON m.ModelId = i.ModelId
    JOIN Brand b ON b.BrandId = m.BrandId JOIN MdseStructure ms ON ms.MdseId = i.MdseId
    LEFT JOIN ReceiptRow rr ON rr.ReceiptId = p_ReceiptId AND rr.SkuId = k.SkuId
    LEFT JOIN (ReceiptNoticeRow n JOIN Receipt r2 ON r2.ReceiptNoticeId = n.ReceiptNoticeId AND r2.ReceiptId = p_ReceiptId) ON n.SkuId = k.SkuId
    GROUP BY i.ItemId, b.BrandId, b.BrandName, ms.MdseNumber, m.ModelId, m.ModelName
    HAVING p_Met0Regels = 'T' OR coalesce(sum(rr.AmtReceived), 0) <> 0 OR coalesce(sum(rr.AmtCorrected), 0) <> 0
    ORDER BY b.BrandName, m.ModelName, i.ItemId
$$ LANGUAGE sql STABLE;

-- The receipt lists (1095 external, 1231 internal; with @ReceiptId alone: one receipt's header).
CREATE FUNCTION ReceiptList(p_IntExt varchar, p_ReceiptId integer, p_ThirdPartyId integer, p_SourceStoreCode varchar, p_ExternalOrderNr varchar,
                            p_ExternalPackingNr varchar, p_StatusGroupCode varchar, p_FromDate timestamp, p_ToDate timestamp, p_InternalNr varchar,
                            p_PackingListNr varchar, p_EmployeeId integer, p_TargetStoreCode varchar, p_StatusSystemCode varchar)
RETURNS TABLE (ReceiptId integer, UIReceiptNr varchar, ReceivedDate timestamp, StatusSystemCode varchar, InternalNr varchar,
               ThirdPartyId integer, ThirdPartyCode varchar, ThirdPartyName varchar, SourceStoreId integer, SourceStoreNr varchar, SourceStoreName varchar,
               TargetStoreId integer, TargetStoreNr varchar, ExternalOrderNr varchar, ExternalPackingNr varchar, ReceiptNoticeId integer,
               AmtReceived integer, EmployeeName varchar, InfoCode varchar) AS $$
    SELECT r.ReceiptId, r.UIReceiptNr, r.ReceivedDate, st.StatusSystemCode, r.InternalNr, r.ThirdPartyId, t.ThirdPartyCode, t.ThirdPartyName,
           r.SourceStoreId, ss.StoreNumber, ss.StoreName, r.TargetStoreId, ts.StoreNumber, r.ExternalOrderNr, r.ExternalPackingNr, r.ReceiptNoticeId,
           (SELECT coalesce(sum(rr.AmtReceived), 0)::integer FROM ReceiptRow rr WHERE rr.ReceiptId = r.ReceiptId),
           trim(concat(e.FirstName, ' ', e.LastName))::varchar, ReceiptInfoCode(r.ReceiptId)
    FROM Receipt r JOIN Status st ON st.StatusId = r.StatusId
    LEFT JOIN ThirdParty t ON t.ThirdPartyId = r.ThirdPartyId LEFT JOIN Store ss ON ss.StoreId = r.SourceStoreId
    LEFT JOIN Store ts ON ts.StoreId = r.TargetStoreId LEFT JOIN BoEmployee e ON e.EmployeeId = r.EmployeeId
    WHERE r.IntExt = p_IntExt AND r.IsDeleted = 'F'
      AND (p_ReceiptId IS NULL OR r.ReceiptId = p_ReceiptId)
      AND (p_ThirdPartyId IS NULL OR r.ThirdPartyId = p_ThirdPartyId)
      AND (p_SourceStoreCode IS NULL OR ss.StoreNumber = p_SourceStoreCode)
      AND (p_ExternalOrderNr IS NULL OR r.ExternalOrderNr ILIKE p_ExternalOrderNr || '%')
      AND (p_ExternalPackingNr IS NULL OR r.ExternalPackingNr ILIKE p_ExternalPackingNr || '%')
      AND (p_StatusGroupCode IS NULL OR r.StatusId IN (SELECT g.StatusId FROM StatusGroup g WHERE g.StatusGroupCode = p_StatusGroupCode))
      AND (p_StatusSystemCode IS NULL OR st.StatusSystemCode = p_StatusSystemCode)
      AND (p_FromDate IS NULL OR r.ReceivedDate >= p_FromDate)
      AND (p_ToDate IS NULL OR r.ReceivedDate < p_ToDate + interval '1 day')
      AND (p_InternalNr IS NULL OR r.InternalNr ILIKE p_InternalNr || '%')
      AND (p_PackingListNr IS NULL OR r.PackingListNr = p_PackingListNr)
      AND (p_EmployeeId IS NULL OR r.EmployeeId = p_EmployeeId)
      AND (p_TargetStoreCode IS NULL OR ts.StoreNumber = p_TargetStoreCode)
    ORDER BY r.ReceivedDate DESC, r.ReceiptId DESC
$$ LANGUAGE sql STABLE;

-- The matrix of one item and tab (1154): one row per SKU of the tab, CharValueList = its values
-- of the item's other char types in Sequence after the size (joined by », as EnterByMatrix splits).
CREATE FUNCTION Receipt_RowsPerMatrix(p_ItemId integer, p_ReceiptId integer, p_CharTypeIdTab integer, p_CharValueTab varchar, p_CharTypeIdHorz integer)
RETURNS TABLE (CharValueList varchar, CharValue varchar, CharTypeDesc varchar, HorizontalValue varchar, TabValue varchar, SkuId integer,
               SkuSerialId integer, ReceiptRowId integer, OrderRowId integer, AmtOrdered integer, AmtNotYetReceived integer,
               AmtReceived integer, AmtCorrected integer) AS $$
    SELECT coalesce((SELECT string_agg(coalesce(SkuCharOf(k.SkuId, c.CharTypeId), ''), '»' ORDER BY c.Sequence) FROM ItemCharType c
                     WHERE c.ItemId = p_ItemId AND c.IsDeleted = 'F' AND c.CharTypeId <> coalesce(p_CharTypeIdHorz, -1)), '')::varchar,
           coalesce(SkuCharOf(k.SkuId, p_CharTypeIdHorz), '')::varchar, coalesce(CharTypeText(p_CharTypeIdHorz, 1043), '')::varchar,
           coalesce(SkuCharOf(k.SkuId, p_CharTypeIdHorz), '')::varchar, coalesce(SkuCharOf(k.SkuId, p_CharTypeIdTab), '')::varchar,
           k.SkuId, coalesce(rr.SkuSerialId, (SELECT min(ss.SkuSerialId) FROM SkuSerial ss WHERE ss.SkuId = k.SkuId), -1),
           coalesce(rr.ReceiptRowId, -1), coalesce(n.ReceiptNoticeRowId, -1), coalesce(n.AmtOrdered, 0),
           CASE WHEN n.ReceiptNoticeRowId IS NULL THEN 0 ELSE greatest(NoticeRowLeft(n.ReceiptNoticeRowId, p_ReceiptId), 0) END,
           coalesce(rr.AmtReceived, 0), coalesce(rr.AmtCorrected, 0)
    FROM Sku k
    LEFT JOIN ReceiptRow rr ON rr.ReceiptId = p_ReceiptId AND rr.SkuId = k.SkuId
    LEFT JOIN (ReceiptNoticeRow n JOIN Receipt r ON r.ReceiptNoticeId = n.ReceiptNoticeId AND r.ReceiptId = p_ReceiptId) ON n.SkuId = k.SkuId
    WHERE k.SkuId IN (SELECT ItemSkusOfTab(p_ItemId, p_CharTypeIdTab, p_CharValueTab))
    ORDER BY 1, k.SkuId
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1092, 'Receipt_LoadById', 'SELECT ReceiptId, ReceiptNr, UIReceiptNr FROM Receipt WHERE ReceiptId = @ReceiptId', 0, 1),
(1095, 'Receipt_GetExtReceiptByCriteria',
 'SELECT * FROM ReceiptList(''E'', @ReceiptId::integer, @ThirdPartyId::integer, NULL, @ExternalOrderNr::varchar, @ExternalPackingNr::varchar,
    @StatusGroupCode::varchar, @FromDate::timestamp, @ToDate::timestamp, @InternalNr::varchar, @PackingListNr::varchar, @EmployeeId::integer,
    @TargetStoreCode::varchar, @StatusSystemCode::varchar)', 0, 12),
(1231, 'Receipt_GetIntReceiptByCriteria',
 'SELECT * FROM ReceiptList(''I'', @ReceiptId::integer, NULL, @SourceStoreCode::varchar, NULL, NULL,
    @StatusGroupCode::varchar, @FromDate::timestamp, @ToDate::timestamp, @InternalNr::varchar, @PackingListNr::varchar, @EmployeeId::integer,
    @TargetStoreCode::varchar, @StatusSystemCode::varchar)', 0, 10),
(1096, 'ThirdParty_GetThirdPartyCodes',
 'SELECT ThirdPartyId, ThirdPartyCode, ThirdPartyName, IsDeleted FROM ThirdParty WHERE IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY ThirdPartyCode', 0, 1),
(1097, 'ThirdParty_LoadById',
 'SELECT ThirdPartyId, ThirdPartyTypeId, E_mailAddress, ThirdPartyCode, IsDeleted, ThirdPartyName FROM ThirdParty WHERE ThirdPartyId = @ThirdPartyId', 0, 1),
(1236, 'ThirdParty_LoadByCode',
 'SELECT ThirdPartyId, ThirdPartyTypeId, E_mailAddress, ThirdPartyCode, IsDeleted, ThirdPartyName FROM ThirdParty
  WHERE lower(ThirdPartyCode) = lower(@ThirdPartyCode) AND (IsDeleted = ''F'' OR @IncludeDeleteds = ''T'')', 0, 2),
(1219, 'Receipt_MakeReceiptNr', 'Receipt_MakeReceiptNr', 2, 3),
(1217, 'Receipt_AddExtReceipt', 'Receipt_AddExt', 2, 8),
(1233, 'Receipt_AddIntReceipt', 'Receipt_AddInt', 2, 6),
(1213, 'Receipt_ChgExtReceipt', 'Receipt_ChgExt', 2, 8),
(1234, 'Receipt_ChgIntReceipt', 'Receipt_ChgInt', 2, 6),
(1221, 'Receipt_GetReceiptNoticeListByOntvangenVan',
 'SELECT n.ReceiptNoticeId, n.InternalNr, n.ExternalOrderNr, n.OrderDate, n.PlannedReceivingDate FROM ReceiptNotice n
  WHERE n.IntExt = @InternExtern AND n.TargetStoreId = @StoreId AND n.StatusId = StatusIdOf(@StatusSystemCode) AND n.IsDeleted = ''F''
    AND (@ThirdPartyId::integer IS NULL OR n.ThirdPartyId = @ThirdPartyId) AND (@SourceStoreId::integer IS NULL OR n.SourceStoreId = @SourceStoreId)
  ORDER BY n.OrderDate, n.InternalNr', 0, 5),
(1222, 'Receipt_InsReceiptDetail', 'Receipt_InsReceiptDetail', 2, 2),
(1224, 'ReceiptNotice_GetReceiptNoticeInfo',
 'SELECT n.ReceiptNoticeId, CASE WHEN n.StatusId = StatusIdOf(''New'') THEN ''OpenReceiptNotice'' ELSE ''ClosedReceiptNotice'' END AS StatusGroupCode,
         n.SourceStoreId, t.ThirdPartyCode, t.ThirdPartyName, n.ExternalOrderNr, n.TargetStoreId, n.PlannedReceivingDate, n.OrderDate,
         StatusText(n.StatusId, @LanguageId) AS StatusDesc,
         (SELECT count(*)::integer FROM Receipt r WHERE r.ReceiptNoticeId = n.ReceiptNoticeId AND r.StatusId <> StatusIdOf(''Cancelled'')) AS "CountedReceipts"
  FROM ReceiptNotice n LEFT JOIN ThirdParty t ON t.ThirdPartyId = n.ThirdPartyId WHERE n.InternalNr = @InternalNr', 0, 2),
(1225, 'ReceiptNotice_GetRowsByInternalNr',
 'SELECT b.BrandId, b.BrandName, ms.MdseNumber, m.ModelId, m.ModelName, i.ItemId, sum(nr.AmtOrdered)::integer AS AmtOrdered,
         sum(nr.AmtOrdered - NoticeRowLeft(nr.ReceiptNoticeRowId, -1))::integer AS AmtReceived,
         sum(greatest(NoticeRowLeft(nr.ReceiptNoticeRowId, -1), 0))::integer AS AmtDifference
  FROM ReceiptNotice n JOIN ReceiptNoticeRow nr ON nr.ReceiptNoticeId = n.ReceiptNoticeId JOIN Sku k ON k.SkuId = nr.SkuId
  JOIN Item i ON i.ItemId = k.ItemId JOIN Model m ON m.ModelId = i.ModelId JOIN Brand b ON b.BrandId = m.BrandId JOIN MdseStructure ms ON ms.MdseId = i.MdseId
  WHERE n.InternalNr = @InternalNr GROUP BY b.BrandId, b.BrandName, ms.MdseNumber, m.ModelId, m.ModelName, i.ItemId ORDER BY b.BrandName, m.ModelName', 0, 1),
(1226, 'Receipt_GetReceiptRowsPerItem', 'SELECT * FROM Receipt_RowsPerItem(@ReceiptId, @Met0Regels)', 0, 2),
(1154, 'Receipt_GetReceiptRowsPerMatrix',
 'SELECT * FROM Receipt_RowsPerMatrix(@ItemId, @ReceiptId, @CharTypeIdTab, @CharValueTab::varchar, @CharTypeIdHorz)', 0, 5),
(1155, 'Receipt_MatrixUpdate', 'Receipt_MatrixUpdate', 2, 11),
(1290, 'Receipt_ReceiptReceiveAll', 'Receipt_ReceiveAll', 2, 4),
(1295, 'Receipt_GetReceiptMatrixTabOrderAmt', 'Receipt_MatrixTabOrderAmt', 2, 5),
(1296, 'Receipt_ReceiptDeleteAmounts', 'Receipt_DeleteAmounts', 2, 4),
(1203, 'ReceiptNotice_CanReceiptNoticeBeClosed', 'ReceiptNotice_CanBeClosed', 2, 3),
(1204, 'ReceiptNotice_CloseReceiptNotice', 'ReceiptNotice_Close', 2, 3),
(1205, 'ReceiptNotice_CancelReceipt', 'Receipt_Cancel', 2, 3),
(1206, 'ReceiptNotice_CompleteReceipt', 'Receipt_Complete', 2, 5),
(1289, 'Receipt_MakeCorrectionReceipt', 'Receipt_MakeCorrection', 2, 3),
(1229, 'ReceiptNotice_FIFOReceipt', 'Receipt_FIFO', 2, 5),
(1305, 'Receipt_CountOpenReceipts', 'Receipt_CountOpen', 2, 2);

-- Line-printer reports of a receipt and of a notice (PrintStockMan: LPExtRecpt, LPIntRecpt,
-- LPExtRecNt, LPIntRecNt; BoRepDef rows in 71_receipts_data.sql): a header, then per model
-- (@Details 0) or per article (@Details 1) the amounts.
CREATE FUNCTION LP_ReceiptLines(p_ReceiptId integer, p_LanguageId integer, p_Details integer) RETURNS SETOF varchar AS $$
    SELECT line FROM (
        SELECT 0 AS k, ''::varchar AS o, (CASE r.IntExt WHEN 'E' THEN 'Externe ontvangst ' ELSE 'Interne ontvangst ' END) || r.UIReceiptNr
               || '  ' || StatusText(r.StatusId, p_LanguageId) AS line FROM Receipt r WHERE r.ReceiptId = p_ReceiptId
        UNION ALL SELECT 1, '', 'Van: ' || coalesce(t.ThirdPartyCode || ' ' || t.ThirdPartyName, s.StoreNumber || ' ' || s.StoreName, '')
               || '  Voor filiaal: ' || coalesce(ts.StoreNumber, '') FROM Receipt r LEFT JOIN ThirdParty t ON t.ThirdPartyId = r.ThirdPartyId
               LEFT JOIN Store s ON s.StoreId = r.SourceStoreId LEFT JOIN Store ts ON ts.StoreId = r.TargetStoreId WHERE r.ReceiptId = p_ReceiptId
        UNION ALL SELECT 2, '', 'Order/pakbon: ' || coalesce(r.InternalNr, '') || '  Datum: ' || to_char(r.ReceivedDate, 'DD-MM-YYYY')
               FROM Receipt r WHERE r.ReceiptId = p_ReceiptId
        UNION ALL SELECT 3, '', repeat('-', 48)
        UNION ALL SELECT 4, x.o, rpad(x.label, 36) || lpad(x.received::varchar, 6) || lpad(x.corrected::varchar, 6) FROM (
            SELECT CASE WHEN p_Details = 1 THEN coalesce(n.SkuNumber, '') || ' ' ELSE '' END || b.BrandName || ' ' || m.ModelName
                       || CASE WHEN p_Details = 1 THEN ' ' || coalesce(SkuCharOf(k.SkuId, 1), '') || ' ' || coalesce(SkuCharOf(k.SkuId, 2), '') ELSE '' END AS label,
                   (b.BrandName || m.ModelName || CASE WHEN p_Details = 1 THEN coalesce(n.SkuNumber, '') ELSE '' END)::varchar AS o,
                   sum(rr.AmtReceived)::integer AS received, sum(rr.AmtCorrected)::integer AS corrected
            FROM ReceiptRow rr JOIN Sku k ON k.SkuId = rr.SkuId JOIN Item i ON i.ItemId = k.ItemId JOIN Model m ON m.ModelId = i.ModelId
            JOIN Brand b ON b.BrandId = m.BrandId
            LEFT JOIN SkuSerial ss ON ss.SkuSerialId = rr.SkuSerialId LEFT JOIN SkuAlias n ON n.SkuAliasId = ss.PreferredSkuAliasId
            WHERE rr.ReceiptId = p_ReceiptId AND (rr.AmtReceived <> 0 OR rr.AmtCorrected <> 0)
            GROUP BY 1, 2) x
        UNION ALL SELECT 5, '', repeat('-', 48)
        UNION ALL SELECT 6, '', rpad('Totaal', 36) || lpad(coalesce(sum(rr.AmtReceived), 0)::varchar, 6) || lpad(coalesce(sum(rr.AmtCorrected), 0)::varchar, 6)
               FROM ReceiptRow rr WHERE rr.ReceiptId = p_ReceiptId) l
    ORDER BY k, o
$$ LANGUAGE sql STABLE;
CREATE FUNCTION LP_ReceiptNoticeLines(p_ReceiptNoticeId integer, p_LanguageId integer, p_Details integer) RETURNS SETOF varchar AS $$
    SELECT line FROM (
        SELECT 0 AS k, ''::varchar AS o, (CASE n.IntExt WHEN 'E' THEN 'Order ' ELSE 'Pakbon ' END) || n.InternalNr
               || '  ' || StatusText(n.StatusId, p_LanguageId) AS line FROM ReceiptNotice n WHERE n.ReceiptNoticeId = p_ReceiptNoticeId
        UNION ALL SELECT 1, '', 'Van: ' || coalesce(t.ThirdPartyCode || ' ' || t.ThirdPartyName, s.StoreNumber || ' ' || s.StoreName, '')
               || '  Voor filiaal: ' || coalesce(ts.StoreNumber, '') FROM ReceiptNotice n LEFT JOIN ThirdParty t ON t.ThirdPartyId = n.ThirdPartyId
               LEFT JOIN Store s ON s.StoreId = n.SourceStoreId LEFT JOIN Store ts ON ts.StoreId = n.TargetStoreId WHERE n.ReceiptNoticeId = p_ReceiptNoticeId
        UNION ALL SELECT 3, '', rpad('', 32) || lpad('Best', 5) || lpad('Ontv', 5) || lpad('Rest', 5)
        UNION ALL SELECT 4, x.o, rpad(x.label, 32) || lpad(x.ordered::varchar, 5) || lpad((x.ordered - x.lft)::varchar, 5) || lpad(x.lft::varchar, 5) FROM (
            SELECT CASE WHEN p_Details = 1 THEN coalesce(a.SkuNumber, '') || ' ' ELSE '' END || b.BrandName || ' ' || m.ModelName
                       || CASE WHEN p_Details = 1 THEN ' ' || coalesce(SkuCharOf(k.SkuId, 1), '') || ' ' || coalesce(SkuCharOf(k.SkuId, 2), '') ELSE '' END AS label,
                   (b.BrandName || m.ModelName || CASE WHEN p_Details = 1 THEN coalesce(a.SkuNumber, '') ELSE '' END)::varchar AS o,
                   sum(nr.AmtOrdered)::integer AS ordered, sum(greatest(NoticeRowLeft(nr.ReceiptNoticeRowId, -1), 0))::integer AS lft
            FROM ReceiptNoticeRow nr JOIN Sku k ON k.SkuId = nr.SkuId JOIN Item i ON i.ItemId = k.ItemId JOIN Model m ON m.ModelId = i.ModelId
            JOIN Brand b ON b.BrandId = m.BrandId
            LEFT JOIN SkuSerial ss ON ss.SkuSerialId = (SELECT min(x.SkuSerialId) FROM SkuSerial x WHERE x.SkuId = k.SkuId)
            LEFT JOIN SkuAlias a ON a.SkuAliasId = ss.PreferredSkuAliasId
            WHERE nr.ReceiptNoticeId = p_ReceiptNoticeId GROUP BY 1, 2) x) l
    ORDER BY k, o
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(8020, 'LP_ExtReceipt', 'SELECT LP_ReceiptLines(@ReceiptId, @languageId, @Details) AS line', 0, 3),
(8021, 'LP_IntReceipt', 'SELECT LP_ReceiptLines(@ReceiptId, @languageId, @Details) AS line', 0, 3),
(8022, 'LP_ExtReceiptNotice', 'SELECT LP_ReceiptNoticeLines(@ReceiptNoticeId, @languageId, @Details) AS line', 0, 3),
(8023, 'LP_IntReceiptNotice', 'SELECT LP_ReceiptNoticeLines(@ReceiptNoticeId, @languageId, @Details) AS line', 0, 3);

-- Labels of a receipt (1714) or of a notice (1715, @ReceiptId -1): a print job with one line per
-- article number of the receipt and its notice (or of the notice), PrintAmt = the amount of
-- @WhatToPrint (FormLabelPrintReceiptOptions' PrintAmountSelection: '0' still to receive, '1'
-- received on this receipt, '2' received in total on the notice (with this receipt), '3' the
-- notice's total) times @NumCopies; @ItemIdCollection: the chosen ItemIds, comma separated
-- (empty: all). No amount: no job, PrintJobId NULL.
CREATE FUNCTION PrintJob_FromReceipt(p_ReceiptId integer, p_ReceiptNoticeId integer, p_EmployeeId integer, p_Desc varchar,
                                     p_AutoRelease varchar, p_PrintGroupId integer, p_NumCopies integer, p_What varchar,
                                     p_Items varchar) RETURNS integer AS $$
DECLARE
    v_notice integer := p_ReceiptNoticeId;
    v_job integer;
BEGIN
    IF p_ReceiptId <> -1 THEN
        SELECT r.ReceiptNoticeId INTO v_notice FROM Receipt r WHERE r.ReceiptId = p_ReceiptId;
    END IF;
    INSERT INTO PrintJob (PrintJobEmployee, PrintJobDesc, PrintJobAutorelease, PrintGroupId)
    VALUES (p_EmployeeId, p_Desc, coalesce(p_AutoRelease, 'T'), p_PrintGroupId) RETURNING PrintJobId INTO v_job;
    INSERT INTO PrintJobLine (PrintJobId, LineSequence, SkuSerialId, PrintAmt)
    SELECT v_job, row_number() OVER (ORDER BY a.ItemId, a.SkuId), a.SkuSerialId, a.Amt * greatest(coalesce(p_NumCopies, 1), 1)
    FROM (SELECT s.ItemId, s.SkuId,
                 (SELECT min(ss.SkuSerialId) FROM SkuSerial ss WHERE ss.SkuId = s.SkuId AND ss.PreferredSkuAliasId IS NOT NULL AND ss.IsDeleted = 'F') AS SkuSerialId,
                 coalesce(CASE p_What
                     WHEN '0' THEN (SELECT greatest(NoticeRowLeft(n.ReceiptNoticeRowId, -1), 0) FROM ReceiptNoticeRow n
                                    WHERE n.ReceiptNoticeId = v_notice AND n.SkuId = s.SkuId)
                     WHEN '1' THEN (SELECT sum(rr.AmtReceived) FROM ReceiptRow rr WHERE rr.ReceiptId = p_ReceiptId AND rr.SkuId = s.SkuId)
                     WHEN '2' THEN (SELECT sum(rr.AmtReceived) FROM ReceiptRow rr JOIN Receipt r ON r.ReceiptId = rr.ReceiptId
                                    WHERE rr.SkuId = s.SkuId AND (r.ReceiptId = p_ReceiptId OR (r.ReceiptNoticeId = v_notice
                                          AND r.StatusId IN (StatusIdOf('Completed'), StatusIdOf('Corrected')))))
                     WHEN '3' THEN (SELECT n.AmtOrdered FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = v_notice AND n.SkuId = s.SkuId)
                 END, 0)::integer AS Amt
          FROM Sku s
          WHERE s.SkuId IN (SELECT rr.SkuId FROM ReceiptRow rr WHERE rr.ReceiptId = p_ReceiptId
                            UNION SELECT n.SkuId FROM ReceiptNoticeRow n WHERE n.ReceiptNoticeId = v_notice)
            AND (coalesce(p_Items, '') = '' OR s.ItemId = ANY (string_to_array(replace(p_Items, ' ', ''), ',')::integer[]))) a
    WHERE a.Amt > 0 AND a.SkuSerialId IS NOT NULL;
    IF NOT FOUND THEN
        DELETE FROM PrintJob WHERE PrintJobId = v_job;
        RETURN NULL;
    END IF;
    RETURN v_job;
END
$$ LANGUAGE plpgsql;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1714, 'PrintJob_GenerateFromReceipt',
 'SELECT PrintJob_FromReceipt(@ReceiptId, NULL, @EmployeeId, @Desc, @AutoRelease, @PrintGroupId, @NumCopies, @WhatToPrint, @ItemIdCollection) AS PrintJobId', 0, 8),
(1715, 'PrintJob_GenerateFromReceiptNotice',
 'SELECT PrintJob_FromReceipt(-1, @ReceiptNoticeId, @EmployeeId, @Desc, @AutoRelease, @PrintGroupId, @NumCopies, @WhatToPrint, @ItemIdCollection) AS PrintJobId', 0, 8);
