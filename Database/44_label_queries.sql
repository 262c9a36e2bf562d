-- Labels: print groups (StoreManApp.PresentationLayer FormPrintGroupManage, FormLabelPrintOptions; StoreManApp.BusinessLayer BlPrintGroup,
-- BlPrintGroupDesc), label types and labels. Tables: 40_screens_schema.sql.

CREATE FUNCTION PrintGroupText(p_PrintGroupId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT PrintGroupDesc FROM PrintGroupDesc WHERE PrintGroupId = p_PrintGroupId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;
CREATE FUNCTION LabelTypeText(p_LabelTypeId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT LabelTypeDesc FROM LabelTypeDesc WHERE LabelTypeId = p_LabelTypeId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;

-- 1724: a new print group; its id comes back in @PrintGroupId.
CREATE FUNCTION PrintGroup_Insert(SystemCode varchar, ExternalCode varchar, PrintSpoolDir varchar, PrintQueue varchar,
                                  OUT PrintGroupId integer) AS $$
    INSERT INTO PrintGroup (SystemCode, ExternalCode, PrintSpoolDir, PrintQueue)
    VALUES (coalesce($1, ''), $2, $3, $4) RETURNING PrintGroup.PrintGroupId
$$ LANGUAGE sql;

-- 1723: deletes a print group; @Error 1 = label types still print in it (nothing deleted), else 0.
CREATE FUNCTION PrintGroup_Delete(PrintGroupId integer, OUT Error integer) AS $$
BEGIN
    IF EXISTS (SELECT 1 FROM LabelType t WHERE t.PrintGroupId = PrintGroup_Delete.PrintGroupId AND t.IsDeleted = 'F') THEN
        Error := 1;
        RETURN;
    END IF;
    UPDATE PrintGroup SET IsDeleted = 'T' WHERE PrintGroup.PrintGroupId = PrintGroup_Delete.PrintGroupId;
    UPDATE PrintGroupDesc SET IsDeleted = 'T' WHERE PrintGroupDesc.PrintGroupId = PrintGroup_Delete.PrintGroupId;
    Error := 0;
END
$$ LANGUAGE plpgsql;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1703, 'PrintGroup_LoadById',
 'SELECT PrintGroupId, SystemCode, ExternalCode, IsDeleted, PrintSpoolDir, PrintQueue FROM PrintGroup WHERE PrintGroupId = @PrintGroupId', 0, 1),
-- The print groups with the label types that print in them (a print group without label types once).
(1709, 'PrintGroup_GetPrintGroups',
 'SELECT g.PrintGroupId, coalesce(PrintGroupText(g.PrintGroupId, @languageId), g.SystemCode) AS PrintGroupDesc,
         t.LabelTypeId, LabelTypeText(t.LabelTypeId, @languageId) AS LabelTypeDesc, g.SystemCode, g.ExternalCode, g.PrintSpoolDir, g.PrintQueue
  FROM PrintGroup g LEFT JOIN LabelType t ON t.PrintGroupId = g.PrintGroupId AND t.IsDeleted = ''F''
  WHERE g.IsDeleted = ''F'' ORDER BY 2, 4', 0, 1),
(1723, 'PrintGroup_Delete', 'PrintGroup_Delete', 2, 2),
(1724, 'PrintGroup_Insert', 'PrintGroup_Insert', 2, 5),
(1725, 'PrintGroup_Update',
 'UPDATE PrintGroup SET SystemCode = @SystemCode, ExternalCode = @ExternalCode, PrintSpoolDir = @PrintSpoolDir, PrintQueue = @PrintQueue
  WHERE PrintGroupId = @PrintGroupId', 0, 5),
-- DlPrintGroupDesc.
(6811, 'PrintGroupDesc_LoadById',
 'SELECT PrintGroupId, LanguageId, PrintGroupDesc, IsDeleted FROM PrintGroupDesc WHERE PrintGroupId = @PrintGroupId AND LanguageId = @LanguageId', 0, 2),
(6812, 'PrintGroupDesc_InsertUpdate',
 'INSERT INTO PrintGroupDesc (PrintGroupId, LanguageId, PrintGroupDesc) VALUES (@PrintGroupId, @LanguageId, @PrintGroupDesc)
  ON CONFLICT (PrintGroupId, LanguageId) DO UPDATE SET PrintGroupDesc = EXCLUDED.PrintGroupDesc, IsDeleted = ''F''', 0, 3),
(6813, 'PrintGroupDesc_InsertUpdateAllLanguages',
 'INSERT INTO PrintGroupDesc (PrintGroupId, LanguageId, PrintGroupDesc)
  SELECT @PrintGroupId, l.LanguageId, @PrintGroupDesc FROM Language l
  ON CONFLICT (PrintGroupId, LanguageId) DO UPDATE SET PrintGroupDesc = EXCLUDED.PrintGroupDesc, IsDeleted = ''F''', 0, 2),
-- Labels and label types (QueryManagerDefaultType, enumQueries).
(6201, 'Label_LoadById', 'SELECT LabelId, LabelCode, LabelDesc, IsDeleted FROM Label WHERE LabelId = @LabelId', 0, 1),
(6202, 'Label_GetLabelsDefinedAndUsed',
 'SELECT l.LabelId, l.LabelCode, l.LabelDesc, sl.LabelTypeId, LabelTypeText(sl.LabelTypeId, @LanguageId) AS LabelTypeDesc, sl.LabelSetId
  FROM Label l JOIN LabelSetLabel sl ON sl.LabelId = l.LabelId AND sl.IsDeleted = ''F''
  WHERE l.IsDeleted = ''F'' ORDER BY l.LabelCode', 0, 1),
(6203, 'LabelType_LoadById',
 'SELECT LabelTypeId, SystemCode, ExternalCode, IsPromotionLabel, IsDeleted FROM LabelType WHERE LabelTypeId = @LabelTypeId', 0, 1),
(6204, 'LabelType_GetLabelTypes',
 'SELECT t.LabelTypeId, LabelTypeText(t.LabelTypeId, @languageId) AS LabelTypeDesc, t.PrintGroupId,
         coalesce(PrintGroupText(t.PrintGroupId, @languageId), '''') AS PrintGroupDesc, t.SystemCode, t.IsPromotionLabel
  FROM LabelType t WHERE t.IsDeleted = ''F'' ORDER BY t.LabelTypeId', 0, 1),
(6419, 'LabelTypeDesc_LoadById',
 'SELECT LabelTypeId, LanguageId, LabelTypeDesc, IsDeleted FROM LabelTypeDesc WHERE LabelTypeId = @LabelTypeId AND LanguageId = @LanguageId', 0, 2);

-- Label sets.
INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(6709, 'LabelSet_LoadById', 'SELECT LabelSetId, LabelSetCode, LabelSetDesc, IsDeleted FROM LabelSet WHERE LabelSetId = @LabelSetId', 0, 1),
(6727, 'LabelSetLabel_LoadById',
 'SELECT LabelSetId, LabelTypeId, LabelId, IsDeleted FROM LabelSetLabel WHERE LabelSetId = @LabelSetId AND LabelTypeId = @LabelTypeId', 0, 2);
INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(6730, 'ItemLabelSet_LoadById',
 'SELECT ItemId, LabelSetId, IsDefaultLabelSet, IsDeleted FROM ItemLabelSet WHERE ItemId = @ItemId AND LabelSetId = @LabelSetId', 0, 2);

-- Print jobs (DlPrintJob, DlPrintJobLine, DlField): a job holds lines (SKU serial, copies); its labels are
-- the lines times the label types of the item's default label set, one spool file per label code.
INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1702, 'PrintJob_LoadById',
 'SELECT PrintJobId, PrintJobGuid, PrintJobEmployee, PrintJobCreateTime, PrintJobDesc, PrintJobAutorelease, PrintGroupId, IsDeleted
  FROM PrintJob WHERE PrintJobId = @PrintJobId', 0, 1),
(1705, 'Field_GetFields', 'SELECT KeyStr, LanguageId, ValueStr FROM Field WHERE IsDeleted = ''F'' ORDER BY KeyStr, LanguageId', 0, 0),
(1706, 'Field_LoadById', 'SELECT KeyStr, LanguageId, ValueStr, IsDeleted FROM Field WHERE KeyStr = @KeyStr AND LanguageId = @LanguageId', 0, 2),
(1707, 'PrintJob_GetLabelsOfJob',
 'SELECT lb.LabelCode, lsl.LabelTypeId, pl.PrintAmt, pl.LineSequence, s.SkuId AS "SkuSkuId", a.SkuNumber, i.ItemCode, i.ItemDesc,
         b.BrandName, m.ModelName, LabelTypeText(lsl.LabelTypeId, @LanguageId) AS LabelTypeDesc,
         (SELECT string_agg(r.CharValue, '' '' ORDER BY ict.Sequence) FROM SkuCharValue scv
            JOIN CharRefValue r ON r.CharRefValueId = scv.CharRefValueId
            JOIN ItemCharType ict ON ict.ItemId = i.ItemId AND ict.CharTypeId = r.CharTypeId
          WHERE scv.SkuId = s.SkuId AND scv.IsDeleted = ''F'') AS CharValues
  FROM PrintJobLine pl JOIN SkuSerial ss ON ss.SkuSerialId = pl.SkuSerialId JOIN Sku s ON s.SkuId = ss.SkuId
  JOIN SkuAlias a ON a.SkuAliasId = ss.PreferredSkuAliasId JOIN Item i ON i.ItemId = s.ItemId
  LEFT JOIN Model m ON m.ModelId = i.ModelId LEFT JOIN Brand b ON b.BrandId = m.BrandId
  JOIN ItemLabelSet ils ON ils.ItemId = i.ItemId AND ils.IsDefaultLabelSet = ''T'' AND ils.IsDeleted = ''F''
  JOIN LabelSetLabel lsl ON lsl.LabelSetId = ils.LabelSetId AND lsl.IsDeleted = ''F''
  JOIN Label lb ON lb.LabelId = lsl.LabelId
  WHERE pl.PrintJobId = @PrintJobId AND pl.IsDeleted = ''F''
  ORDER BY lb.LabelCode, pl.LineSequence', 0, 2),
(1710, 'PrintJob_Remove',
 'DELETE FROM PrintJobLine WHERE PrintJobId = @PrintJobId; DELETE FROM PrintJob WHERE PrintJobId = @PrintJobId', 0, 1),
(1711, 'PrintJob_CreateNew',
 'INSERT INTO PrintJob (PrintJobEmployee, PrintJobDesc, PrintJobAutorelease, PrintGroupId)
  VALUES (@EmployeeId, @Desc, @AutoRelease, @PrintGroupId) RETURNING PrintJobId', 0, 4),
(1712, 'PrintJobLine_AddNew',
 'INSERT INTO PrintJobLine (PrintJobId, LineSequence, SkuSerialId, PrintAmt)
  SELECT @PrintJobId, coalesce(max(LineSequence), 0) + 1, @SkuSerialId, @NumCopies FROM PrintJobLine WHERE PrintJobId = @PrintJobId', 0, 3),
(6706, 'PrintJobLine_LoadById',
 'SELECT PrintJobId, LineSequence, SkuSerialId, IsPrinted, IsDeleted, PrintAmt FROM PrintJobLine
  WHERE PrintJobId = @PrintJobId AND LineSequence = @LineSequence', 0, 4);
