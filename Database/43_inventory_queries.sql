-- Inventory (StoreManApp.PresentationLayer FormInventoryMain, formInventoryDetails, FormInventoryAddBlocks,
-- FormInventorySelectionDetails, FormInventoryBlockDetail; StoreManApp.BusinessLayer BlInventory*) and the statuses
-- they show. Tables: 40_screens_schema.sql; article functions: 42_article_queries.sql.
-- Inventory numbers are shown as <store number>.<number>.

CREATE FUNCTION StatusText(p_StatusId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT StatusDesc FROM StatusDesc WHERE StatusId = p_StatusId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;
CREATE FUNCTION StatusIdOf(p_SystemCode varchar) RETURNS integer AS $$
    SELECT StatusId FROM Status WHERE lower(StatusSystemCode) = lower(p_SystemCode)
$$ LANGUAGE sql STABLE;
CREATE FUNCTION ReasonText(p_ReasonId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT InventoryReasonDesc FROM InventoryReasonDesc WHERE InventoryReasonId = p_ReasonId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;
CREATE FUNCTION InventoryNrCooked(p_StoreId integer, p_Nr integer) RETURNS varchar AS $$
    SELECT coalesce((SELECT StoreNumber FROM Store WHERE StoreId = p_StoreId), '0') || '.' || p_Nr
$$ LANGUAGE sql STABLE;

-- The counted amounts per SKU serial / unknown number of an inventory (blocks not cancelled or parked).
CREATE VIEW InventoryCounted AS
SELECT b.InventoryId, bs.SkuSerialId, bs.UnknownSkuId, sum(bs.AmtCounted)::integer AS AmtCounted, max(bs.DateCounted) AS DateCounted,
       string_agg(DISTINCT b.InventoryBlockNr::text, ',') AS BlockString
FROM InventoryBlock b JOIN InventoryBlockSku bs ON bs.InventoryBlockId = b.InventoryBlockId AND bs.IsDeleted = 'F'
     JOIN Status st ON st.StatusId = b.StatusId
WHERE b.IsDeleted = 'F' AND st.StatusSystemCode NOT IN ('Cancelled', 'Parked')
GROUP BY b.InventoryId, bs.SkuSerialId, bs.UnknownSkuId;

-- Status history of a document.
CREATE FUNCTION AddTransactionStatus(p_EntityType varchar, p_EntityId integer, p_StatusId integer, p_EmployeeId integer, p_Remark varchar)
RETURNS void AS $$
    INSERT INTO TransactionStatus (EntityType, EntityId, StatusId, EmployeeId, Remark)
    VALUES (p_EntityType, p_EntityId, p_StatusId, p_EmployeeId, p_Remark)
$$ LANGUAGE sql;

-- 6005: a new inventory with its first blocks.
CREATE FUNCTION Inventory_Create(Blocks integer, CreationDate timestamp, Descr varchar, EmployeeId integer,
                                 InventoryReasonId integer, IsForInfoOnly varchar)
RETURNS TABLE (InventoryId integer, NumBlocks integer, UIInventoryNr varchar) AS $$
DECLARE
    v_store integer := CurrentStoreId();
    v_nr integer;
    v_id integer;
BEGIN
    SELECT coalesce(max(i.InventoryNr), 0) + 1 INTO v_nr FROM Inventory i WHERE i.CurrentStoreId = v_store;
    INSERT INTO Inventory (InventoryNr, StatusId, InventoryDesc, CreationDate, IsForInfoOnly, UserIdManager, InventoryReasonId, CurrentStoreId)
    VALUES (v_nr, StatusIdOf('Open'), Descr, coalesce(Inventory_Create.CreationDate, LOCALTIMESTAMP), coalesce(Inventory_Create.IsForInfoOnly, 'F'),
            EmployeeId, Inventory_Create.InventoryReasonId, v_store)
    RETURNING Inventory.InventoryId INTO v_id;
    PERFORM AddTransactionStatus('Inventory', v_id, StatusIdOf('Open'), EmployeeId, NULL);
    PERFORM Inventory_AddBlocks(v_id, coalesce(Blocks, 0), EmployeeId);
    RETURN QUERY SELECT v_id, (SELECT count(*)::integer FROM InventoryBlock b WHERE b.InventoryId = v_id), InventoryNrCooked(v_store, v_nr);
END
$$ LANGUAGE plpgsql;

-- 6006: new (open) blocks after the last one.
CREATE FUNCTION Inventory_AddBlocks(p_InventoryId integer, p_Count integer, p_EmployeeId integer) RETURNS void AS $$
    INSERT INTO InventoryBlock (InventoryId, InventoryBlockNr, StatusId, UserId)
    SELECT p_InventoryId, (SELECT coalesce(max(InventoryBlockNr), 0) FROM InventoryBlock WHERE InventoryId = p_InventoryId) + g,
           StatusIdOf('New'), p_EmployeeId
    FROM generate_series(1, p_Count) g
$$ LANGUAGE sql;

-- 1175: a new selection of SKUs to count; returns its id and the number of SKUs in it.
CREATE FUNCTION InventorySelection_Create(InventoryId integer, brandname varchar, modelname varchar, MdseId integer,
        CharTypeId1 integer, CharValue1 varchar, CharTypeId2 integer, CharValue2 varchar,
        CharTypeId3 integer, CharValue3 varchar, CharTypeId4 integer, CharValue4 varchar, Include0Stock varchar)
RETURNS TABLE (InventorySelectionId integer, SkuCount integer) AS $$
DECLARE
    v_id integer;
BEGIN
    INSERT INTO InventorySelection (InventorySelectionNr, InventoryId, BrandName, ModelName, MdseId, CharTypeId1, CharRefValue1,
        CharTypeId2, CharRefValue2, CharTypeId3, CharRefValue3, CharTypeId4, CharRefValue4, Include0Stock, RefreshDate)
    VALUES ((SELECT coalesce(max(s.InventorySelectionNr), 0) + 1 FROM InventorySelection s WHERE s.InventoryId = InventorySelection_Create.InventoryId),
            InventorySelection_Create.InventoryId, nullif(brandname, ''), nullif(modelname, ''), nullif(InventorySelection_Create.MdseId, -1),
            nullif(CharTypeId1, -1), nullif(CharValue1, ''), nullif(CharTypeId2, -1), nullif(CharValue2, ''),
            nullif(CharTypeId3, -1), nullif(CharValue3, ''), nullif(CharTypeId4, -1), nullif(CharValue4, ''),
            coalesce(InventorySelection_Create.Include0Stock, 'F'), LOCALTIMESTAMP)
    RETURNING InventorySelection.InventorySelectionId INTO v_id;
    INSERT INTO InventorySelectionSku (InventorySelectionId, InventoryId, InStockAmt, SkuSerialId)
    SELECT v_id, InventorySelection_Create.InventoryId, x.Stock, x.SkuSerialId FROM InventorySelectionCandidates(v_id) x;
    RETURN QUERY SELECT v_id, (SELECT count(*)::integer FROM InventorySelectionSku k WHERE k.InventorySelectionId = v_id);
END
$$ LANGUAGE plpgsql;

-- The SKUs a selection's criteria name, with their stock in the inventory's store.
CREATE FUNCTION InventorySelectionCandidates(p_SelectionId integer) RETURNS TABLE (SkuSerialId integer, Stock integer) AS $$
    SELECT n.SkuSerialId, SkuStock(k.SkuId, i.CurrentStoreId)
    FROM InventorySelection s JOIN Inventory i ON i.InventoryId = s.InventoryId
         JOIN ItemInfo ii ON ArtMatch(ii.BrandName, s.BrandName) AND ArtMatch(ii.ModelName, s.ModelName)
                          AND (s.MdseId IS NULL OR ii.MdseId = s.MdseId) AND ii.IsDeleted = 'F'
         JOIN Sku k ON k.ItemId = ii.ItemId AND k.IsDeleted = 'F'
         JOIN SkuNumberView n ON n.SkuId = k.SkuId
    WHERE s.InventorySelectionId = p_SelectionId
      AND (s.CharTypeId1 IS NULL OR s.CharRefValue1 IS NULL OR ArtMatch(SkuCharOf(k.SkuId, s.CharTypeId1), s.CharRefValue1))
      AND (s.CharTypeId2 IS NULL OR s.CharRefValue2 IS NULL OR ArtMatch(SkuCharOf(k.SkuId, s.CharTypeId2), s.CharRefValue2))
      AND (s.CharTypeId3 IS NULL OR s.CharRefValue3 IS NULL OR ArtMatch(SkuCharOf(k.SkuId, s.CharTypeId3), s.CharRefValue3))
      AND (s.CharTypeId4 IS NULL OR s.CharRefValue4 IS NULL OR ArtMatch(SkuCharOf(k.SkuId, s.CharTypeId4), s.CharRefValue4))
      AND (s.Include0Stock = 'T' OR SkuStock(k.SkuId, i.CurrentStoreId) <> 0)
$$ LANGUAGE sql STABLE;

-- The SKU list of an inventory (1162): selected SKUs and counted ones, with stock and counts.
-- p_SelectionId / p_BlockId -1 = all; p_Top 0 = all rows. p_InventoryId NULL with a block (a parked
-- block): the block's inventory, with the counts of that block alone.
CREATE FUNCTION InventorySkuList(p_InventoryId integer, p_SelectionId integer, p_BlockId integer, p_LanguageId integer, p_Top integer)
RETURNS TABLE (InventoryId integer, InventorySelectionId integer, InventorySelectionNr integer, InventoryBlockId integer,
               InventoryBlockNr integer, SkuNumber varchar, BrandName varchar, ModelName varchar, MdseNumber varchar, SkuDesc varchar,
               KenmerkMain1 varchar, KenmerkMain2 varchar, KenmerkWaarden varchar, KenmerkDesc1 varchar, KenmerkDesc2 varchar,
               Kenmerken varchar, InStockAmt integer, AmtCounted integer, DateCounted timestamp, BlockString varchar, IsTrackable varchar,
               SkuId integer, MdseId integer, SkuSerialId integer, UnknownSkuId integer) AS $$
    WITH inv AS (SELECT coalesce(p_InventoryId, (SELECT b.InventoryId FROM InventoryBlock b WHERE b.InventoryBlockId = p_BlockId)) AS InventoryId),
    rows AS (
        SELECT coalesce(sel.SkuSerialId, c.SkuSerialId) AS SkuSerialId, c.UnknownSkuId,
               sel.InventorySelectionId, sel.InStockAmt, c.AmtCounted, c.DateCounted, c.BlockString
        FROM (SELECT s.SkuSerialId, min(s.InventorySelectionId) AS InventorySelectionId, max(s.InStockAmt) AS InStockAmt
              FROM InventorySelectionSku s
              WHERE s.InventoryId = (SELECT InventoryId FROM inv) AND s.IsDeleted = 'F' AND (p_SelectionId = -1 OR s.InventorySelectionId = p_SelectionId)
              GROUP BY s.SkuSerialId) sel
             FULL JOIN (SELECT * FROM InventoryCounted ic WHERE ic.InventoryId = p_InventoryId
                        UNION ALL
                        SELECT b.InventoryId, bs.SkuSerialId, bs.UnknownSkuId, sum(bs.AmtCounted)::integer, max(bs.DateCounted), b.InventoryBlockNr::text
                        FROM InventoryBlock b JOIN InventoryBlockSku bs ON bs.InventoryBlockId = b.InventoryBlockId AND bs.IsDeleted = 'F'
                        WHERE p_InventoryId IS NULL AND b.InventoryBlockId = p_BlockId
                        GROUP BY b.InventoryId, b.InventoryBlockNr, bs.SkuSerialId, bs.UnknownSkuId) c ON c.SkuSerialId = sel.SkuSerialId
        WHERE (p_SelectionId = -1 OR sel.InventorySelectionId IS NOT NULL)
          AND (p_BlockId = -1 OR EXISTS (SELECT 1 FROM InventoryBlockSku bs WHERE bs.InventoryBlockId = p_BlockId AND bs.IsDeleted = 'F'
                                         AND (bs.SkuSerialId = coalesce(sel.SkuSerialId, c.SkuSerialId) OR bs.UnknownSkuId = c.UnknownSkuId))))
    SELECT (SELECT InventoryId FROM inv), r.InventorySelectionId, s.InventorySelectionNr,
           CASE WHEN p_BlockId = -1 THEN NULL ELSE p_BlockId END,
           (SELECT InventoryBlockNr FROM InventoryBlock WHERE InventoryBlockId = p_BlockId),
           coalesce(n.SkuNumber, u.SkuNumber, ''), coalesce(ii.BrandName, ''), coalesce(ii.ModelName, ''), coalesce(ii.MdseNumber, ''),
           coalesce(k.SkuDesc, ii.ItemDesc, ''),
           coalesce(SkuCharOf(k.SkuId, (SELECT CharTypeId FROM ItemCharType WHERE ItemId = k.ItemId AND Sequence = 1)), ''),
           coalesce(SkuCharOf(k.SkuId, (SELECT CharTypeId FROM ItemCharType WHERE ItemId = k.ItemId AND Sequence = 2)), ''),
           coalesce((SELECT string_agg(rv.CharValue, ' ' ORDER BY rv.CharTypeId) FROM SkuCharValue v JOIN CharRefValue rv ON rv.CharRefValueId = v.CharRefValueId
                     WHERE v.SkuId = k.SkuId), ''),
           coalesce(CharTypeText((SELECT CharTypeId FROM ItemCharType WHERE ItemId = k.ItemId AND Sequence = 1), p_LanguageId), ''),
           coalesce(CharTypeText((SELECT CharTypeId FROM ItemCharType WHERE ItemId = k.ItemId AND Sequence = 2), p_LanguageId), ''),
           coalesce((SELECT string_agg(CharTypeText(rv.CharTypeId, p_LanguageId) || ': ' || rv.CharValue, ', ' ORDER BY rv.CharTypeId)
                     FROM SkuCharValue v JOIN CharRefValue rv ON rv.CharRefValueId = v.CharRefValueId WHERE v.SkuId = k.SkuId), ''),
           coalesce(r.InStockAmt, 0), coalesce(r.AmtCounted, 0), r.DateCounted, coalesce(r.BlockString, ''),
           coalesce(ii.IsTrackable, 'F')::varchar, k.SkuId, ii.MdseId, r.SkuSerialId, r.UnknownSkuId
    FROM rows r
         LEFT JOIN InventorySelection s ON s.InventorySelectionId = r.InventorySelectionId
         LEFT JOIN SkuSerial ss ON ss.SkuSerialId = r.SkuSerialId
         LEFT JOIN Sku k ON k.SkuId = ss.SkuId
         LEFT JOIN ItemInfo ii ON ii.ItemId = k.ItemId
         LEFT JOIN SkuNumberView n ON n.SkuId = k.SkuId
         LEFT JOIN UnknownSku u ON u.UnknownSkuId = r.UnknownSkuId
    ORDER BY 7, 8, 11, 12, 6
    LIMIT CASE WHEN coalesce(p_Top, 0) > 0 THEN p_Top END
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- DlInventory (QryStoreMan).
(6004, 'Inventory_LoadById',
 'SELECT i.InventoryId, i.StatusId, i.InventoryDesc, i.CreationDate, i.InventoryNr, i.IsForInfoOnly, i.UserIdManager, i.InventoryReasonId,
         i.IsDeleted, i.CurrentStoreId, InventoryNrCooked(i.CurrentStoreId, i.InventoryNr) AS "InventoryNrCooked",
         (i.IsForInfoOnly = ''T'') AS "IsForInfoOnlyBit", st.StatusSystemCode, StatusText(i.StatusId, @LanguageId) AS StatusDesc,
         r.InventoryReasonSystemCode, ReasonText(i.InventoryReasonId, @LanguageId) AS InventoryReasonDesc
  FROM Inventory i JOIN Status st ON st.StatusId = i.StatusId LEFT JOIN InventoryReason r ON r.InventoryReasonId = i.InventoryReasonId
  WHERE i.InventoryId = @InventoryId', 0, 2),
(6005, 'Inventory_CreateInventory',
 'SELECT * FROM Inventory_Create(@Blocks, @CreationDate, @Descr, @EmployeeId, @InventoryReasonId, @IsForInfoOnly)', 0, 6),
(6006, 'Inventory_AddInventoryBlocks',
 'INSERT INTO InventoryBlock (InventoryId, InventoryBlockNr, StatusId, UserId)
  SELECT @InventoryId, (SELECT coalesce(max(InventoryBlockNr), 0) FROM InventoryBlock WHERE InventoryId = @InventoryId) + g, StatusIdOf(''New''), @EmployeeId
  FROM generate_series(1, @newBlockCount::integer) g', 0, 3),
(6007, 'Inventory_ExistOpenInventory',
 'SELECT count(*)::integer AS "OpenInventories" FROM Inventory i JOIN Status st ON st.StatusId = i.StatusId
  WHERE i.IsDeleted = ''F'' AND i.CurrentStoreId = CurrentStoreId() AND st.StatusSystemCode IN (''New'', ''Open'')', 0, 0),
(6008, 'Inventory_GetBlockCountInfo',
 'SELECT b.InventoryId, b.InventoryBlockId, i.UserIdManager, b.InventoryBlockNr, b.UserId AS EmployeeId, coalesce(e.LogName, '''') AS LogName,
         coalesce(b.InventoryBlockDesc, '''') AS InventoryBlockDesc, b.EntryDate,
         (SELECT coalesce(sum(bs.AmtCounted), 0)::integer FROM InventoryBlockSku bs WHERE bs.InventoryBlockId = b.InventoryBlockId AND bs.IsDeleted = ''F'') AS AmtCounted,
         (SELECT count(*)::integer FROM InventoryBlockSku bs WHERE bs.InventoryBlockId = b.InventoryBlockId AND bs.IsDeleted = ''F'') AS "NumRows",
         b.OriginalBlockNr, b.StatusId, st.StatusSystemCode
  FROM InventoryBlock b JOIN Inventory i ON i.InventoryId = b.InventoryId JOIN Status st ON st.StatusId = b.StatusId
       LEFT JOIN BoEmployee e ON e.EmployeeId = b.UserId
  WHERE b.InventoryId = @InventoryId AND b.IsDeleted = ''F''
  ORDER BY b.InventoryBlockNr', 0, 1),
(6009, 'Inventory_GetBlockCount',
 'SELECT count(*)::integer AS "NumBlocks", (count(*) FILTER (WHERE st.StatusSystemCode = ''Parked''))::integer AS "ParketBlocks"
  FROM InventoryBlock b JOIN Status st ON st.StatusId = b.StatusId WHERE b.InventoryId = @InventoryId AND b.IsDeleted = ''F''', 0, 1),
(6010, 'Inventory_GetDefaultDate', 'SELECT LOCALTIMESTAMP AS "Date"', 0, 0),
(6011, 'Inventory_GetInventoryForList',
 'SELECT i.InventoryId, i.InventoryNr, InventoryNrCooked(i.CurrentStoreId, i.InventoryNr) AS "UIInventoryNr", i.InventoryDesc, i.CreationDate
  FROM Inventory i WHERE i.IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY i.InventoryNr DESC', 0, 1),
(6012, 'Inventory_GetInventoryListByCriteria',
 'SELECT i.InventoryId, InventoryNrCooked(i.CurrentStoreId, i.InventoryNr) AS "UIInventoryNr", i.InventoryDesc, i.CreationDate,
         StatusText(i.StatusId, 1043) AS StatusDesc, ReasonText(i.InventoryReasonId, 1043) AS InventoryReasonDesc,
         (SELECT count(*)::integer FROM InventoryBlock b WHERE b.InventoryId = i.InventoryId AND b.IsDeleted = ''F'') AS "NumBlocks"
  FROM Inventory i JOIN Status st ON st.StatusId = i.StatusId
  WHERE i.IsDeleted = ''F'' AND i.CreationDate >= @FromDate
    AND (@InventoryNr::integer IS NULL OR i.InventoryNr = @InventoryNr::integer)
    AND (@StatusSystemCode::varchar IS NULL OR @StatusSystemCode::varchar = '''' OR st.StatusSystemCode = @StatusSystemCode::varchar)
    AND (@StatusGroupCode::varchar IS NULL OR @StatusGroupCode::varchar = ''''
         OR i.StatusId IN (SELECT g.StatusId FROM StatusGroup g WHERE g.StatusGroupCode = @StatusGroupCode::varchar))
  ORDER BY i.InventoryNr DESC', 0, 4),
(6013, 'Inventory_GetInventoryNrsWithBlocks',
 'SELECT DISTINCT i.InventoryId, i.InventoryNr, InventoryNrCooked(i.CurrentStoreId, i.InventoryNr) AS "UIInventoryNr"
  FROM Inventory i JOIN InventoryBlock b ON b.InventoryId = i.InventoryId WHERE i.IsDeleted = ''F'' ORDER BY i.InventoryNr DESC', 0, 0),
(6014, 'Inventory_GetNextInventory',
 'SELECT coalesce(CASE WHEN upper(@Direction::varchar) LIKE ''P%''
                       THEN (SELECT max(n.InventoryId) FROM Inventory n WHERE n.InventoryId < @InventoryId::integer AND n.IsDeleted = ''F'')
                       ELSE (SELECT min(n.InventoryId) FROM Inventory n WHERE n.InventoryId > @InventoryId::integer AND n.IsDeleted = ''F'') END,
                  -1) AS "Inventory"', 0, 2),
(6015, 'Inventory_HasBlocksOpen',
 'SELECT count(*)::integer AS "OpenBlocks" FROM InventoryBlock b JOIN Status st ON st.StatusId = b.StatusId
  WHERE b.InventoryId = @InventoryId AND b.IsDeleted = ''F'' AND st.StatusSystemCode IN (''New'', ''Open'')', 0, 1),
(6016, 'Inventory_StatusList',
 'SELECT t.TransactionStatusId, st.IconCode, t.StatusDate AS "TransactionDate", StatusText(t.StatusId, 1043) AS StatusDesc,
         t.EmployeeId, coalesce(e.LogName, '''') AS LogName, coalesce(t.Remark, '''') AS Remark
  FROM TransactionStatus t JOIN Status st ON st.StatusId = t.StatusId LEFT JOIN BoEmployee e ON e.EmployeeId = t.EmployeeId
  WHERE t.EntityType = ''Inventory'' AND t.EntityId = @InventoryId ORDER BY t.StatusDate', 0, 1),
(6017, 'Inventory_TestInitInventory',
 'UPDATE InventoryBlock SET StatusId = StatusIdOf(''New''), EntryDate = NULL WHERE InventoryId = @InventoryId;
  UPDATE Inventory SET StatusId = StatusIdOf(''Open'') WHERE InventoryId = @InventoryId', 0, 1),
(6018, 'Inventory_UpdateDescription', 'UPDATE Inventory SET InventoryDesc = @Description WHERE InventoryId = @InventoryId', 0, 2),
(6019, 'Inventory_UpdateForInfoOnly', 'UPDATE Inventory SET IsForInfoOnly = @IsForInfoOnly WHERE InventoryId = @InventoryId', 0, 2),
(6020, 'Inventory_UpdateInventoryReasonId', 'UPDATE Inventory SET InventoryReasonId = @InventoryReasonId WHERE InventoryId = @InventoryId', 0, 2),
-- (the screen adds the status history line itself: IetsGewijzigd)
(6021, 'Inventory_UpdateStatus',
 'UPDATE Inventory SET StatusId = StatusIdOf(@StatusSystemCode) WHERE InventoryId = @InventoryId', 0, 2),
-- Inventory reasons.
(1163, 'InventoryReason_LoadBySystemCode',
 'SELECT InventoryReasonId, InventoryReasonSystemCode, IsDeleted FROM InventoryReason WHERE InventoryReasonSystemCode = @SystemCode', 0, 1),
(1164, 'InventoryReasonDesc_LoadById',
 'SELECT InventoryReasonId, LanguageId, InventoryReasonDesc, IsDeleted FROM InventoryReasonDesc
  WHERE InventoryReasonId = @InventoryReasonId AND LanguageId = @LanguageId', 0, 2),
(1165, 'InventoryReason_GetReasons',
 'SELECT r.InventoryReasonId, r.InventoryReasonSystemCode, ReasonText(r.InventoryReasonId, @LanguageId) AS InventoryReasonDesc, r.IsDeleted
  FROM InventoryReason r WHERE r.IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY r.InventoryReasonId', 0, 2),
(1166, 'InventoryReason_LoadById',
 'SELECT r.InventoryReasonId, r.InventoryReasonSystemCode, ReasonText(r.InventoryReasonId, @LanguageId) AS InventoryReasonDesc, r.IsDeleted
  FROM InventoryReason r WHERE r.InventoryReasonId = @InventoryReasonId', 0, 2),
(1310, 'InventoryReason_LoadDefault',
 'SELECT r.InventoryReasonId, r.InventoryReasonSystemCode, ReasonText(r.InventoryReasonId, @LanguageId) AS InventoryReasonDesc, r.IsDeleted
  FROM InventoryReason r WHERE r.IsDeleted = ''F'' ORDER BY r.InventoryReasonId LIMIT 1', 0, 1),
-- Inventory blocks.
(1171, 'InventoryBlock_UpdateStatus',
 'UPDATE InventoryBlock SET StatusId = StatusIdOf(@newStatusSystemCode),
         EntryDate = CASE WHEN @newStatusSystemCode IN (''Completed'', ''Parked'') THEN LOCALTIMESTAMP ELSE EntryDate END
  WHERE InventoryBlockId = @InventoryBlockId AND InventoryId = @InventoryId', 0, 3),
(1172, 'InventoryBlock_GetParked',
 'SELECT b.InventoryBlockId, b.InventoryId, i.InventoryNr, InventoryNrCooked(i.CurrentStoreId, i.InventoryNr) AS "UIInventoryNr",
         b.InventoryBlockNr, coalesce(b.InventoryBlockDesc, '''') AS InventoryBlockDesc, b.EntryDate, b.OriginalStoreCode, b.OriginalBlockNr,
         b.UserId AS EmployeeId, coalesce(e.LogName, '''') AS LogName,
         (SELECT coalesce(sum(bs.AmtCounted), 0)::integer FROM InventoryBlockSku bs WHERE bs.InventoryBlockId = b.InventoryBlockId AND bs.IsDeleted = ''F'') AS AmtCounted,
         (SELECT count(*)::integer FROM InventoryBlockSku bs WHERE bs.InventoryBlockId = b.InventoryBlockId AND bs.IsDeleted = ''F'') AS "NumRows",
         st.StatusSystemCode
  FROM InventoryBlock b JOIN Inventory i ON i.InventoryId = b.InventoryId JOIN Status st ON st.StatusId = b.StatusId
       LEFT JOIN BoEmployee e ON e.EmployeeId = b.UserId
  WHERE st.StatusSystemCode = ''Parked'' AND b.IsDeleted = ''F'' ORDER BY i.InventoryNr, b.InventoryBlockNr', 0, 0),
(1180, 'InventoryBlock_LoadById',
 'SELECT InventoryBlockId, InventoryId, StatusId, EntryDate, InventoryBlockNr, InventoryBlockDesc, UserId, OriginalStoreCode, OriginalBlockNr, IsDeleted
  FROM InventoryBlock WHERE InventoryBlockId = @InventoryBlockId', 0, 1),
(1188, 'InventoryBlock_UpdateDesc', 'UPDATE InventoryBlock SET InventoryBlockDesc = @InventoryBlockDesc WHERE InventoryBlockId = @InventoryBlockId', 0, 2),
(1190, 'InventoryBlock_UpdateUser', 'UPDATE InventoryBlock SET UserId = @Userid WHERE InventoryBlockId = @InventoryBlockId', 0, 2),
(6710, 'InventoryBlockSku_LoadById',
 'SELECT InventoryBlockSkuId, InventoryBlockId, to_char(DateCounted, ''YYYY-MM-DD HH24:MI:SS'') AS DateCounted, AmtCounted,
         SkuSerialId, UnknownSkuId, IsDeleted
  FROM InventoryBlockSku WHERE InventoryBlockSkuId = @InventoryBlockSkuId', 0, 1),
-- Inventory selections.
(1161, 'InventorySelection_GetInventorySelections',
 'SELECT 1 AS volgorde, s.InventorySelectionId, s.InventorySelectionNr, s.MdseId, coalesce(m.MdseNumber, '''') AS MdseNumber,
         coalesce(s.BrandName, '''') AS BrandName, coalesce(s.ModelName, '''') AS ModelName,
         coalesce(CASE WHEN ct.ForItemLookup = ''T'' THEN s.CharRefValue1 END, '''') AS "ItemLookupCode",
         coalesce(concat_ws('', '', CASE WHEN s.CharRefValue1 IS NOT NULL THEN CharTypeText(s.CharTypeId1, @languageid) || '': '' || s.CharRefValue1 END,
                                  CASE WHEN s.CharRefValue2 IS NOT NULL THEN CharTypeText(s.CharTypeId2, @languageid) || '': '' || s.CharRefValue2 END,
                                  CASE WHEN s.CharRefValue3 IS NOT NULL THEN CharTypeText(s.CharTypeId3, @languageid) || '': '' || s.CharRefValue3 END,
                                  CASE WHEN s.CharRefValue4 IS NOT NULL THEN CharTypeText(s.CharTypeId4, @languageid) || '': '' || s.CharRefValue4 END), '''') AS "Kenmerken",
         (SELECT count(*)::integer FROM InventorySelectionSku k WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F'') AS "Artikelen_In_Selectie",
         (SELECT count(*)::integer FROM InventorySelectionSku k WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F'' AND k.InStockAmt = 0) AS "null_voorraad_artikelen",
         (SELECT count(*)::integer FROM InventorySelectionSku k JOIN InventoryCounted c ON c.InventoryId = k.InventoryId AND c.SkuSerialId = k.SkuSerialId
          WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F'') AS "getelde_artikelen",
         (SELECT coalesce(sum(c.AmtCounted), 0)::integer FROM InventorySelectionSku k JOIN InventoryCounted c ON c.InventoryId = k.InventoryId AND c.SkuSerialId = k.SkuSerialId
          WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F'') AS "getelde_aantallen",
         (SELECT coalesce(sum(k.InStockAmt), 0)::integer FROM InventorySelectionSku k WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F'') AS "Administratieve_voorraad",
         ((SELECT coalesce(sum(c.AmtCounted), 0) FROM InventorySelectionSku k JOIN InventoryCounted c ON c.InventoryId = k.InventoryId AND c.SkuSerialId = k.SkuSerialId
           WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F'')
          - (SELECT coalesce(sum(k.InStockAmt), 0) FROM InventorySelectionSku k WHERE k.InventorySelectionId = s.InventorySelectionId AND k.IsDeleted = ''F''))::integer AS "Verschil"
  FROM InventorySelection s LEFT JOIN MdseStructure m ON m.MdseId = s.MdseId LEFT JOIN CharType ct ON ct.CharTypeId = s.CharTypeId1
  WHERE s.InventoryId = @InventoryId AND s.IsDeleted = ''F'' ORDER BY s.InventorySelectionNr', 0, 2),
(1175, 'InventorySelection_CreateNew',
 'SELECT * FROM InventorySelection_Create(@InventoryId, @brandname, @modelname, @MdseId, @CharTypeId1, @CharValue1, @CharTypeId2,
                                          @CharValue2, @CharTypeId3, @CharValue3, @CharTypeId4, @CharValue4, @Include0Stock)', 0, 13),
(1176, 'InventorySelection_Delete',
 'DELETE FROM InventorySelectionSku WHERE InventorySelectionId = @InventorySelectionId AND InventoryId = @InventoryId;
  DELETE FROM InventorySelection WHERE InventorySelectionId = @InventorySelectionId AND InventoryId = @InventoryId', 0, 2),
(1178, 'InventorySelection_LoadById',
 'SELECT InventorySelectionId, InventorySelectionNr, InventoryId, BrandName, ModelName, MdseId, CharTypeId1, CharRefValue1, CharTypeId2,
         CharRefValue2, CharTypeId3, CharRefValue3, CharTypeId4, CharRefValue4, Include0Stock, RefreshDate, IsDeleted
  FROM InventorySelection WHERE InventorySelectionId = @InventorySelectionId', 0, 1),
(1162, 'InventorySelectionSku_GetInventorySkuSelection',
 'SELECT * FROM InventorySkuList(@InventoryId, coalesce(@InventorySelectionId::integer, -1), coalesce(@InventoryBlockId::integer, -1), @languageId, @top)', 0, 6),
(1174, 'InventorySelectionSku_GetSkuCountsByCriteria',
 'SELECT count(*)::integer AS "TotVoorraad", (count(*) FILTER (WHERE x.Stock = 0))::integer AS "nulvoorraad",
         (count(*) FILTER (WHERE x.Stock <> 0))::integer AS "metvoorraad"
  FROM (SELECT SkuStock(k.SkuId, CurrentStoreId()) AS Stock
        FROM ItemInfo ii JOIN Sku k ON k.ItemId = ii.ItemId AND k.IsDeleted = ''F''
        WHERE ii.IsDeleted = ''F'' AND ArtMatch(ii.BrandName, @brandname) AND ArtMatch(ii.ModelName, @modelname)
          AND (@MdseId::integer IS NULL OR @MdseId::integer = -1 OR ii.MdseId = @MdseId::integer)
          AND (@CharValue1::varchar IS NULL OR ArtMatch(SkuCharOf(k.SkuId, @CharTypeId1::integer), @CharValue1::varchar))
          AND (@CharValue2::varchar IS NULL OR ArtMatch(SkuCharOf(k.SkuId, @CharTypeId2::integer), @CharValue2::varchar))
          AND (@CharValue3::varchar IS NULL OR ArtMatch(SkuCharOf(k.SkuId, @CharTypeId3::integer), @CharValue3::varchar))
          AND (@CharValue4::varchar IS NULL OR ArtMatch(SkuCharOf(k.SkuId, @CharTypeId4::integer), @CharValue4::varchar))) x', 0, 12),
(6705, 'InventorySelectionSku_LoadById',
 'SELECT InventorySelectionSkuId, InventorySelectionId, InventoryId, InStockAmt, SkuSerialId, UnknownSkuId, IsDeleted
  FROM InventorySelectionSku WHERE InventorySelectionSkuId = @InventorySelectionSkuId', 0, 1),
-- Statuses.
(1093, 'Status_LoadStatusDescs',
 'SELECT st.StatusId, st.StatusSystemCode, StatusText(st.StatusId, @LanguageId) AS StatusDesc, st.IconCode
  FROM Status st JOIN StatusGroup g ON g.StatusId = st.StatusId
  WHERE g.StatusGroupCode = @UIGroupCode AND (g.IsCorrection = ''F'' OR @InclCorrected = ''T'') ORDER BY st.Sequence', 0, 3),
(1220, 'Status_GetConditionStatusId', 'SELECT StatusIdOf(@StatusSystemCode) AS StatusId', 0, 1),
(6726, 'Status_LoadById',
 'SELECT st.StatusId, st.StatusSystemCode, StatusText(st.StatusId, 1043) AS StatusDesc FROM Status st WHERE st.StatusId = @StatusId', 0, 1);

-- Status history (DlTransactionStatus; @EntityType = the document type, e.g. 'Inventory').
INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1211, 'TransactionStatus_Add',
 'INSERT INTO TransactionStatus (EntityType, EntityId, StatusId, EmployeeId, Remark)
  VALUES (@EntityType, @EntityId, StatusIdOf(@StatusSystemCode), nullif(@EmployeeId::varchar, '''')::integer, @Remark)', 0, 5),
(1212, 'TransactionStatus_UpdRemark',
 'UPDATE TransactionStatus SET Remark = @Remark WHERE TransactionStatusId = @TransactionStatusId', 0, 2),
(6701, 'TransactionStatus_LoadById',
 'SELECT TransactionStatusId, EntityType, EntityId, StatusId, EmployeeId, StatusDate, Remark FROM TransactionStatus
  WHERE TransactionStatusId = @TransactionStatusId', 0, 1);

-- LPGtIPrt: the counted SKUs of an inventory against the stock, on the line printer.
CREATE FUNCTION LP_InventoryCounts(p_InventoryId integer, p_LanguageId integer) RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS s, '' AS k, 'Inventarisatie ' || InventoryNrCooked(i.CurrentStoreId, i.InventoryNr) || ' ' || coalesce(i.InventoryDesc, '')
               || ' (' || StatusText(i.StatusId, p_LanguageId) || ')' AS line
        FROM Inventory i WHERE i.InventoryId = p_InventoryId
        UNION ALL SELECT 0, '~', rpad('Artikelnummer', 16) || rpad('Merk/model', 24) || lpad('Vrd', 5) || lpad('Teld', 5) || lpad('Vers', 5)
        UNION ALL SELECT 0, '~~', repeat('-', 55)
        UNION ALL
        SELECT 1, l.BrandName || l.ModelName || l.SkuNumber,
               rpad(l.SkuNumber, 16) || rpad(left(l.BrandName || ' ' || l.ModelName, 23), 24)
               || lpad(l.InStockAmt::text, 5) || lpad(l.AmtCounted::text, 5) || lpad((l.AmtCounted - l.InStockAmt)::text, 5)
        FROM InventorySkuList(p_InventoryId, -1, -1, p_LanguageId, 0) l) x
    ORDER BY s, k
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(8005, 'LP_InventoryCounts', 'SELECT line FROM LP_InventoryCounts(@InventoryId, @LanguageId)', 0, 2);

-- Employees as the inventory screens list them (DlEmployee; table of 10_fendelor_schema.sql).
INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(6841, 'Employee_LoadById', 'SELECT EmployeeId, LogName, FirstName, LastName FROM BoEmployee WHERE EmployeeId = @EmployeeId', 0, 1),
(6842, 'Employee_GetAllIdAndShortName',
 'SELECT EmployeeId, LogName AS "EmpName" FROM BoEmployee WHERE IsDeleted = ''F'' ORDER BY LogName', 0, 0);
