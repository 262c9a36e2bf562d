-- Article search (Fendelor FormSearchSku, StoreManApp.PresentationLayer ItemSelector, FormItemSelByDS, FormGeneralDescriptionBrowseForm)
-- and the article information the other screens share: brands, models, merchandise structure,
-- items, characteristics and SKUs. Tables: 40_screens_schema.sql.
-- Search texts: empty/NULL = no filter, else a LIKE pattern at the start (case-insensitive):
-- ArtMatch(column, text). The C# turns the user's '*' into '%'.

CREATE FUNCTION ArtMatch(p_value varchar, p_pattern varchar) RETURNS boolean AS $$
    SELECT p_pattern IS NULL OR p_pattern = '' OR p_value ILIKE p_pattern || '%'
$$ LANGUAGE sql IMMUTABLE;

-- A SKU's number: the preferred alias of its (first) serial.
CREATE VIEW SkuNumberView AS
SELECT ss.SkuId, ss.SkuSerialId,
       coalesce((SELECT a.SkuNumber FROM SkuAlias a WHERE a.SkuAliasId = ss.PreferredSkuAliasId),
                (SELECT min(a.SkuNumber) FROM SkuAlias a WHERE a.SkuSerialId = ss.SkuSerialId AND a.IsDeleted = 'F')) AS SkuNumber
FROM SkuSerial ss
WHERE ss.IsDeleted = 'F' AND ss.SkuSerialId = (SELECT min(x.SkuSerialId) FROM SkuSerial x WHERE x.SkuId = ss.SkuId AND x.IsDeleted = 'F');

-- A text in the asked language, else Dutch, else any.
CREATE FUNCTION MdseDescText(p_MdseId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT MdseDesc FROM MdseStructureDesc WHERE MdseId = p_MdseId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;
CREATE FUNCTION CharTypeText(p_CharTypeId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT CharTypeDesc FROM CharTypeDesc WHERE CharTypeId = p_CharTypeId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;

-- The value of a SKU for one char type.
CREATE FUNCTION SkuCharOf(p_SkuId integer, p_CharTypeId integer) RETURNS varchar AS $$
    SELECT r.CharValue FROM SkuCharValue v JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
    WHERE v.SkuId = p_SkuId AND r.CharTypeId = p_CharTypeId AND v.IsDeleted = 'F' LIMIT 1
$$ LANGUAGE sql STABLE;

-- Items with brand, model and merchandise group (the "ItemSel" shape).
CREATE VIEW ItemInfo AS
SELECT i.ItemId, i.ItemCode, i.ItemDesc, i.IsTrackable, i.IsDeleted, b.BrandId, b.BrandCode, b.BrandName,
       m.ModelId, m.ModelName, ms.MdseId, ms.MdseNumber
FROM Item i JOIN Model m ON m.ModelId = i.ModelId JOIN Brand b ON b.BrandId = m.BrandId
     JOIN MdseStructure ms ON ms.MdseId = i.MdseId;

-- The items matching the article selector's criteria (@chartypeid's value @charvalue).
CREATE FUNCTION ItemsByCriteria(p_brand varchar, p_model varchar, p_mdse varchar, p_charvalue varchar,
                                p_chartypeid integer, p_IncludeDeleteds char DEFAULT 'F')
RETURNS SETOF integer AS $$
    SELECT ii.ItemId FROM ItemInfo ii
    WHERE (ii.IsDeleted = 'F' OR p_IncludeDeleteds = 'T')
      AND ArtMatch(ii.BrandName, p_brand) AND ArtMatch(ii.ModelName, p_model) AND ArtMatch(ii.MdseNumber, p_mdse)
      AND (p_charvalue IS NULL OR p_charvalue = '' OR EXISTS (
            SELECT 1 FROM Sku k JOIN SkuCharValue v ON v.SkuId = k.SkuId JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
            WHERE k.ItemId = ii.ItemId AND r.CharTypeId = p_chartypeid AND ArtMatch(r.CharValue, p_charvalue)))
$$ LANGUAGE sql STABLE;

-- Stock of an item / SKU in the current store (all its depots).
CREATE FUNCTION CurrentStoreId() RETURNS integer AS $$
    SELECT ParamValue::integer FROM OESI_Param WHERE ParamName = 'StoreId'
$$ LANGUAGE sql STABLE;
CREATE FUNCTION SkuStock(p_SkuId integer, p_StoreId integer) RETURNS integer AS $$
    SELECT coalesce(sum(s.InStockAmt), 0)::integer FROM SkuInStock s JOIN StorageDepot d ON d.StorageDepotId = s.StorageDepotId
    WHERE s.SkuId = p_SkuId AND d.StoreId = p_StoreId AND s.IsDeleted = 'F'
$$ LANGUAGE sql STABLE;

-- The SKUs of an item for the article search grid ("Sku"): number, description, the values of
-- the item's char types 1 and 2, the look-up char type (CharValue3) and the others as a list.
CREATE FUNCTION SkusOfItem(p_ItemId integer, p_LanguageId integer)
RETURNS TABLE ("SKUNumber" varchar, SkuDesc varchar, CharValue1 varchar, CharValue2 varchar, CharValue3 varchar,
               CharValueList varchar, SkuId integer, ItemId integer, ModelId integer, BrandId integer, BrandName varchar,
               ModelName varchar, MdseNumber varchar, MdseDesc varchar, CharTypeLabel1 varchar, CharTypeLabel2 varchar,
               CharTypeLabel3 varchar, CharTypeLabelList varchar, IsTrackable varchar) AS $$
    WITH ct AS (
        SELECT (SELECT CharTypeId FROM ItemCharType WHERE ItemId = p_ItemId AND Sequence = 1 AND IsDeleted = 'F') AS ct1,
               (SELECT CharTypeId FROM ItemCharType WHERE ItemId = p_ItemId AND Sequence = 2 AND IsDeleted = 'F') AS ct2,
               (SELECT min(CharTypeId) FROM CharType WHERE ForItemLookup = 'T' AND IsDeleted = 'F') AS ct3)
    SELECT coalesce(n.SkuNumber, ''), coalesce(k.SkuDesc, ii.ItemDesc, ''),
           coalesce(SkuCharOf(k.SkuId, ct.ct1), ''), coalesce(SkuCharOf(k.SkuId, ct.ct2), ''), coalesce(SkuCharOf(k.SkuId, ct.ct3), ''),
           coalesce((SELECT string_agg(r.CharValue, ' ' ORDER BY r.CharTypeId) FROM SkuCharValue v JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
                     WHERE v.SkuId = k.SkuId AND v.IsDeleted = 'F' AND r.CharTypeId NOT IN (coalesce(ct.ct1, -1), coalesce(ct.ct2, -1), coalesce(ct.ct3, -1))), ''),
           k.SkuId, ii.ItemId, ii.ModelId, ii.BrandId, ii.BrandName, ii.ModelName, ii.MdseNumber,
           coalesce(MdseDescText(ii.MdseId, p_LanguageId), ''),
           coalesce(CharTypeText(ct.ct1, p_LanguageId), ''), coalesce(CharTypeText(ct.ct2, p_LanguageId), ''),
           coalesce(CharTypeText(ct.ct3, p_LanguageId), ''),
           coalesce((SELECT string_agg(CharTypeText(c.CharTypeId, p_LanguageId), ' ' ORDER BY c.CharTypeId) FROM ItemCharType c
                     WHERE c.ItemId = p_ItemId AND c.IsDeleted = 'F' AND c.CharTypeId NOT IN (coalesce(ct.ct1, -1), coalesce(ct.ct2, -1), coalesce(ct.ct3, -1))), ''),
           ii.IsTrackable::varchar
    FROM Sku k CROSS JOIN ct JOIN ItemInfo ii ON ii.ItemId = k.ItemId
         LEFT JOIN SkuNumberView n ON n.SkuId = k.SkuId
    WHERE k.ItemId = p_ItemId AND k.IsDeleted = 'F'
    ORDER BY 3, 4, 5, 1
$$ LANGUAGE sql STABLE;

-- SKUs found by (part of) their number or description ("Sku" for the search grids).
CREATE FUNCTION SkuSearch(p_Number varchar, p_Desc varchar, p_LanguageId integer, p_Max integer)
RETURNS TABLE (ItemId integer, BrandId integer, ModelId integer, BrandCode varchar, SkuDesc varchar, MdseNumber varchar,
               MdseDesc varchar, ModelName varchar, BrandName varchar, SkuSerialId integer, SkuId integer, SkuNumber varchar) AS $$
    SELECT ii.ItemId, ii.BrandId, ii.ModelId, ii.BrandCode, coalesce(k.SkuDesc, ii.ItemDesc, ''), ii.MdseNumber,
           coalesce(MdseDescText(ii.MdseId, p_LanguageId), ''), ii.ModelName, ii.BrandName, n.SkuSerialId, k.SkuId, n.SkuNumber
    FROM Sku k JOIN ItemInfo ii ON ii.ItemId = k.ItemId JOIN SkuNumberView n ON n.SkuId = k.SkuId
    WHERE k.IsDeleted = 'F' AND ii.IsDeleted = 'F'
      AND (p_Number IS NULL OR EXISTS (SELECT 1 FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId
                                       WHERE s.SkuId = k.SkuId AND a.IsDeleted = 'F' AND ArtMatch(a.SkuNumber, p_Number)))
      AND (p_Desc IS NULL OR coalesce(k.SkuDesc, ii.ItemDesc, '') ILIKE '%' || p_Desc || '%')
    ORDER BY n.SkuNumber
    LIMIT CASE WHEN coalesce(p_Max, 0) > 0 THEN p_Max END
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- Brands and models.
(1075, 'Brand_GetBrandsDS',
 'SELECT BrandId, BrandCode, BrandName, IsDeleted FROM Brand WHERE IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY BrandName', 0, 1),
(1076, 'Brand_LoadById', 'SELECT BrandId, BrandName, BrandCode, IsDeleted FROM Brand WHERE BrandId = @BrandId', 0, 1),
(1077, 'Model_GetModelDS',
 'SELECT ModelId, BrandId, ModelName, IsDeleted FROM Model
  WHERE BrandId = @BrandId AND (IsDeleted = ''F'' OR @IncludeDeleteds = ''T'') ORDER BY ModelName', 0, 2),
(1078, 'Model_LoadById', 'SELECT ModelId, BrandId, ModelName, IsDeleted FROM Model WHERE ModelId = @ModelId', 0, 1),
(1150, 'Brand_LoadByCriteria',
 'SELECT DISTINCT ii.BrandId, ii.BrandCode, ii.BrandName
  FROM ItemInfo ii WHERE ii.ItemId IN (SELECT ItemsByCriteria(@brandname, @modelname, @mdsenumber, @charvalue, @chartypeid, @IncludeDeleteds))
  ORDER BY ii.BrandName', 0, 7),
(1151, 'Model_LoadByCriteria',
 'SELECT DISTINCT ii.ModelId, ii.ModelName, ii.BrandId, ii.BrandName FROM ItemInfo ii
  WHERE ii.ItemId IN (SELECT ItemsByCriteria(@brandname, @modelname, @mdsenumber, @charvalue, @chartypeid, @IncludeDeleteds))
  ORDER BY ii.ModelName', 0, 7),
-- Merchandise structure (article groups).
(1127, 'MdseStructureDesc_LoadById',
 'SELECT MdseId, LanguageId, MdseDesc, IsDeleted FROM MdseStructureDesc WHERE MdseId = @MdseId AND LanguageId = @LanguageId', 0, 2),
(1128, 'MdseStructure_LoadById',
 'SELECT MdseId, MdseNumber, MdseLevelId, ParentId, IsDeleted FROM MdseStructure WHERE MdseId = @MdseId', 0, 1),
(1152, 'MdseStructure_LoadByCriteria',
 'SELECT DISTINCT ii.MdseId, ii.MdseNumber, coalesce(MdseDescText(ii.MdseId, @languageid), '''') AS MdseDesc FROM ItemInfo ii
  WHERE ii.ItemId IN (SELECT ItemsByCriteria(@brandname, @modelname, @mdsenumber, @charvalue, @chartypeid, @IncludeDeleteds))
  ORDER BY ii.MdseNumber', 0, 7),
(1301, 'MdseStructure_GetMdseDesc',
 'SELECT MdseDescText(MdseId, @LanguageId) AS MdseDesc FROM MdseStructure WHERE MdseNumber = @MdseNumber', 0, 2),
-- Characteristic types.
(1120, 'CharTypeDesc_LoadById',
 'SELECT d.CharTypeId, d.LanguageId, d.CharTypeDesc, d.IsDeleted FROM CharTypeDesc d WHERE d.CharTypeId = @CharTypeId AND d.LanguageId = @LanguageId', 0, 2),
(1148, 'CharTypeDesc_ForItemLookup',
 'SELECT c.CharTypeId, @LanguageId::integer AS LanguageId, CharTypeText(c.CharTypeId, @LanguageId) AS CharTypeDesc, c.IsDeleted
  FROM CharType c WHERE c.ForItemLookup = ''T'' AND c.IsDeleted = ''F'' ORDER BY c.CharTypeId LIMIT 1', 0, 1),
(1173, 'CharTypeDesc_GetCharTypes',
 'SELECT c.CharTypeId, @LanguageId::integer AS LanguageId, CharTypeText(c.CharTypeId, @LanguageId) AS CharTypeDesc, c.IsDeleted
  FROM CharType c WHERE c.IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY c.CharTypeId', 0, 2),
(1284, 'CharTypeDesc_LoadByDesc',
 'SELECT d.CharTypeId, d.LanguageId, d.CharTypeDesc, d.IsDeleted FROM CharTypeDesc d
  WHERE lower(d.CharTypeDesc) = lower(@CharTypeDesc) AND d.LanguageId = @LanguageId', 0, 2),
-- DlSkuCharValue.LoadByCriteria: the values of the look-up char type.
(6835, 'SkuCharValue_LoadByCriteria',
 'SELECT DISTINCT r.CharRefValueId, r.CharValue, r.Sequence FROM Sku k
    JOIN SkuCharValue v ON v.SkuId = k.SkuId JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
  WHERE r.CharTypeId = @chartypeid AND (r.IsDeleted = ''F'' OR @IncludeDeleteds = ''T'')
    AND k.ItemId IN (SELECT ItemsByCriteria(@brandname, @modelname, @mdsenumber, @charvalue, @chartypeid, @IncludeDeleteds))
  ORDER BY r.Sequence, r.CharValue', 0, 7),
-- Items.
(1137, 'Item_LoadById',
 'SELECT ItemId, ItemCode, MdseId, ModelId, IsTrackable, IsDeleted FROM Item WHERE ItemId = @ItemId', 0, 1),
(1149, 'Item_LoadByCriteria',
 'SELECT ii.ItemId, ii.BrandId, ii.ModelId, ii.MdseId, ii.BrandName, ii.ModelName, ii.MdseNumber,
         coalesce(MdseDescText(ii.MdseId, @LanguageId), '''') AS MdseDesc,
         (SELECT coalesce(sum(SkuStock(k.SkuId, CurrentStoreId())), 0)::integer FROM Sku k WHERE k.ItemId = ii.ItemId) AS InStockAmt,
         ii.ItemCode
  FROM ItemInfo ii WHERE ii.ItemId IN (SELECT ItemsByCriteria(@brandname, @modelname, @mdsenumber, @charvalue, @chartypeid))
  ORDER BY ii.BrandName, ii.ModelName, ii.MdseNumber', 0, 6),
(1199, 'Item_LoadBySkuNumberPart',
 'SELECT DISTINCT ON (s.ItemId) s.ItemId, s.BrandId, s.ModelId, ii.MdseId, s.SkuDesc, s.BrandName, s.ModelName, s.MdseNumber, s.MdseDesc,
         (SELECT coalesce(sum(SkuStock(k.SkuId, CurrentStoreId())), 0)::integer FROM Sku k WHERE k.ItemId = s.ItemId) AS InStockAmt,
         ii.ItemCode
  FROM SkuSearch(@ZoekStr, NULL, @LanguageId, 0) s JOIN ItemInfo ii ON ii.ItemId = s.ItemId
  ORDER BY s.ItemId, s.SkuNumber', 0, 2),
(1500, 'Item_LoadBySkuDescriptionPart',
 'SELECT DISTINCT ON (s.ItemId) s.ItemId, s.BrandId, s.ModelId, ii.MdseId, s.SkuDesc, s.BrandName, s.ModelName, s.MdseNumber, s.MdseDesc,
         (SELECT coalesce(sum(SkuStock(k.SkuId, CurrentStoreId())), 0)::integer FROM Sku k WHERE k.ItemId = s.ItemId) AS InStockAmt,
         ii.ItemCode
  FROM SkuSearch(NULL, @ZoekStr, @LanguageId, 0) s JOIN ItemInfo ii ON ii.ItemId = s.ItemId
  ORDER BY s.ItemId, s.SkuNumber', 0, 2),
-- SKUs (enumQueries).
(6401, 'Sku_LoadById',
 'SELECT k.SkuId, k.ItemId, coalesce(k.SkuDesc, i.ItemDesc) AS SkuDesc, n.SkuNumber AS PreferredSkuNumber
  FROM Sku k JOIN Item i ON i.ItemId = k.ItemId LEFT JOIN SkuNumberView n ON n.SkuId = k.SkuId WHERE k.SkuId = @SkuId', 0, 2),
(6402, 'Sku_GetDefaultSkuNumber',
 'SELECT n.SkuNumber AS "ReturnSkuNumber" FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId
    JOIN SkuNumberView n ON n.SkuId = s.SkuId WHERE upper(a.SkuNumber) = upper(@SkuNumber) LIMIT 1', 0, 1),
(6403, 'Sku_GetSkuInfo',
 'SELECT s.SkuId, a.SkuNumber AS "SkuNumberToCompare", n.SkuNumber AS "SKUNumber", i.IsTrackable
  FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId JOIN Sku k ON k.SkuId = s.SkuId
    JOIN Item i ON i.ItemId = k.ItemId JOIN SkuNumberView n ON n.SkuId = s.SkuId
  WHERE upper(a.SkuNumber) = upper(@SkuNumber) AND a.IsDeleted = ''F''', 0, 1),
(6404, 'Sku_GetSkuIdBySkuNumber',
 'SELECT s.SkuId FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId
  WHERE upper(a.SkuNumber) = upper(@SkuNumber) AND a.IsDeleted = ''F'' LIMIT 1', 0, 1),
(6405, 'Sku_GetPricesBySkuNumber',
 'SELECT p.SellingPrice, coalesce(p.DiscountPrice, 0) AS "Discountprice", s.SkuId AS "SkuSkuId", a.SkuNumber
  FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId JOIN SkuPrice p ON p.SkuId = s.SkuId AND p.StoreId = @StoreId
  WHERE upper(a.SkuNumber) = upper(@SkuNumber)', 0, 2),
(6406, 'Sku_AliasesOfSku',
 'SELECT a.SkuAliasId, a.SkuNumber, s.SkuSerialId, CASE WHEN a.SkuAliasId = s.PreferredSkuAliasId THEN ''T'' ELSE ''F'' END AS IsPreferred
  FROM SkuSerial s JOIN SkuAlias a ON a.SkuSerialId = s.SkuSerialId WHERE s.SkuId = @SkuId AND a.IsDeleted = ''F'' ORDER BY a.SkuNumber', 0, 1),
(6407, 'Sku_GetSkuDetailedInfo',
 'SELECT p.SellingPrice, p.DiscountPrice, p.DiscountFrom,
         SkuStock(k.SkuId, @StoreId)::varchar AS InStockAmt,
         (SELECT coalesce(sum(s.OnOrderAmt), 0) FROM SkuInStock s JOIN StorageDepot d ON d.StorageDepotId = s.StorageDepotId
          WHERE s.SkuId = k.SkuId AND d.StoreId = @StoreId)::varchar AS OnOrderAmt,
         coalesce(k.SkuDesc, i.ItemDesc, '''') AS SkuDesc, i.IsTrackable
  FROM Sku k JOIN Item i ON i.ItemId = k.ItemId LEFT JOIN SkuPrice p ON p.SkuId = k.SkuId AND p.StoreId = @StoreId
  WHERE k.SkuId = @SkuId AND @LanguageId::integer IS NOT NULL', 0, 3),
(6408, 'Sku_GetSkuCharValuesNormalized',
 'SELECT string_agg(r.CharValue, '' '' ORDER BY c.Sequence, r.CharTypeId) AS "NormalizedCharValue"
  FROM SkuCharValue v JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId JOIN Sku k ON k.SkuId = v.SkuId
    LEFT JOIN ItemCharType c ON c.ItemId = k.ItemId AND c.CharTypeId = r.CharTypeId
  WHERE v.SkuId = @SkuId AND v.IsDeleted = ''F'' AND @LanguageId::integer IS NOT NULL', 0, 2),
(6409, 'Sku_DataSetGetSkuNumbersByItem', 'SELECT * FROM SkusOfItem(@ItemId, @LanguageId)', 0, 2),
-- 6410: one row per article (FormZoekViaArtikelGrid adds its own SkuId column, -1: no article number chosen).
(6410, 'Sku_ZoekSkusByDesc',
 'SELECT DISTINCT ItemId, BrandId, ModelId, BrandCode, SkuDesc, MdseNumber, MdseDesc, ModelName, BrandName
  FROM SkuSearch(NULL, @Zoekstr, @LanguageId, 0) ORDER BY SkuDesc, ItemId LIMIT nullif(@Max, 0)', 0, 3),
(6411, 'Sku_ZoekSkusBySkuNumber', 'SELECT * FROM SkuSearch(@Zoekstr, NULL, @LanguageId, @Max)', 0, 3),
(6412, 'Sku_ZoekItemsExt',
 'SELECT ii.ItemId, ii.BrandId, ii.BrandCode, ii.ModelId, ii.MdseNumber, coalesce(MdseDescText(ii.MdseId, @LanguageId), '''') AS MdseDesc,
         ii.ModelName, ii.BrandName
  FROM ItemInfo ii
  WHERE ii.IsDeleted = ''F'' AND ArtMatch(ii.BrandName, @ZoekBrand) AND ArtMatch(ii.ModelName, @ZoekModel)
    AND ArtMatch(ii.MdseNumber, @ZoekMdseNumber)
    AND (@ZoekMdseDesc::varchar IS NULL OR coalesce(MdseDescText(ii.MdseId, @LanguageId), '''') ILIKE ''%'' || @ZoekMdseDesc || ''%'')
  ORDER BY ii.BrandName, ii.ModelName', 0, 5),
(6413, 'Sku_GetBrandModelMDSEofSkuById',
 'SELECT ii.BrandName, ii.ModelName, ii.MdseNumber, ii.BrandId, ii.ModelId, ii.MdseId
  FROM Sku k JOIN ItemInfo ii ON ii.ItemId = k.ItemId WHERE k.SkuId = @SkuId', 0, 1),
-- The price in the current store and the value of the item's horizontal (matrix: sequence 1) char type.
(6418, 'Sku_GetSkuPriceWithHorzCharValue',
 'SELECT p.SellingPrice, p.DiscountPrice, coalesce(k.SkuDesc, i.ItemDesc, '''') AS SkuDesc,
         SkuCharOf(k.SkuId, (SELECT c.CharTypeId FROM ItemCharType c WHERE c.ItemId = k.ItemId AND c.Sequence = 1)) AS "HorzValue"
  FROM Sku k JOIN Item i ON i.ItemId = k.ItemId LEFT JOIN SkuPrice p ON p.SkuId = k.SkuId AND p.StoreId = CurrentStoreId()
  WHERE k.SkuId = @SkuId', 0, 1),
-- Whether stock figures may be shown (business option ShowStock; no option = yes).
(1156, 'VrdInfo_GetIsVrdInfoAllowed',
 'SELECT coalesce((SELECT BusOptionValue FROM BusOption WHERE BusOptionSystemCode = ''ShowStock''), ''T'') AS "ShowStockAllowed"', 0, 0);

-- Merchandise groups in the group selector (StoreManApp.PresentationLayer FormMdseSel, "Artgr"), merchandise levels,
-- characteristic types, SKU serials, images and characteristic values (DlSkuCharValue).
CREATE FUNCTION MdseGroups(p_LanguageId integer)
RETURNS TABLE (MdseId integer, MdseNumber varchar, MdseDesc varchar, MdseLevelId integer, ParentId integer) AS $$
    SELECT m.MdseId, m.MdseNumber, coalesce(MdseDescText(m.MdseId, p_LanguageId), ''), m.MdseLevelId, m.ParentId
    FROM MdseStructure m WHERE m.IsDeleted = 'F'
$$ LANGUAGE sql STABLE;

-- 1228: the name of the look-up char type.
CREATE FUNCTION CharType_GetForItemLookUpLabel(LanguageId integer, OUT CharTypeDesc varchar) AS $$
    SELECT CharTypeText((SELECT min(CharTypeId) FROM CharType WHERE ForItemLookup = 'T' AND IsDeleted = 'F'), $1)
$$ LANGUAGE sql STABLE;

-- 1047: how many trackable items there are.
CREATE FUNCTION Item_ExistTrackables(OUT "Count" integer) AS $$
    SELECT count(*)::integer FROM Item WHERE IsTrackable = 'T' AND IsDeleted = 'F'
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- 1079: the groups of a model's articles, one row per article (BlMdseStrArray: the ItemId that FormArtgrSel chooses).
(1079, 'MdseStructure_GetMdseOfModel',
 'SELECT g.*, i.ItemId FROM MdseGroups(@LanguageId) g JOIN Item i ON i.MdseId = g.MdseId
  WHERE i.ModelId = @ModelId ORDER BY g.MdseNumber, i.ItemId', 0, 2),
(1132, 'MdseStructure_GetMdseOfLevel',
 'SELECT g.* FROM MdseGroups(@LanguageId) g
  WHERE CASE WHEN @Level::integer <= 0 THEN g.ParentId IS NULL ELSE g.MdseLevelId = @Level::integer END ORDER BY g.MdseNumber', 0, 2),
(1133, 'MdseStructure_LoadChildrenOf',
 'SELECT g.* FROM MdseGroups(@LanguageId) g WHERE g.ParentId = @MdseId ORDER BY g.MdseNumber', 0, 2),
(1134, 'MdseStructure_LoadByCodePart',
 'SELECT g.* FROM MdseGroups(@LanguageId) g WHERE g.MdseNumber LIKE @Desc OR g.MdseDesc ILIKE @Desc ORDER BY g.MdseNumber', 0, 2),
(1197, 'MdseStructure_GetMdseAll',
 'SELECT MdseId, MdseNumber, MdseLevelId, ParentId, IsDeleted FROM MdseStructure ORDER BY MdseNumber', 0, 0),
(6109, 'MdseLevel_MaxLevel', 'SELECT coalesce(max(MdseLevelId), 0) AS "MaxId" FROM MdseLevel WHERE IsDeleted = ''F''', 0, 0),
(6110, 'MdseLevel_CharsPerLevel', 'SELECT MdseLevelId, NrOfCodeChars FROM MdseLevel WHERE IsDeleted = ''F'' ORDER BY MdseLevelId', 0, 0),
(6111, 'MdseLevel_LoadById',
 'SELECT MdseLevelId, AllowFlashSales, NrOfCodeChars, IsDeleted FROM MdseLevel WHERE MdseLevelId = @MdseLevelId', 0, 1),
(1228, 'CharType_GetForItemLookUpLabel', 'CharType_GetForItemLookUpLabel', 2, 2),
(6725, 'CharType_LoadById', 'SELECT CharTypeId, IsDeleted, ForItemLookup FROM CharType WHERE CharTypeId = @CharTypeId', 0, 1),
(1047, 'Item_ExistTrackables', 'Item_ExistTrackables', 2, 1),
(1713, 'SkuSerial_LoadBySkuNumber',
 'SELECT s.SkuSerialId, s.SkuId, s.PreferredSkuAliasId FROM SkuAlias a JOIN SkuSerial s ON s.SkuSerialId = a.SkuSerialId
  WHERE upper(a.SkuNumber) = upper(@SkuNumber) AND a.IsDeleted = ''F''', 0, 1),
(6728, 'SkuInStock_LoadById',
 'SELECT SkuInStockId, StorageDepotId, SkuId, InStockAmt, IsDeleted FROM SkuInStock WHERE SkuInStockId = @SkuInStockId', 0, 1),
(6707, 'SkuImage_LoadById', 'SELECT ItemId, SkuId, Image, IsDeleted FROM SkuImage WHERE SkuId = @SkuId', 0, 1),
(1602, 'SkuImage_BySku', 'SELECT Image FROM SkuImage WHERE SkuId = @SkuId AND IsDeleted = ''F''', 0, 1),
(1603, 'SkuImage_BySkuSerial',
 'SELECT i.Image FROM SkuImage i JOIN SkuSerial s ON s.SkuId = i.SkuId WHERE s.SkuSerialId = @SkuSerialId AND i.IsDeleted = ''F''', 0, 1),
(1604, 'SkuImage_ByItemChar',
 'SELECT i.Image FROM SkuImage i JOIN SkuCharValue v ON v.SkuId = i.SkuId
  WHERE i.ItemId = @ItemId AND v.CharRefValueId = @CharRefValueId AND @CharTypeId::integer IS NOT NULL AND i.IsDeleted = ''F'' LIMIT 1', 0, 3),
(6831, 'SkuCharValue_LoadById',
 'SELECT v.SkuId, v.CharRefValueId, r.CharValue, v.IsDeleted FROM SkuCharValue v JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
  WHERE v.SkuId = @SkuId AND v.CharRefValueId = @CharRefValueId', 0, 2),
(6832, 'SkuCharValue_GetAllChar',
 'SELECT DISTINCT r.CharTypeId, CharTypeText(r.CharTypeId, @LanguageId) AS CharTypeDesc, r.CharRefValueId, r.CharValue, r.Sequence
  FROM Sku k JOIN SkuCharValue v ON v.SkuId = k.SkuId JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
  WHERE k.ItemId = @ItemId AND r.CharTypeId = @CharTypeId AND k.IsDeleted = ''F'' ORDER BY r.Sequence, r.CharValue', 0, 3),
(6833, 'SkuCharValue_GetCharOfSku',
 'SELECT r.CharTypeId, r.CharRefValueId, r.CharValue, r.Sequence FROM SkuCharValue v JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
  WHERE v.SkuId = @SkuId AND v.IsDeleted = ''F'' ORDER BY r.CharTypeId', 0, 1),
(6834, 'SkuCharValue_GetCharValuesOfItemsInRowsForTab',
 'SELECT DISTINCT r.CharTypeId, r.Sequence, r.CharValue
  FROM Sku k JOIN SkuCharValue v ON v.SkuId = k.SkuId JOIN CharRefValue r ON r.CharRefValueId = v.CharRefValueId
  WHERE k.ItemId = @ItemId AND k.IsDeleted = ''F'' AND SkuCharOf(k.SkuId, @CharTypeId) = @CharValue
  ORDER BY r.CharTypeId, r.Sequence', 0, 3),
(6836, 'SkuCharValue_GetColorOfSerie',
 'SELECT SkuCharOf(k.SkuId, @ColorCharTypeId) AS CharValue FROM Sku k
  WHERE SkuCharOf(k.SkuId, @SerieCharTypeId) = @SerieCharValue AND SkuCharOf(k.SkuId, @ColorCharTypeId) IS NOT NULL LIMIT 1', 0, 3);
