-- Sales replenishment (Fendelor FormSalesReplenishment, FormSalesReplSort; StoreManApp.BusinessLayer BlGeneral,
-- BlPrintSequence): what was sold from the shop floor and can be refilled from the stock room.
-- Tables: 40_screens_schema.sql.

-- The value of the field at place p_Pos of the print sequence 'SalesRepl' when that field sorts in
-- direction p_Dir (A/D); NULL otherwise.
CREATE FUNCTION SalesReplSortValue(p_Pos integer, p_Dir varchar, p_Brand varchar, p_Model varchar, p_Mdse varchar, p_Sku varchar)
RETURNS varchar AS $$
    SELECT CASE ps.FieldName WHEN 'BrandName' THEN p_Brand WHEN 'ModelName' THEN p_Model WHEN 'MdseNumber' THEN p_Mdse ELSE p_Sku END
    FROM (SELECT FieldName, SortDirection, row_number() OVER (ORDER BY Sequence) AS pos FROM PrintSequence
          WHERE EntityType = 'SalesRepl' AND IsIncluded = 'T' AND IsDeleted = 'F') ps
    WHERE ps.pos = p_Pos AND ps.SortDirection = p_Dir
$$ LANGUAGE sql STABLE;

-- The replenishment lines of the current store: SKUs sold from the shop floor (SoldAmt) with
-- stock in the stock room; SortKey (the line's place, zero-padded) orders them by the fields of the
-- print sequence 'SalesRepl' in their SortDirection, then brand, model, number.
CREATE FUNCTION SalesReplenishment(p_LanguageId integer)
RETURNS TABLE (SkuId integer, SkuNumber varchar, BrandName varchar, ModelName varchar, MdseNumber varchar, SkuDesc varchar,
               CharValues varchar, SoldAmt integer, ShopAmt integer, RoomAmt integer, RefillAmt integer, SortKey text) AS $$
    SELECT k.SkuId, n.SkuNumber, ii.BrandName, ii.ModelName, ii.MdseNumber, coalesce(k.SkuDesc, ii.ItemDesc, ''),
           coalesce((SELECT string_agg(r.CharValue, ' ' ORDER BY r.CharTypeId) FROM SkuCharValue v JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
                     WHERE v.SkuId = k.SkuId), ''),
           shop.SoldAmt, shop.InStockAmt, room.InStockAmt, least(shop.SoldAmt, room.InStockAmt),
           lpad((row_number() OVER (ORDER BY
               SalesReplSortValue(1, 'A', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber),
               SalesReplSortValue(1, 'D', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber) DESC,
               SalesReplSortValue(2, 'A', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber),
               SalesReplSortValue(2, 'D', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber) DESC,
               SalesReplSortValue(3, 'A', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber),
               SalesReplSortValue(3, 'D', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber) DESC,
               SalesReplSortValue(4, 'A', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber),
               SalesReplSortValue(4, 'D', ii.BrandName, ii.ModelName, ii.MdseNumber, n.SkuNumber) DESC,
               ii.BrandName, ii.ModelName, n.SkuNumber))::text, 9, '0')
    FROM SkuInStock shop JOIN StorageDepot ds ON ds.StorageDepotId = shop.StorageDepotId AND ds.IsSalesFloor = 'T'
         JOIN SkuInStock room ON room.SkuId = shop.SkuId
         JOIN StorageDepot dr ON dr.StorageDepotId = room.StorageDepotId AND dr.IsSalesFloor = 'F' AND dr.StoreId = ds.StoreId
         JOIN Sku k ON k.SkuId = shop.SkuId JOIN ItemInfo ii ON ii.ItemId = k.ItemId JOIN SkuNumberView n ON n.SkuId = k.SkuId
    WHERE ds.StoreId = CurrentStoreId() AND shop.SoldAmt > 0 AND room.InStockAmt > 0 AND shop.IsDeleted = 'F' AND p_LanguageId IS NOT NULL
$$ LANGUAGE sql STABLE;

-- LPSalesRpl: the list on the line printer; @Details 1 adds description and characteristics.
CREATE FUNCTION LP_SalesReplenishment(p_LanguageId integer, p_Details integer) RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS s, '' AS k, 'Aanvuloverzicht verkopen ' || to_char(LOCALTIMESTAMP, 'DD-MM-YYYY HH24:MI') AS line
        UNION ALL SELECT 0, '~', rpad('Artikelnummer', 16) || rpad('Merk/model', 24) || lpad('Verk', 5) || lpad('Mag', 5) || lpad('Aanv', 5)
        UNION ALL SELECT 0, '~~', repeat('-', 55)
        UNION ALL
        SELECT 1, r.SortKey, rpad(r.SkuNumber, 16) || rpad(left(r.BrandName || ' ' || r.ModelName, 23), 24)
               || lpad(r.SoldAmt::text, 5) || lpad(r.RoomAmt::text, 5) || lpad(r.RefillAmt::text, 5)
        FROM SalesReplenishment(p_LanguageId) r
        UNION ALL
        SELECT 1, r.SortKey || '~', '                ' || left(trim(r.SkuDesc || ' ' || r.CharValues), 39)
        FROM SalesReplenishment(p_LanguageId) r WHERE p_Details = 1) x
    ORDER BY s, k
$$ LANGUAGE sql STABLE;

-- 6824: puts a field at place p_Sequence of the entity's sort order (9999: last); the other fields
-- keep their order around it, numbered 1..n.
CREATE FUNCTION PrintSequence_Put(p_EntityType varchar, p_FieldName varchar, p_Sequence integer, p_SortDirection varchar)
RETURNS void AS $$
    INSERT INTO PrintSequence (EntityType, FieldName, Sequence, SortDirection) VALUES (p_EntityType, p_FieldName, p_Sequence, coalesce(p_SortDirection, 'A'))
    ON CONFLICT (EntityType, FieldName) DO UPDATE SET Sequence = EXCLUDED.Sequence, SortDirection = EXCLUDED.SortDirection, IsDeleted = 'F';
    UPDATE PrintSequence p
    SET Sequence = CASE WHEN o.rn = 0 THEN n.pos WHEN o.rn >= n.pos THEN o.rn + 1 ELSE o.rn END
    FROM (SELECT greatest(1, least(p_Sequence, count(*)))::integer AS pos FROM PrintSequence
          WHERE EntityType = p_EntityType AND IsDeleted = 'F') n,
         (SELECT PrintSequenceId, row_number() OVER (ORDER BY Sequence, PrintSequenceId) AS rn FROM PrintSequence
          WHERE EntityType = p_EntityType AND IsDeleted = 'F' AND FieldName <> p_FieldName
          UNION ALL SELECT PrintSequenceId, 0 FROM PrintSequence WHERE EntityType = p_EntityType AND FieldName = p_FieldName) o
    WHERE p.PrintSequenceId = o.PrintSequenceId;
$$ LANGUAGE sql;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- Is the central (OST) database reachable? Here it is this database: 0 = yes.
(1517, 'General_IsOstDatabaseAvailable', 'SELECT 0 AS "DbCode"', 0, 0),
(8004, 'LP_SalesReplenishment', 'SELECT line FROM LP_SalesReplenishment(@languageId, @Details)', 0, 2),
-- DlPrintSequence (sort order of printed lists per entity type; SortDirection A/D).
(6821, 'PrintSequence_LoadById',
 'SELECT PrintSequenceId, FieldName, Sequence, IsIncluded, SortDirection, IsDeleted FROM PrintSequence WHERE PrintSequenceId = @PrintSequenceId', 0, 1),
(6822, 'PrintSequence_GetSortableFieldNames',
 'SELECT f.FieldName, f.FieldDescription FROM PrintSequenceField f WHERE f.EntityType = @EntityType AND f.LanguageId = @LanguageId
    AND NOT EXISTS (SELECT 1 FROM PrintSequence p WHERE p.EntityType = f.EntityType AND p.FieldName = f.FieldName AND p.IsDeleted = ''F'')
  ORDER BY f.FieldDescription', 0, 2),
(6823, 'PrintSequence_GetPrintSequenceSet',
 'SELECT p.PrintSequenceId, p.FieldName, coalesce(f.FieldDescription, p.FieldName) AS FieldDescription, p.Sequence, p.IsIncluded,
         p.SortDirection, p.IsDeleted
  FROM PrintSequence p LEFT JOIN PrintSequenceField f ON f.EntityType = p.EntityType AND f.FieldName = p.FieldName AND f.LanguageId = @LanguageId
  WHERE p.EntityType = @EntityType AND p.IsDeleted = ''F'' ORDER BY p.Sequence', 0, 2),
(6824, 'PrintSequence_AddOrUpdate',
 'SELECT PrintSequence_Put(@EntityType, @FieldName, @Sequence, @SortDirection)', 0, 4),
(6825, 'PrintSequence_Remove',
 'DELETE FROM PrintSequence WHERE EntityType = @EntityType AND FieldName = @FieldName', 0, 2),
(6826, 'PrintSequence_FlipSortSequence',
 'UPDATE PrintSequence SET SortDirection = CASE WHEN SortDirection = ''D'' THEN ''A'' ELSE ''D'' END
  WHERE EntityType = @EntityType AND FieldName = @FieldName', 0, 2);
