-- Transfer requests (StoreManApp.DataLayer DlTransferRequest, DlSku.GetTransferRequestDataBySkuNumber).
-- Tables: 56_transferreq_schema.sql; status history: TransactionStatus (43_inventory_queries.sql),
-- EntityType 'TransferRequest'.

-- 6517: a new transfer request number of the current store.
CREATE FUNCTION TransferReq_MakeNr(OUT TransferRequestNr integer, OUT UITransferRequestNr varchar) AS $$
    SELECT n, coalesce((SELECT StoreNumber FROM Store WHERE StoreId = CurrentStoreId()), '0') || '.' || n
    FROM (SELECT nextval('TransferRequestNrSeq')::integer AS n) s
$$ LANGUAGE sql;

-- 6508: a new open transfer request; a walk-in client's number and name come from LocalClient.
CREATE FUNCTION TransferReq_Add(TransferRequestNr integer, LocalClientId integer, ClientId integer, ClientNumber varchar,
    ClientName varchar, TransferRequestDate timestamp, ReceiptClientAction varchar, OUT TransferRequestId integer) AS $$
    WITH t AS (
        INSERT INTO TransferRequest (TransferRequestNr, UITransferRequestNr, StoreId, LocalClientId, ClientId, ClientNumber,
                                     ClientName, TransferRequestDate, ReceiptClientAction, StatusId)
        SELECT TransferReq_Add.TransferRequestNr,
               coalesce((SELECT StoreNumber FROM Store WHERE StoreId = CurrentStoreId()), '0') || '.' || TransferReq_Add.TransferRequestNr,
               CurrentStoreId(), TransferReq_Add.LocalClientId, TransferReq_Add.ClientId,
               coalesce(TransferReq_Add.ClientNumber, l.UILocalClientNr),
               coalesce(TransferReq_Add.ClientName, ClientFullName(coalesce(l.LastName, ''), l.FirstName)),
               coalesce(TransferReq_Add.TransferRequestDate, LOCALTIMESTAMP), nullif(TransferReq_Add.ReceiptClientAction, ''),
               StatusIdOf('Open')
        FROM (SELECT 1) one LEFT JOIN LocalClient l ON l.LocalClientId = TransferReq_Add.LocalClientId
        RETURNING TransferRequest.TransferRequestId)
    SELECT t.TransferRequestId FROM t,
           LATERAL (SELECT AddTransactionStatus('TransferRequest', t.TransferRequestId, StatusIdOf('Open'), NULL, NULL)) x
$$ LANGUAGE sql;

-- 6506: another client for a request.
CREATE FUNCTION TransferReq_ChgClient(TransferRequestId integer, LocalClientId integer, ClientId integer, ClientNumber varchar,
    ClientName varchar) RETURNS void AS $$
    UPDATE TransferRequest t SET LocalClientId = TransferReq_ChgClient.LocalClientId, ClientId = TransferReq_ChgClient.ClientId,
        ClientNumber = coalesce(TransferReq_ChgClient.ClientNumber, l.UILocalClientNr),
        ClientName = coalesce(TransferReq_ChgClient.ClientName, ClientFullName(coalesce(l.LastName, ''), l.FirstName))
    FROM (SELECT 1) one LEFT JOIN LocalClient l ON l.LocalClientId = TransferReq_ChgClient.LocalClientId
    WHERE t.TransferRequestId = TransferReq_ChgClient.TransferRequestId
$$ LANGUAGE sql;

-- 6507, 6515, 6516: a new status, with a history row (employee by log name, remark).
CREATE FUNCTION TransferReq_SetStatus(p_Id integer, p_StatusSystemCode varchar, p_LogName varchar, p_Remark varchar)
RETURNS void AS $$
    UPDATE TransferRequest SET StatusId = StatusIdOf(p_StatusSystemCode) WHERE TransferRequestId = p_Id;
    SELECT AddTransactionStatus('TransferRequest', p_Id, StatusIdOf(p_StatusSystemCode),
                                (SELECT EmployeeId FROM BoEmployee WHERE LogName = p_LogName LIMIT 1), nullif(p_Remark, ''));
$$ LANGUAGE sql;
CREATE FUNCTION TransferReq_ChgStatus(TransferRequestId integer, StatusSystemCode varchar) RETURNS void AS $$
    SELECT TransferReq_SetStatus(TransferReq_ChgStatus.TransferRequestId, TransferReq_ChgStatus.StatusSystemCode, NULL, NULL)
$$ LANGUAGE sql;
CREATE FUNCTION TransferReq_Cancel(TransferRequestId integer, EmployeeLogName varchar, Remark varchar) RETURNS void AS $$
    SELECT TransferReq_SetStatus(TransferReq_Cancel.TransferRequestId, 'Cancelled', EmployeeLogName, Remark)
$$ LANGUAGE sql;
CREATE FUNCTION TransferReq_Complete(TransferRequestId integer, EmployeeLogName varchar, Remark varchar,
    OUT StatusSystemCode varchar) AS $$
    SELECT TransferReq_SetStatus(TransferReq_Complete.TransferRequestId, 'Completed', EmployeeLogName, Remark);
    SELECT st.StatusSystemCode FROM TransferRequest t JOIN Status st ON st.StatusId = t.StatusId
    WHERE t.TransferRequestId = TransferReq_Complete.TransferRequestId;
$$ LANGUAGE sql;

-- 6511: a row for an article number (any of the SKU's numbers).
CREATE FUNCTION TransferReq_AddRow(TransferRequestId integer, SkuNumber varchar, AmtRequested integer, Remark varchar,
    OUT TransferRequestRowId integer) AS $$
DECLARE
    v_sku integer;
BEGIN
    SELECT s.SkuId INTO v_sku FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId
    WHERE a.SkuNumber = TransferReq_AddRow.SkuNumber AND a.IsDeleted = 'F' LIMIT 1;
    IF v_sku IS NULL THEN
        RAISE EXCEPTION 'Onbekend artikelnummer %', TransferReq_AddRow.SkuNumber;
    END IF;
    INSERT INTO TransferRequestRow (TransferRequestId, SkuId, SkuNumber, AmtRequested, Remark)
    VALUES (TransferReq_AddRow.TransferRequestId, v_sku, TransferReq_AddRow.SkuNumber, coalesce(TransferReq_AddRow.AmtRequested, 0),
            TransferReq_AddRow.Remark)
    RETURNING TransferRequestRow.TransferRequestRowId INTO TransferReq_AddRow.TransferRequestRowId;
END
$$ LANGUAGE plpgsql;

-- 6514: the second row's amount goes to the first.
CREATE FUNCTION TransferReq_RowMerge(TransferRequestRowId1 integer, TransferRequestRowId2 integer) RETURNS void AS $$
    UPDATE TransferRequestRow SET AmtRequested = AmtRequested
        + (SELECT AmtRequested FROM TransferRequestRow WHERE TransferRequestRowId = TransferReq_RowMerge.TransferRequestRowId2)
    WHERE TransferRequestRowId = TransferReq_RowMerge.TransferRequestRowId1;
    UPDATE TransferRequestRow SET IsDeleted = 'T' WHERE TransferRequestRowId = TransferReq_RowMerge.TransferRequestRowId2;
$$ LANGUAGE sql;

-- The rows of a request with their article data (size = item char type 1, colour = 2).
CREATE FUNCTION TransferReq_Rows(p_TransferRequestId integer, p_LanguageId integer)
RETURNS TABLE (TransferRequestRowId integer, SkuId integer, SkuNumber varchar, SkuDesc varchar, ItemId integer,
               BrandName varchar, ModelName varchar, CharValue1 varchar, CharValue2 varchar, AmtRequested integer, Remark varchar) AS $$
    SELECT r.TransferRequestRowId, r.SkuId, r.SkuNumber, coalesce(k.SkuDesc, ii.ItemDesc, ''), ii.ItemId, ii.BrandName, ii.ModelName,
           coalesce(SkuCharOf(k.SkuId, (SELECT c.CharTypeId FROM ItemCharType c WHERE c.ItemId = ii.ItemId AND c.Sequence = 1 LIMIT 1)), ''),
           coalesce(SkuCharOf(k.SkuId, (SELECT c.CharTypeId FROM ItemCharType c WHERE c.ItemId = ii.ItemId AND c.Sequence = 2 LIMIT 1)), ''),
           r.AmtRequested, coalesce(r.Remark, '')
    FROM TransferRequestRow r JOIN Sku k ON k.SkuId = r.SkuId JOIN ItemInfo ii ON ii.ItemId = k.ItemId
    WHERE r.TransferRequestId = p_TransferRequestId AND r.IsDeleted = 'F'
    ORDER BY r.TransferRequestRowId
$$ LANGUAGE sql STABLE;

-- 6520: the matrix of one model (EnterByMatrix, the receipts' column contract): one row per SKU of the
-- item with the tab value (colour); HorizontalValue = the size, CharValueList = the values of the item's
-- other char types (sequence 2 and up) joined by '»'; AmtReceived = the requested amount,
-- ReceiptRowId = the transfer request row.
CREATE FUNCTION TransferReq_MatrixRows(p_ItemId integer, p_TransferRequestId integer, p_CharTypeIdTab integer,
    p_CharValueTab varchar, p_CharTypeIdHorz integer)
RETURNS TABLE (CharValueList varchar, HorizontalValue varchar, TabValue varchar, SkuId integer, SkuSerialId integer,
               AmtOrdered integer, AmtNotYetReceived integer, AmtReceived integer, AmtCorrected integer,
               ReceiptRowId integer, OrderRowId integer) AS $$
    SELECT coalesce((SELECT string_agg(coalesce(SkuCharOf(k.SkuId, c.CharTypeId), ''), '»' ORDER BY c.Sequence)
                     FROM ItemCharType c WHERE c.ItemId = k.ItemId AND c.Sequence >= 2 AND c.IsDeleted = 'F'), '')::varchar,
           coalesce(SkuCharOf(k.SkuId, p_CharTypeIdHorz), '')::varchar, coalesce(SkuCharOf(k.SkuId, p_CharTypeIdTab), '')::varchar,
           k.SkuId, coalesce(n.SkuSerialId, -1), 0, 0,
           coalesce((SELECT sum(r.AmtRequested)::integer FROM TransferRequestRow r
                     WHERE r.TransferRequestId = p_TransferRequestId AND r.SkuId = k.SkuId AND r.IsDeleted = 'F'), 0),
           0,
           coalesce((SELECT min(r.TransferRequestRowId) FROM TransferRequestRow r
                     WHERE r.TransferRequestId = p_TransferRequestId AND r.SkuId = k.SkuId AND r.IsDeleted = 'F'), -1),
           -1
    FROM Sku k LEFT JOIN SkuNumberView n ON n.SkuId = k.SkuId
    WHERE k.ItemId = p_ItemId AND k.IsDeleted = 'F'
      AND (coalesce(p_CharTypeIdTab, -1) = -1 OR coalesce(p_CharValueTab, '') = '' OR SkuCharOf(k.SkuId, p_CharTypeIdTab) = p_CharValueTab)
    ORDER BY 1, 2
$$ LANGUAGE sql STABLE;

-- 6526: one matrix cell: the requested amount of a SKU (a new row when TransferRequestRowId is -1).
CREATE FUNCTION TransferReq_MatrixUpdate(Itemid integer, TransferRequestId integer, SkuId integer, TransferRequestRowId integer,
    AmtRequested integer, CharTypeStr varchar, CharValueStr varchar)
RETURNS TABLE ("Type" varchar, "Code" varchar, "Message" varchar, "NewTransferRequestRowId" integer) AS $$
DECLARE
    v_row integer := TransferReq_MatrixUpdate.TransferRequestRowId;
BEGIN
    IF coalesce(TransferReq_MatrixUpdate.SkuId, -1) = -1 THEN
        RETURN QUERY SELECT 'Error'::varchar, '1'::varchar, 'Geen artikel voor deze combinatie'::varchar, -1;
        RETURN;
    END IF;
    IF coalesce(v_row, -1) = -1 THEN
        INSERT INTO TransferRequestRow (TransferRequestId, SkuId, SkuNumber, AmtRequested)
        SELECT TransferReq_MatrixUpdate.TransferRequestId, n.SkuId, n.SkuNumber, coalesce(TransferReq_MatrixUpdate.AmtRequested, 0)
        FROM SkuNumberView n WHERE n.SkuId = TransferReq_MatrixUpdate.SkuId
        RETURNING TransferRequestRow.TransferRequestRowId INTO v_row;
    ELSE
        UPDATE TransferRequestRow r SET AmtRequested = coalesce(TransferReq_MatrixUpdate.AmtRequested, 0)
        WHERE r.TransferRequestRowId = v_row;
        UPDATE TransferRequestRow r SET IsDeleted = 'T'
        WHERE r.TransferRequestId = TransferReq_MatrixUpdate.TransferRequestId AND r.SkuId = TransferReq_MatrixUpdate.SkuId
          AND r.TransferRequestRowId <> v_row;
    END IF;
    RETURN QUERY SELECT 'OK'::varchar, '0'::varchar, ''::varchar, v_row;
END
$$ LANGUAGE plpgsql;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(6501, 'TransferRequest_LoadById',
 'SELECT TransferRequestId AS "TransferRequestId", TransferRequestNr AS "TransferRequestNr", UITransferRequestNr AS "UITransferRequestNr"
  FROM TransferRequest WHERE TransferRequestId = @TransferRequestId', 0, 1),
(6502, 'TransferRequest_GetTransferReqNrs',
 'SELECT TransferRequestId AS "TransferRequestId", UITransferRequestNr AS "UITransferRequestNr" FROM TransferRequest
  WHERE IsDeleted = ''F'' ORDER BY TransferRequestNr', 0, 0),
-- The list of the main screen and the header of the detail screen (NULL: no filter).
(6503, 'TransferRequest_GetTransferReqPage',
 'SELECT t.TransferRequestId AS "TransferRequestId", t.UITransferRequestNr AS "UITransferRequestNr",
         t.TransferRequestDate AS "TransferRequestDate", t.ClientNumber AS "ClientNumber", t.ClientName AS "ClientName",
         StatusText(t.StatusId, 1043) AS "StatusDesc", st.StatusSystemCode AS "StatusSystemCode",
         (SELECT coalesce(sum(r.AmtRequested), 0)::integer FROM TransferRequestRow r
           WHERE r.TransferRequestId = t.TransferRequestId AND r.IsDeleted = ''F'') AS "AmtRequested",
         coalesce(t.ReceiptClientAction, '''') AS "ReceiptClientAction", coalesce(t.StatusIdClientAction, -1) AS "StatusIdClientAction",
         t.SnoozeDays AS "SnoozeDays", coalesce(t.ClientId, -1) AS "ClientId", coalesce(t.LocalClientId, -1) AS "LocalClientId",
         t.TransferRequestNr AS "TransferRequestNr"
  FROM TransferRequest t JOIN Status st ON st.StatusId = t.StatusId
  WHERE t.IsDeleted = ''F''
    AND (@TransferRequestId::integer IS NULL OR t.TransferRequestId = @TransferRequestId)
    AND (@StatusGroupCode::varchar IS NULL OR t.StatusId IN (SELECT g.StatusId FROM StatusGroup g WHERE g.StatusGroupCode = @StatusGroupCode))
    AND (@StatusSystemCode::varchar IS NULL OR st.StatusSystemCode = @StatusSystemCode)
    AND (@FromDate::timestamp IS NULL OR t.TransferRequestDate >= @FromDate::timestamp::date)
    AND (@ToDate::timestamp IS NULL OR t.TransferRequestDate < @ToDate::timestamp::date + 1)
    AND (@LocalClientId::integer IS NULL OR t.LocalClientId = @LocalClientId)
    AND (@ClientId::integer IS NULL OR t.ClientId = @ClientId)
    AND (@EmployeeId::integer IS NULL OR EXISTS (SELECT 1 FROM TransactionStatus ts WHERE ts.EntityType = ''TransferRequest''
                                                  AND ts.EntityId = t.TransferRequestId AND ts.EmployeeId = @EmployeeId))
  ORDER BY t.TransferRequestNr DESC', 0, 8),
(6504, 'TransferRequest_GetStatusList',
 'SELECT ts.StatusDate AS "StatusDate", StatusText(ts.StatusId, 1043) AS "StatusDesc", coalesce(e.LogName, '''') AS "LogName",
         coalesce(ts.Remark, '''') AS "Remark"
  FROM TransactionStatus ts LEFT JOIN BoEmployee e ON e.EmployeeId = ts.EmployeeId
  WHERE ts.EntityType = @EntityTypeSystemCode AND ts.EntityId = @EntityId ORDER BY ts.TransactionStatusId', 0, 2),
(6505, 'TransferRequest_ChgTransferReq',
 'UPDATE TransferRequest SET TransferRequestDate = @TransferRequestDate, ReceiptClientAction = nullif(@ReceiptClientAction::varchar, ''''),
         StatusIdClientAction = nullif(@StatusIdClientAction::integer, -1), SnoozeDays = @SnoozeDays
  WHERE TransferRequestId = @TransferRequestId', 0, 5),
(6506, 'TransferRequest_ChgTransferReqClient', 'TransferReq_ChgClient', 2, 5),
(6507, 'TransferRequest_ChgTransferReqStatus', 'TransferReq_ChgStatus', 2, 2),
(6508, 'TransferRequest_AddTransferReq', 'TransferReq_Add', 2, 8),
(6509, 'TransferRequest_DelTransferRequestRow',
 'UPDATE TransferRequestRow SET IsDeleted = ''T'' WHERE TransferRequestRowId = @TransferRequestRowId', 0, 1),
(6510, 'TransferRequest_DelTransferReqItemRows',
 'UPDATE TransferRequestRow r SET IsDeleted = ''T'' FROM Sku k
  WHERE k.SkuId = r.SkuId AND r.TransferRequestId = @TransferRequestId AND k.ItemId = @ItemId', 0, 2),
(6511, 'TransferRequest_AddTransferRequestRow', 'TransferReq_AddRow', 2, 5),
(6512, 'TransferRequest_UpdTransferRequestRow',
 'UPDATE TransferRequestRow SET AmtRequested = @AmtRequested, Remark = @Remark WHERE TransferRequestRowId = @TransferRequestRowId', 0, 3),
(6513, 'TransferRequest_UpdTransferRequestRowSkuNr',
 'UPDATE TransferRequestRow r SET SkuNumber = a.SkuNumber, SkuId = s.SkuId FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId
  WHERE a.SkuNumber = @SkuNumber AND a.IsDeleted = ''F'' AND r.TransferRequestRowId = @TransferRequestRowId', 0, 2),
(6514, 'TransferRequest_TransferRequestRowMerge', 'TransferReq_RowMerge', 2, 2),
(6515, 'TransferRequest_CancelTransferReq', 'TransferReq_Cancel', 2, 3),
(6516, 'TransferRequest_CompleteTransferReq', 'TransferReq_Complete', 2, 4),
(6517, 'TransferRequest_MakeTransferReqNr', 'TransferReq_MakeNr', 2, 2),
(6519, 'TransferRequest_DeleteTransferReq',
 'UPDATE TransferRequest SET IsDeleted = ''T'' WHERE TransferRequestId = @TransferRequestId', 0, 1),
-- The models of a request (Met0Regels ''F'': only those with an amount).
(6521, 'TransferRequest_GetTransferRequestRowsPerItem',
 'SELECT r.ItemId AS "ItemId", min(r.BrandName) AS "BrandName", min(r.ModelName) AS "ModelName",
         (SELECT i.ItemCode FROM Item i WHERE i.ItemId = r.ItemId) AS "ItemCode", sum(r.AmtRequested)::integer AS "AmtRequested"
  FROM TransferReq_Rows(@TransferRequestId, 1043) r GROUP BY r.ItemId
  HAVING @Met0Regels::varchar = ''T'' OR sum(r.AmtRequested) <> 0 ORDER BY 2, 3', 0, 2),
(6522, 'TransferRequest_GetTransferRequestRowsPerArticle',
 'SELECT TransferRequestRowId AS "TransferRequestRowId", SkuNumber AS "SkuNumber", SkuDesc AS "SkuDesc", BrandName AS "BrandName",
         ModelName AS "ModelName", CharValue1 AS "CharValue1", CharValue2 AS "CharValue2", AmtRequested AS "AmtRequested",
         Remark AS "Remark", SkuId AS "SkuId", ItemId AS "ItemId"
  FROM TransferReq_Rows(@TransferRequestId, @LanguageId)', 0, 2),
-- The matrix (EnterByMatrix, EnterByMatrixWithTab).
(6520, 'TransferRequest_GetTransferRequestRowsPerMatrix',
 'SELECT CharValueList AS "CharValueList", HorizontalValue AS "HorizontalValue", TabValue AS "TabValue", SkuId AS "SkuId",
         SkuSerialId AS "SkuSerialId", AmtOrdered AS "AmtOrdered", AmtNotYetReceived AS "AmtNotYetReceived", AmtReceived AS "AmtReceived",
         AmtCorrected AS "AmtCorrected", ReceiptRowId AS "ReceiptRowId", OrderRowId AS "OrderRowId"
  FROM TransferReq_MatrixRows(@ItemId, @TransferRequestId, @CharTypeIdTab, @CharValueTab, @CharTypeIdHorz)', 0, 5),
(6525, 'TransferRequest_TransferRequestDeleteAmounts',
 'UPDATE TransferRequestRow r SET IsDeleted = ''T'' FROM Sku k
  WHERE k.SkuId = r.SkuId AND r.TransferRequestId = @TransferRequestId AND k.ItemId = @ItemId
    AND (coalesce(@CharTypeIdTab::integer, -1) = -1 OR coalesce(@CharValueTab::varchar, '''') = ''''
         OR SkuCharOf(k.SkuId, @CharTypeIdTab::integer) = @CharValueTab::varchar)', 0, 4),
(6526, 'TransferRequest_MatrixUpdate', 'TransferReq_MatrixUpdate', 2, 7),
(6527, 'TransferRequest_ClientLoadByClientNo',
 'SELECT * FROM ClientRow(@LanguageId) WHERE ClientNumber = @ClientNo', 0, 2),
(6528, 'TransferRequest_ClientLoadByClientId',
 'SELECT * FROM ClientRow(@LanguageId) WHERE ClientId = @ClientId', 0, 2),
-- DlSku: the article data of a number for a transfer request row (BlSku reads it as type "T").
(6415, 'Sku_GetTransferRequestDataBySkuNumber',
 'SELECT a.SkuNumber AS "SkuNumber", a.SkuNumber AS "SkuNumberToCompare", k.SkuId AS "SkuId", k.SkuDesc AS "SkuDesc",
         k.CharValue3 AS "LookUpCode", k.BrandName AS "BrandName", k.MdseNumber AS "MdseNumber", k.ModelName AS "ModelName",
         k.CharValue1 AS "CharValue1", k.CharTypeLabel1 AS "CharTypeLabel1", k.CharValue2 AS "CharValue2", k.CharTypeLabel2 AS "CharTypeLabel2",
         k.CharValueList AS "CharValueList", k.CharTypeLabelList AS "CharTypeLabelList", 0 AS "AmtRefused", 0 AS "AmtAcknowledged",
         0 AS "AmtLayaway", 0 AS "AmtTRReceived", k.IsTrackable AS "IsTrackable"
  FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId JOIN Sku sk ON sk.SkuId = s.SkuId
       CROSS JOIN LATERAL SkusOfItem(sk.ItemId, @LanguageId) k
  WHERE a.SkuNumber = @SkuNumber AND a.IsDeleted = ''F'' AND k.SkuId = s.SkuId', 0, 3);
