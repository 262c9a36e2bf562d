-- Internal shipments and shipment orders: the functions behind the stored procedures, then their
-- XQueryMap rows (StoreManApp.DataLayer DlShipment, DlShipmentOrder) and the line-printer statements of PrintStockMan.
-- Tables: 52_shipments_schema.sql. A shipment is open while New or Changed; only Completed shipments
-- (shipped amounts) and Corrected ones (the removed remainder of an order) count against an order.

-- Shipped / corrected per order row in the shipments that count, leaving out one shipment (-1: none).
CREATE FUNCTION OrderRowDone(p_OrderRowId integer, p_ExceptShipmentId integer, OUT Shipped integer, OUT Corrected integer) AS $$
    SELECT coalesce(sum(r.AmtShipped), 0)::integer, coalesce(sum(r.AmtCorrected), 0)::integer
    FROM ShipmentRow r JOIN Shipment s ON s.ShipmentId = r.ShipmentId JOIN Status st ON st.StatusId = s.StatusId
    WHERE r.OrderRowId = p_OrderRowId AND s.ShipmentId <> p_ExceptShipmentId AND st.StatusSystemCode IN ('Completed', 'Corrected')
$$ LANGUAGE sql STABLE;
-- What is still to be shipped of an order row (not below 0).
CREATE FUNCTION OrderRowRemainder(p_OrderRowId integer, p_ExceptShipmentId integer) RETURNS integer AS $$
    SELECT greatest(o.AmtOrdered - d.Shipped - d.Corrected, 0)
    FROM ShipmentOrderRow o, OrderRowDone(o.ShipmentOrderRowId, p_ExceptShipmentId) d
    WHERE o.ShipmentOrderRowId = p_OrderRowId
$$ LANGUAGE sql STABLE;
CREATE FUNCTION ShipmentIsOpen(p_ShipmentId integer) RETURNS boolean AS $$
    SELECT coalesce((SELECT st.StatusSystemCode IN ('New', 'Changed') FROM Shipment s JOIN Status st ON st.StatusId = s.StatusId
                     WHERE s.ShipmentId = p_ShipmentId), false)
$$ LANGUAGE sql STABLE;
CREATE FUNCTION StoreNumberOf(p_StoreId integer) RETURNS varchar AS $$
    SELECT StoreNumber FROM Store WHERE StoreId = p_StoreId
$$ LANGUAGE sql STABLE;

-- The rows of a shipment with their SKU, item and what the order still asks for them.
CREATE VIEW ShipmentRowInfo AS
SELECT r.ShipmentRowId, r.ShipmentId, r.SkuSerialId, ss.SkuId, k.ItemId, r.OrderRowId, r.AmtShipped, r.AmtCorrected,
       coalesce(o.AmtOrdered, 0) AS AmtOrdered,
       coalesce(OrderRowRemainder(r.OrderRowId, r.ShipmentId), 0) AS AmtToShip
FROM ShipmentRow r JOIN SkuSerial ss ON ss.SkuSerialId = r.SkuSerialId JOIN Sku k ON k.SkuId = ss.SkuId
     LEFT JOIN ShipmentOrderRow o ON o.ShipmentOrderRowId = r.OrderRowId;

-- 1237: shipments by the criteria of the main screen (NULL = any), or one shipment by @ShipmentId.
CREATE FUNCTION IntShipmentsByCriteria(p_ShipmentId integer, p_StatusGroupCode varchar, p_FromDate timestamp, p_ToDate timestamp,
    p_InternalNr varchar, p_EmployeeId integer, p_TargetStoreCode varchar, p_ReceivingStoreCode varchar, p_StatusSystemCode varchar)
RETURNS TABLE ("ShipmentId" integer, "UIShipmentNr" varchar, "ShipmentNr" integer, "InternalNr" varchar, "ShipmentOrderId" integer,
    "ShipmentDate" timestamp, "TargetStoreId" integer, "TargetStoreNumber" varchar, "TargetStoreName" varchar,
    "ReceivingStoreId" integer, "ReceivingStoreNumber" varchar, "ReceivingStoreName" varchar, "SourceStoreId" integer,
    "StatusSystemCode" varchar, "StatusDesc" varchar, "AmtShipped" integer, "AmtCorrected" integer) AS $$
    SELECT s.ShipmentId, s.UIShipmentNr, s.ShipmentNr, s.InternalNr, s.ShipmentOrderId, s.ShipmentDate,
           s.TargetStoreId, t.StoreNumber, t.StoreName, s.ReceivingStoreId, v.StoreNumber, v.StoreName, s.SourceStoreId,
           st.StatusSystemCode, StatusText(s.StatusId, 1043),
           (SELECT coalesce(sum(r.AmtShipped), 0)::integer FROM ShipmentRow r WHERE r.ShipmentId = s.ShipmentId),
           (SELECT coalesce(sum(r.AmtCorrected), 0)::integer FROM ShipmentRow r WHERE r.ShipmentId = s.ShipmentId)
    FROM Shipment s JOIN Status st ON st.StatusId = s.StatusId
         LEFT JOIN Store t ON t.StoreId = s.TargetStoreId LEFT JOIN Store v ON v.StoreId = s.ReceivingStoreId
    WHERE s.IntExt = 'I'
      AND (p_ShipmentId IS NULL OR s.ShipmentId = p_ShipmentId)
      AND (p_StatusGroupCode IS NULL OR EXISTS (SELECT 1 FROM StatusGroup g WHERE g.StatusGroupCode = p_StatusGroupCode AND g.StatusId = s.StatusId))
      AND (p_StatusSystemCode IS NULL OR lower(st.StatusSystemCode) = lower(p_StatusSystemCode))
      AND (p_FromDate IS NULL OR s.ShipmentDate >= date_trunc('day', p_FromDate))
      AND (p_ToDate IS NULL OR s.ShipmentDate < date_trunc('day', p_ToDate) + interval '1 day')
      AND (p_InternalNr IS NULL OR ArtMatch(s.InternalNr, replace(p_InternalNr, '*', '%')))
      AND (p_EmployeeId IS NULL OR s.EmployeeId = p_EmployeeId
           OR EXISTS (SELECT 1 FROM TransactionStatus ts WHERE ts.EntityType = 'Shipment' AND ts.EntityId = s.ShipmentId AND ts.EmployeeId = p_EmployeeId))
      AND (p_TargetStoreCode IS NULL OR t.StoreNumber = p_TargetStoreCode)
      AND (p_ReceivingStoreCode IS NULL OR v.StoreNumber = p_ReceivingStoreCode)
    ORDER BY s.ShipmentDate DESC, s.ShipmentId DESC
$$ LANGUAGE sql STABLE;

-- 1245: the next shipment number; shown as <current store number>.<number>.
CREATE FUNCTION Shipment_MakeShipmentNr(InExt varchar, OUT ShipmentNr integer, OUT UIShipmentNr varchar) AS $$
    SELECT n, coalesce(StoreNumberOf(CurrentStoreId()), '0') || '.' || n
    FROM (SELECT coalesce(max(s.ShipmentNr), 0) + 1 AS n FROM Shipment s WHERE s.IntExt = coalesce($1, 'I')) x
$$ LANGUAGE sql;

-- 1246: a new internal shipment (status New); -1 / '' mean "not chosen yet".
CREATE FUNCTION Shipment_AddIntShipment(ShipmentNr integer, InternalNr varchar, SourceStoreId integer, ShipmentDate timestamp,
    TargetStoreId integer, ReceivingStoreId integer, OUT ShipmentId integer) AS $$
    INSERT INTO Shipment (ShipmentNr, UIShipmentNr, IntExt, InternalNr, SourceStoreId, ShipmentDate, TargetStoreId, ReceivingStoreId, StatusId)
    VALUES ($1, coalesce(StoreNumberOf($3), '0') || '.' || $1, 'I', nullif($2, ''), $3, coalesce($4, LOCALTIMESTAMP),
            nullif($5, -1), nullif($6, -1), StatusIdOf('New'))
    RETURNING ShipmentId
$$ LANGUAGE sql;

-- 1251: the order's rows become the shipment's rows (amount 0); rows of another order without amounts go.
CREATE FUNCTION Shipment_InsShipmentDetail(ShipmentId integer, ShipmentOrderId integer) RETURNS void AS $$
    DELETE FROM ShipmentRow r WHERE r.ShipmentId = $1 AND r.AmtShipped = 0 AND r.AmtCorrected = 0
        AND (r.OrderRowId IS NULL OR r.OrderRowId NOT IN (SELECT o.ShipmentOrderRowId FROM ShipmentOrderRow o WHERE o.ShipmentOrderId = $2));
    INSERT INTO ShipmentRow (ShipmentId, SkuSerialId, OrderRowId)
    SELECT $1, o.SkuSerialId, o.ShipmentOrderRowId FROM ShipmentOrderRow o
    WHERE o.ShipmentOrderId = $2 AND NOT EXISTS (SELECT 1 FROM ShipmentRow r WHERE r.ShipmentId = $1 AND r.OrderRowId = o.ShipmentOrderRowId)
    ORDER BY o.ShipmentOrderRowId;
$$ LANGUAGE sql;

-- 1243: the shipment per model (item): what the order still asks, shipped and corrected.
CREATE FUNCTION ShipmentRowsPerItem(p_ShipmentId integer, p_Met0Regels varchar)
RETURNS TABLE ("ItemId" integer, "BrandName" varchar, "MdseNumber" varchar, "ModelName" varchar,
    "AmtOrdered" integer, "AmtShipped" integer, "AmtCorrected" integer) AS $$
    SELECT x.ItemId, b.BrandName, ms.MdseNumber, m.ModelName, x.o, x.s, x.c
    FROM (SELECT i.ItemId, sum(i.AmtToShip)::integer AS o, sum(i.AmtShipped)::integer AS s, sum(i.AmtCorrected)::integer AS c
          FROM ShipmentRowInfo i WHERE i.ShipmentId = p_ShipmentId GROUP BY i.ItemId) x
         JOIN Item it ON it.ItemId = x.ItemId JOIN Model m ON m.ModelId = it.ModelId JOIN Brand b ON b.BrandId = m.BrandId
         JOIN MdseStructure ms ON ms.MdseId = it.MdseId
    WHERE p_Met0Regels = 'T' OR x.o + x.s + x.c <> 0
    ORDER BY b.BrandName, m.ModelName, x.ItemId
$$ LANGUAGE sql STABLE;

-- 1262: one row per SKU of the item (the tab's colour only, when given), in the matrix's receipt-named
-- columns: AmtOrdered = ordered, AmtNotYetReceived = still to ship before this shipment, AmtReceived =
-- shipped in this shipment; CharValueList = the values of the item's char types after the first (»).
CREATE FUNCTION ShipmentRowsPerMatrix(p_ItemId integer, p_ShipmentId integer, p_CharTypeIdTab integer, p_CharValueTab varchar, p_CharTypeIdHorz integer)
RETURNS TABLE ("SkuId" integer, "SkuSerialId" integer, "ReceiptRowId" integer, "OrderRowId" integer, "AmtOrdered" integer,
    "AmtNotYetReceived" integer, "AmtReceived" integer, "AmtCorrected" integer, "CharValueList" varchar, "CharValue" varchar,
    "CharTypeDesc" varchar, "HorizontalValue" varchar, "TabValue" varchar) AS $$
    SELECT k.SkuId, ss.SkuSerialId, coalesce(r.ShipmentRowId, -1), coalesce(r.OrderRowId, o.ShipmentOrderRowId, -1),
           coalesce(o.AmtOrdered, 0), coalesce(OrderRowRemainder(o.ShipmentOrderRowId, p_ShipmentId), 0),
           coalesce(r.AmtShipped, 0), coalesce(r.AmtCorrected, 0),
           (SELECT string_agg(coalesce(SkuCharOf(k.SkuId, ict.CharTypeId), ''), '»' ORDER BY ict.Sequence)
            FROM ItemCharType ict WHERE ict.ItemId = k.ItemId AND ict.IsDeleted = 'F' AND ict.CharTypeId <> coalesce(p_CharTypeIdHorz, -1))::varchar,
           SkuCharOf(k.SkuId, p_CharTypeIdHorz), CharTypeText(p_CharTypeIdHorz, 1043),
           coalesce(SkuCharOf(k.SkuId, p_CharTypeIdHorz), ''), coalesce(SkuCharOf(k.SkuId, p_CharTypeIdTab), '')
    FROM Sku k JOIN SkuSerial ss ON ss.SkuId = k.SkuId AND ss.IsDeleted = 'F'
         JOIN Shipment s ON s.ShipmentId = p_ShipmentId
         LEFT JOIN ShipmentOrderRow o ON o.ShipmentOrderId = s.ShipmentOrderId AND o.SkuSerialId = ss.SkuSerialId
         LEFT JOIN ShipmentRow r ON r.ShipmentId = s.ShipmentId AND r.SkuSerialId = ss.SkuSerialId
    WHERE k.ItemId = p_ItemId AND k.IsDeleted = 'F'
      AND (p_CharValueTab IS NULL OR p_CharTypeIdTab IS NULL OR p_CharTypeIdTab = -1 OR SkuCharOf(k.SkuId, p_CharTypeIdTab) = p_CharValueTab)
    ORDER BY 9, 12
$$ LANGUAGE sql STABLE;

-- 1263: an amount entered in the matrix: updates the shipment row or adds one (the SKU's order row,
-- if any). Only an open shipment takes amounts.
CREATE FUNCTION Shipment_MatrixUpdate(Itemid integer, ShipmentId integer, SkuId integer, UnknownSkuId integer, ShipmentRowId integer,
    AmtShipped integer, AmtCorrected integer, Note varchar, SkuNumber varchar, CharTypeStr varchar, CharValueStr varchar)
RETURNS TABLE ("Type" varchar, "Code" varchar, "Message" varchar, "NewShipmentRowId" integer, "NewUnknownSkuId" integer) AS $$
#variable_conflict use_column
DECLARE
    v_row integer := Shipment_MatrixUpdate.ShipmentRowId;
    v_serial integer;
BEGIN
    IF NOT ShipmentIsOpen(Shipment_MatrixUpdate.ShipmentId) THEN
        RETURN QUERY SELECT 'Error'::varchar, '1263'::varchar, 'Verzending is niet meer open'::varchar, v_row, -1;
        RETURN;
    END IF;
    IF v_row IS NULL OR v_row = -1 THEN
        SELECT min(ss.SkuSerialId) INTO v_serial FROM SkuSerial ss WHERE ss.SkuId = Shipment_MatrixUpdate.SkuId AND ss.IsDeleted = 'F';
        SELECT r.ShipmentRowId INTO v_row FROM ShipmentRow r
        WHERE r.ShipmentId = Shipment_MatrixUpdate.ShipmentId AND r.SkuSerialId = v_serial LIMIT 1;
    END IF;
    IF v_row IS NULL OR v_row = -1 THEN
        INSERT INTO ShipmentRow (ShipmentId, SkuSerialId, OrderRowId, AmtShipped, AmtCorrected, Note)
        SELECT Shipment_MatrixUpdate.ShipmentId, v_serial,
               (SELECT o.ShipmentOrderRowId FROM ShipmentOrderRow o JOIN Shipment s ON s.ShipmentOrderId = o.ShipmentOrderId
                WHERE s.ShipmentId = Shipment_MatrixUpdate.ShipmentId AND o.SkuSerialId = v_serial LIMIT 1),
               coalesce(Shipment_MatrixUpdate.AmtShipped, 0), coalesce(Shipment_MatrixUpdate.AmtCorrected, 0), Shipment_MatrixUpdate.Note
        RETURNING ShipmentRowId INTO v_row;
    ELSE
        UPDATE ShipmentRow SET AmtShipped = coalesce(Shipment_MatrixUpdate.AmtShipped, 0),
               AmtCorrected = coalesce(Shipment_MatrixUpdate.AmtCorrected, 0), Note = Shipment_MatrixUpdate.Note
        WHERE ShipmentRowId = v_row;
    END IF;
    RETURN QUERY SELECT 'Ok'::varchar, ''::varchar, ''::varchar, v_row, coalesce(Shipment_MatrixUpdate.UnknownSkuId, -1);
END $$ LANGUAGE plpgsql;

-- 1297: the amount of a tab (a colour) of the item: still to ship plus shipped in this shipment.
CREATE FUNCTION Shipment_GetMatrixTabOrderAmt(ItemId integer, ShipmentId integer, CharTypeId integer, CharRefValueId integer,
    OUT AmtOrdered integer) AS $$
    SELECT coalesce(sum(m."AmtNotYetReceived" + m."AmtReceived"), 0)::integer
    FROM ShipmentRowsPerMatrix($1, $2, $3, (SELECT v.CharValue FROM CharRefValue v WHERE v.CharRefValueId = $4), -1) m
$$ LANGUAGE sql;

-- 1298: clears the amounts of an item (of one tab's colour, when given) in a shipment.
CREATE FUNCTION Shipment_DeleteAmounts(ShipmentId integer, ItemId integer, CharTypeIdTab integer, CharValueTab varchar) RETURNS void AS $$
    UPDATE ShipmentRow r SET AmtShipped = 0, AmtCorrected = 0
    FROM SkuSerial ss JOIN Sku k ON k.SkuId = ss.SkuId
    WHERE r.ShipmentId = $1 AND ss.SkuSerialId = r.SkuSerialId AND k.ItemId = $2 AND ShipmentIsOpen($1)
      AND ($4 IS NULL OR SkuCharOf(k.SkuId, $3) = $4)
$$ LANGUAGE sql;

-- Stock moves from the source store to the target store (its first depot: the stock room before the shop).
CREATE FUNCTION ShipmentMoveStock(p_StoreId integer, p_SkuId integer, p_Amount integer) RETURNS void AS $$
    INSERT INTO SkuInStock (StorageDepotId, SkuId, InStockAmt)
    SELECT d.StorageDepotId, p_SkuId, p_Amount FROM StorageDepot d
    WHERE d.StoreId = p_StoreId AND d.IsDeleted = 'F' ORDER BY d.IsSalesFloor, d.StorageDepotId LIMIT 1
    ON CONFLICT (StorageDepotId, SkuId) DO UPDATE SET InStockAmt = SkuInStock.InStockAmt + EXCLUDED.InStockAmt
$$ LANGUAGE sql;

-- 1257: completes an open shipment: the stock moves, the order closes when nothing is left of it.
-- Returns the new status ('' = not done).
CREATE FUNCTION Shipment_Complete(ShipmentId integer, EmployeeLogName varchar, Remark varchar, OUT StatusSystemCode varchar) AS $$
#variable_conflict use_column
DECLARE
    v_s Shipment%ROWTYPE;
    v_emp integer := (SELECT e.EmployeeId FROM BoEmployee e WHERE e.LogName = Shipment_Complete.EmployeeLogName);
BEGIN
    SELECT * INTO v_s FROM Shipment s WHERE s.ShipmentId = Shipment_Complete.ShipmentId;
    IF NOT ShipmentIsOpen(v_s.ShipmentId) THEN
        StatusSystemCode := '';
        RETURN;
    END IF;
    PERFORM ShipmentMoveStock(v_s.SourceStoreId, i.SkuId, -i.AmtShipped) FROM ShipmentRowInfo i
        WHERE i.ShipmentId = v_s.ShipmentId AND i.AmtShipped <> 0;
    PERFORM ShipmentMoveStock(v_s.TargetStoreId, i.SkuId, i.AmtShipped) FROM ShipmentRowInfo i
        WHERE i.ShipmentId = v_s.ShipmentId AND i.AmtShipped <> 0 AND v_s.TargetStoreId <> v_s.SourceStoreId;
    UPDATE Shipment SET StatusId = StatusIdOf('Completed'), EmployeeId = v_emp, CompletionDate = LOCALTIMESTAMP,
           Remark = Shipment_Complete.Remark
    WHERE ShipmentId = v_s.ShipmentId;
    PERFORM AddTransactionStatus('Shipment', v_s.ShipmentId, StatusIdOf('Completed'), v_emp, Shipment_Complete.Remark);
    IF v_s.ShipmentOrderId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM ShipmentOrderRow o
            WHERE o.ShipmentOrderId = v_s.ShipmentOrderId AND OrderRowRemainder(o.ShipmentOrderRowId, -1) > 0) THEN
        UPDATE ShipmentOrder SET StatusId = StatusIdOf('Completed') WHERE ShipmentOrderId = v_s.ShipmentOrderId;
    END IF;
    StatusSystemCode := 'Completed';
END $$ LANGUAGE plpgsql;

-- 1258: cancels an open shipment (no stock moves).
CREATE FUNCTION Shipment_Cancel(ShipmentId integer, EmployeeLogName varchar, Remark varchar) RETURNS void AS $$
#variable_conflict use_column
DECLARE
    v_emp integer := (SELECT e.EmployeeId FROM BoEmployee e WHERE e.LogName = Shipment_Cancel.EmployeeLogName);
BEGIN
    IF ShipmentIsOpen(Shipment_Cancel.ShipmentId) THEN
        UPDATE Shipment SET StatusId = StatusIdOf('Cancelled'), EmployeeId = v_emp, Remark = Shipment_Cancel.Remark
        WHERE ShipmentId = Shipment_Cancel.ShipmentId;
        PERFORM AddTransactionStatus('Shipment', Shipment_Cancel.ShipmentId, StatusIdOf('Cancelled'), v_emp, Shipment_Cancel.Remark);
    END IF;
END $$ LANGUAGE plpgsql;

-- 1291: a correction shipment (status Corrected) that writes off what is left of an order.
CREATE FUNCTION Shipment_MakeCorrection(InternalNr varchar, OUT ShipmentId integer) AS $$
#variable_conflict use_column
DECLARE
    v_o ShipmentOrder%ROWTYPE;
    v_nr integer;
BEGIN
    SELECT * INTO v_o FROM ShipmentOrder o WHERE o.InternalNr = Shipment_MakeCorrection.InternalNr;
    SELECT m.ShipmentNr INTO v_nr FROM Shipment_MakeShipmentNr('I') m;
    INSERT INTO Shipment (ShipmentNr, UIShipmentNr, IntExt, ShipmentOrderId, InternalNr, SourceStoreId, TargetStoreId, ReceivingStoreId, StatusId)
    VALUES (v_nr, coalesce(StoreNumberOf(v_o.SourceStoreId), '0') || '.' || v_nr, 'I', v_o.ShipmentOrderId, v_o.InternalNr,
            v_o.SourceStoreId, v_o.TargetStoreId, v_o.ReceivingStoreId, StatusIdOf('Corrected'))
    RETURNING Shipment.ShipmentId INTO ShipmentId;
    INSERT INTO ShipmentRow (ShipmentId, SkuSerialId, OrderRowId, AmtCorrected, Remark)
    SELECT Shipment_MakeCorrection.ShipmentId, o.SkuSerialId, o.ShipmentOrderRowId, OrderRowRemainder(o.ShipmentOrderRowId, -1), 'Restant'
    FROM ShipmentOrderRow o WHERE o.ShipmentOrderId = v_o.ShipmentOrderId AND OrderRowRemainder(o.ShipmentOrderRowId, -1) > 0;
END $$ LANGUAGE plpgsql;

-- 1306: open (New, Changed) shipments of a kind ('I' internal).
CREATE FUNCTION Shipment_CountOpen(InExt varchar, OUT "Count" integer) AS $$
    SELECT count(*)::integer FROM Shipment s WHERE s.IntExt = $1 AND ShipmentIsOpen(s.ShipmentId)
$$ LANGUAGE sql;

-- Orders: what each order row still asks.
CREATE VIEW ShipmentOrderRowInfo AS
SELECT o.ShipmentOrderRowId, o.ShipmentOrderId, o.SkuSerialId, ss.SkuId, k.ItemId, o.AmtOrdered, d.Shipped, d.Corrected,
       OrderRowRemainder(o.ShipmentOrderRowId, -1) AS AmtDifference
FROM ShipmentOrderRow o JOIN SkuSerial ss ON ss.SkuSerialId = o.SkuSerialId JOIN Sku k ON k.SkuId = ss.SkuId,
     LATERAL OrderRowDone(o.ShipmentOrderRowId, -1) d;
CREATE FUNCTION ShipmentOrderInOpenShipment(p_ShipmentOrderId integer) RETURNS integer AS $$
    SELECT min(s.ShipmentId) FROM Shipment s WHERE s.ShipmentOrderId = p_ShipmentOrderId AND ShipmentIsOpen(s.ShipmentId)
$$ LANGUAGE sql STABLE;

-- 6206: may the order be closed? Rows: the open shipment that still holds it ('X' = unknown order),
-- and whether its amounts are all shipped (ShipmentAmtOk 'T'); the same two as OUTPUT values.
CREATE FUNCTION ShipmentOrder_CanBeClosed(InternalNr varchar, OUT OrderOk varchar, OUT ShipmentAmtOk varchar, OUT rs refcursor) AS $$
#variable_conflict use_column
DECLARE
    v_id integer := (SELECT o.ShipmentOrderId FROM ShipmentOrder o WHERE o.InternalNr = ShipmentOrder_CanBeClosed.InternalNr);
    v_open integer := ShipmentOrderInOpenShipment(v_id);
BEGIN
    ShipmentAmtOk := CASE WHEN EXISTS (SELECT 1 FROM ShipmentOrderRowInfo i WHERE i.ShipmentOrderId = v_id AND i.AmtDifference > 0) THEN 'F' ELSE 'T' END;
    OrderOk := CASE WHEN v_id IS NOT NULL AND v_open IS NULL THEN 'T' ELSE 'F' END;
    OPEN rs FOR SELECT CASE WHEN v_id IS NULL THEN 'X' ELSE (SELECT s.UIShipmentNr FROM Shipment s WHERE s.ShipmentId = v_open) END::varchar AS "OpenShipmentNr",
                       (SELECT StatusText(s.StatusId, 1043) FROM Shipment s WHERE s.ShipmentId = v_open)::varchar AS "OpenShipmentStatus",
                       ShipmentAmtOk::varchar AS "ShipmentAmtOk";
END $$ LANGUAGE plpgsql;

-- 6207: closes the order (status Completed).
CREATE FUNCTION ShipmentOrder_Close(InternalNr varchar, ShipmentStatusOk varchar, ShipmentAmtOk varchar) RETURNS void AS $$
    UPDATE ShipmentOrder SET StatusId = StatusIdOf('Completed') WHERE InternalNr = $1
$$ LANGUAGE sql;

-- 6212: the orders of a status (target store -1 = all) with their amounts; ToSelect 'F' = in an open shipment.
CREATE FUNCTION OpenShipmentOrderList(p_StatusSystemCode varchar, p_TargetStoreId integer)
RETURNS TABLE ("InternalNr" varchar, "PlannedShipmentDate" timestamp, "TargetStoreId" integer, "ReceivingStoreId" integer,
    "AmtOrdered" integer, "AmtShipped" integer, "AmtCorrected" integer, "AmtDifference" integer, "ToSelect" varchar) AS $$
    SELECT o.InternalNr, o.PlannedShipmentDate, o.TargetStoreId, o.ReceivingStoreId,
           coalesce(sum(i.AmtOrdered), 0)::integer, coalesce(sum(i.Shipped), 0)::integer, coalesce(sum(i.Corrected), 0)::integer,
           coalesce(sum(i.AmtDifference), 0)::integer,
           (CASE WHEN ShipmentOrderInOpenShipment(o.ShipmentOrderId) IS NULL THEN 'T' ELSE 'F' END)::varchar
    FROM ShipmentOrder o JOIN Status st ON st.StatusId = o.StatusId LEFT JOIN ShipmentOrderRowInfo i ON i.ShipmentOrderId = o.ShipmentOrderId
    WHERE o.IntExt = 'I' AND o.IsDeleted = 'F' AND lower(st.StatusSystemCode) = lower(p_StatusSystemCode)
      AND (p_TargetStoreId IS NULL OR p_TargetStoreId = -1 OR o.TargetStoreId = p_TargetStoreId)
    GROUP BY o.ShipmentOrderId
    ORDER BY o.PlannedShipmentDate, o.InternalNr
$$ LANGUAGE sql STABLE;

-- 6213: an order's header; StatusGroupCode 'OpenShipmentOrder' while it may still be shipped.
CREATE FUNCTION ShipmentOrderInfo(p_InternalNr varchar, p_LanguageId integer)
RETURNS TABLE ("ShipmentOrderId" integer, "InternalNr" varchar, "StatusGroupCode" varchar, "StatusSystemCode" varchar, "StatusDesc" varchar,
    "ReceivingStoreId" integer, "TargetStoreId" integer, "OrderDate" timestamp, "PlannedShipmentDate" timestamp,
    "AmtOrdered" integer, "CountedShipments" integer) AS $$
    SELECT o.ShipmentOrderId, o.InternalNr,
           (CASE WHEN EXISTS (SELECT 1 FROM StatusGroup g WHERE g.StatusGroupCode = 'OpenShipmentOrder' AND g.StatusId = o.StatusId)
                 THEN 'OpenShipmentOrder' ELSE 'ClosedShipmentOrder' END)::varchar,
           st.StatusSystemCode, StatusText(o.StatusId, p_LanguageId), o.ReceivingStoreId, o.TargetStoreId, o.OrderDate, o.PlannedShipmentDate,
           (SELECT coalesce(sum(r.AmtOrdered), 0)::integer FROM ShipmentOrderRow r WHERE r.ShipmentOrderId = o.ShipmentOrderId),
           (SELECT count(*)::integer FROM Shipment s JOIN Status ss ON ss.StatusId = s.StatusId
            WHERE s.ShipmentOrderId = o.ShipmentOrderId AND ss.StatusSystemCode = 'Completed')
    FROM ShipmentOrder o JOIN Status st ON st.StatusId = o.StatusId
    WHERE o.InternalNr = p_InternalNr
$$ LANGUAGE sql STABLE;

-- 6215: an order per model, with the current store's stock (the grid adds AmtOrdered2/AmtDifference2).
CREATE FUNCTION ShipmentOrderRowsByInternalOrder(p_InternalNr varchar)
RETURNS TABLE ("BrandId" integer, "BrandName" varchar, "MdseNumber" varchar, "ModelId" integer, "ModelName" varchar, "ItemId" integer,
    "AmtOrdered" integer, "AmtShipped" integer, "AmtDifference" integer, "InStockAmt" integer) AS $$
    SELECT b.BrandId, b.BrandName, ms.MdseNumber, m.ModelId, m.ModelName, it.ItemId,
           sum(i.AmtOrdered)::integer, sum(i.Shipped)::integer, sum(i.AmtDifference)::integer,
           sum(SkuStock(i.SkuId, o.SourceStoreId))::integer
    FROM ShipmentOrder o JOIN ShipmentOrderRowInfo i ON i.ShipmentOrderId = o.ShipmentOrderId
         JOIN Item it ON it.ItemId = i.ItemId JOIN Model m ON m.ModelId = it.ModelId JOIN Brand b ON b.BrandId = m.BrandId
         JOIN MdseStructure ms ON ms.MdseId = it.MdseId
    WHERE o.InternalNr = p_InternalNr
    GROUP BY b.BrandId, b.BrandName, ms.MdseNumber, m.ModelId, m.ModelName, it.ItemId
    ORDER BY b.BrandName, m.ModelName
$$ LANGUAGE sql STABLE;

-- Line printer (PrintStockMan): LPShipment (a shipment) and LPShipOrd (an order); @Details 1 = per SKU.
CREATE FUNCTION LP_Shipment(p_ShipmentId integer, p_LanguageId integer, p_Details integer) RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS s, '' AS k, 'Verzending ' || s.UIShipmentNr || ' (' || StatusText(s.StatusId, p_LanguageId) || ')' AS line
        FROM Shipment s WHERE s.ShipmentId = p_ShipmentId
        UNION ALL
        SELECT 1, '', 'Opdracht ' || coalesce(s.InternalNr, '-') || '  datum ' || to_char(s.ShipmentDate, 'DD-MM-YYYY')
        FROM Shipment s WHERE s.ShipmentId = p_ShipmentId
        UNION ALL
        SELECT 2, '', 'Van ' || coalesce(StoreNumberOf(s.SourceStoreId), '') || '  naar ' || coalesce(StoreNumberOf(s.TargetStoreId), '')
               || '  via ' || coalesce(StoreNumberOf(s.ReceivingStoreId), '')
        FROM Shipment s WHERE s.ShipmentId = p_ShipmentId
        UNION ALL
        SELECT 3, b.BrandName || m.ModelName, rpad(b.BrandName || ' ' || m.ModelName, 30) || lpad(sum(i.AmtShipped)::text, 6) || lpad(sum(i.AmtCorrected)::text, 6)
        FROM ShipmentRowInfo i JOIN Item it ON it.ItemId = i.ItemId JOIN Model m ON m.ModelId = it.ModelId JOIN Brand b ON b.BrandId = m.BrandId
        WHERE i.ShipmentId = p_ShipmentId GROUP BY b.BrandName, m.ModelName HAVING sum(i.AmtShipped) + sum(i.AmtCorrected) <> 0
        UNION ALL
        SELECT 4, b.BrandName || m.ModelName || n.SkuNumber, '  ' || rpad(n.SkuNumber, 28) || lpad(i.AmtShipped::text, 6) || lpad(i.AmtCorrected::text, 6)
        FROM ShipmentRowInfo i JOIN SkuNumberView n ON n.SkuId = i.SkuId JOIN Item it ON it.ItemId = i.ItemId
             JOIN Model m ON m.ModelId = it.ModelId JOIN Brand b ON b.BrandId = m.BrandId
        WHERE i.ShipmentId = p_ShipmentId AND p_Details = 1 AND i.AmtShipped + i.AmtCorrected <> 0
        UNION ALL
        SELECT 5, '', 'Totaal verzonden ' || coalesce(sum(r.AmtShipped), 0) FROM ShipmentRow r WHERE r.ShipmentId = p_ShipmentId
    ) x ORDER BY CASE WHEN s IN (3, 4) THEN 3 ELSE s END, k, s
$$ LANGUAGE sql STABLE;
CREATE FUNCTION LP_ShipmentOrder(p_ShipmentOrderId integer, p_LanguageId integer, p_Details integer) RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS s, '' AS k, 'Verzendopdracht ' || o.InternalNr || ' (' || StatusText(o.StatusId, p_LanguageId) || ')' AS line
        FROM ShipmentOrder o WHERE o.ShipmentOrderId = p_ShipmentOrderId
        UNION ALL
        SELECT 1, '', 'Voor ' || coalesce(StoreNumberOf(o.TargetStoreId), '') || '  via ' || coalesce(StoreNumberOf(o.ReceivingStoreId), '')
               || '  gepland ' || coalesce(to_char(o.PlannedShipmentDate, 'DD-MM-YYYY'), '-')
        FROM ShipmentOrder o WHERE o.ShipmentOrderId = p_ShipmentOrderId
        UNION ALL
        SELECT 3, b.BrandName || m.ModelName, rpad(b.BrandName || ' ' || m.ModelName, 30) || lpad(sum(i.AmtOrdered)::text, 6) || lpad(sum(i.AmtDifference)::text, 6)
        FROM ShipmentOrderRowInfo i JOIN Item it ON it.ItemId = i.ItemId JOIN Model m ON m.ModelId = it.ModelId JOIN Brand b ON b.BrandId = m.BrandId
        WHERE i.ShipmentOrderId = p_ShipmentOrderId GROUP BY b.BrandName, m.ModelName
        UNION ALL
        SELECT 4, b.BrandName || m.ModelName || n.SkuNumber, '  ' || rpad(n.SkuNumber, 28) || lpad(i.AmtOrdered::text, 6) || lpad(i.AmtDifference::text, 6)
        FROM ShipmentOrderRowInfo i JOIN SkuNumberView n ON n.SkuId = i.SkuId JOIN Item it ON it.ItemId = i.ItemId
             JOIN Model m ON m.ModelId = it.ModelId JOIN Brand b ON b.BrandId = m.BrandId
        WHERE i.ShipmentOrderId = p_ShipmentOrderId AND p_Details = 1
    ) x ORDER BY CASE WHEN s IN (3, 4) THEN 3 ELSE s END, k, s
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1237, 'Shipment_GetIntShipmentsByCriteria',
 'SELECT * FROM IntShipmentsByCriteria(@ShipmentId, @StatusGroupCode, @FromDate, @ToDate, @InternalNr, @EmployeeId, @TargetStoreCode, @ReceivingStoreCode, @StatusSystemCode)', 0, 9),
(1241, 'Shipment_GetShipmentStatusList',
 'SELECT ts.TransactionStatusId, ts.StatusDate, st.StatusSystemCode, StatusText(ts.StatusId, 1043) AS StatusDesc,
         ts.EmployeeId, coalesce(e.FirstName || '' '', '''') || coalesce(e.LastName, '''') AS EmployeeName, ts.Remark
  FROM TransactionStatus ts JOIN Status st ON st.StatusId = ts.StatusId LEFT JOIN BoEmployee e ON e.EmployeeId = ts.EmployeeId
  WHERE ts.EntityType = @EntityTypeSystemCode AND ts.EntityId = @EntityId ORDER BY ts.StatusDate, ts.TransactionStatusId', 0, 2),
(1243, 'Shipment_GetShipmentRowsPerItem', 'SELECT * FROM ShipmentRowsPerItem(@ShipmentId, @Met0Regels)', 0, 2),
(1244, 'Shipment_ChgIntShipment',
 'UPDATE Shipment SET ShipmentOrderId = @ShipmentOrderId, InternalNr = nullif(@InternalNr::varchar, ''''), ShipmentDate = @ShipmentDate,
         TargetStoreId = nullif(@TargetStoreId::integer, -1), ReceivingStoreId = nullif(@ReceivingStoreId::integer, -1)
  WHERE ShipmentId = @ShipmentId AND ShipmentIsOpen(@ShipmentId)', 0, 6),
(1245, 'Shipment_MakeShipmentNr', 'Shipment_MakeShipmentNr', 2, 3),
(1246, 'Shipment_AddIntShipment', 'Shipment_AddIntShipment', 2, 7),
(1251, 'Shipment_InsShipmentDetail', 'Shipment_InsShipmentDetail', 2, 2),
(1257, 'Shipment_Complete', 'Shipment_Complete', 2, 4),
(1258, 'Shipment_Cancel', 'Shipment_Cancel', 2, 3),
(1262, 'Shipment_GetShipmentRowsPerMatrix',
 'SELECT * FROM ShipmentRowsPerMatrix(@ItemId, @ShipmentId, @CharTypeIdTab, @CharValueTab, @CharTypeIdHorz)', 0, 5),
(1263, 'Shipment_MatrixUpdate', 'Shipment_MatrixUpdate', 2, 11),
(1291, 'Shipment_MakeCorrectionShipment', 'Shipment_MakeCorrection', 2, 2),
(1292, 'Shipment_DeleteShipment',
 'DELETE FROM ShipmentRow WHERE ShipmentId = @ShipmentId AND ShipmentIsOpen(@ShipmentId);
  DELETE FROM Shipment WHERE ShipmentId = @ShipmentId AND ShipmentIsOpen(@ShipmentId)', 0, 1),
(1294, 'Shipment_ChgShipmentStatus',
 'UPDATE Shipment SET StatusId = StatusIdOf(@StatusSystemCode) WHERE ShipmentId = @ShipmentId', 0, 2),
(1297, 'Shipment_GetMatrixTabOrderAmt', 'Shipment_GetMatrixTabOrderAmt', 2, 5),
(1298, 'Shipment_DeleteAmounts', 'Shipment_DeleteAmounts', 2, 4),
(1306, 'Shipment_CountOpenShipments', 'Shipment_CountOpen', 2, 2),
(6206, 'ShipmentOrder_CanBeClosed', 'ShipmentOrder_CanBeClosed', 2, 3),
(6207, 'ShipmentOrder_Close', 'ShipmentOrder_Close', 2, 3),
(6212, 'ShipmentOrder_GetOpenShipmentOrderList', 'SELECT * FROM OpenShipmentOrderList(@StatusSystemCode, @TargetStoreId)', 0, 2),
(6213, 'ShipmentOrder_GetShipmentOrderInfo', 'SELECT * FROM ShipmentOrderInfo(@InternalNr, @LanguageId)', 0, 2),
(6215, 'ShipmentOrder_GetRowsByInternalOrder', 'SELECT * FROM ShipmentOrderRowsByInternalOrder(@InternalNr)', 0, 1),
(6708, 'Shipment_LoadById', 'SELECT ShipmentId, ShipmentNr, UIShipmentNr FROM Shipment WHERE ShipmentId = @ShipmentId', 0, 1),
(8040, 'LP_Shipment', 'SELECT line FROM LP_Shipment(@ShipmentId, @languageId, @Details)', 0, 3),
(8041, 'LP_ShipmentOrder', 'SELECT line FROM LP_ShipmentOrder(@ShipmentOrderId, @languageId, @Details)', 0, 3);
