-- Scan overview (StoreManApp.PresentationLayer FormScanOverview) and scan correction (StoreManApp.PresentationLayer FormScan2BoCorrectDocNumbers,
-- FormScan2BoCorrectionForm, FormTerugleggen) on Scan2Bo's tables (30_scan2bo_schema.sql).
-- A header line (message code F, J or O) of a session kept for later ('Retry Later') with an
-- error is shown for correction; the decision on it is kept in Scan2Bo.CorrectionStatus
-- (4 put back, 34 approved, 35 corrected), shown as its ProcessingStatus.

-- The header lines awaiting correction, in the user's language; p_Scan2BoId <> -1: that one line
-- whatever its session's status (the screen checks it again after taking the session).
CREATE FUNCTION Scan2BoCorrectionHeaders(p_LanguageId integer, p_Scan2BoId integer)
RETURNS TABLE (Scan2BoId integer, SessionId integer, ScanMessageCodeDesc varchar, M_MessageCode varchar,
               M_ScanCode varchar, M_SourceStoreNr varchar, M_TargetStoreNr varchar, M_TransactionDate timestamp,
               Amount integer, ProcessingStatus integer, ErrorNumber integer, M_Employee varchar,
               InsertionDate timestamp, M_ScanDateTime timestamp, Remark varchar) AS $$
    SELECT h.Scan2BoId, h.SessionId,
           coalesce((SELECT d.ScanMessageCodeDesc FROM ScanMessageCodeDesc d WHERE d.ScanMessageCodeId = c.ScanMessageCodeId
                     ORDER BY (d.LanguageId = p_LanguageId) DESC, (d.LanguageId = 1043) DESC LIMIT 1), c.ScanMessageCode),
           c.ScanMessageCode, coalesce(h.M_ScanCode, ''), coalesce(h.M_SourceStoreNr, ''), coalesce(h.M_TargetStoreNr, ''),
           h.M_TransactionDate,
           (SELECT coalesce(sum(a.M_Amount), 0)::integer FROM Scan2BoLineHeader l JOIN Scan2Bo a ON a.Scan2BoId = l.Scan2BoId
            WHERE l.HeaderId = h.Scan2BoId AND a.Scan2BoId <> h.Scan2BoId AND a.IsDeleted = 'F'),
           coalesce(h.CorrectionStatus, (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Retry Later')),
           coalesce(h.ErrorNumber, 0), h.M_Employee, h.InsertionDate, h.M_ScanDateTime, coalesce(h.Remark, '')
    FROM Scan2Bo h
         JOIN ScanMessageCode c ON c.ScanMessageCodeId = h.ScanMessageCodeId
         JOIN Scan2BoStatus st ON st.Scan2BoStatusId = h.ProcessingStatus
    WHERE h.IsDeleted = 'F' AND c.ScanMessageCode IN ('F', 'J', 'O')
      AND (h.ErrorNumber IS NOT NULL OR h.CorrectionStatus IS NOT NULL)
      AND (p_Scan2BoId = -1 AND st.StatusSystemCode = 'Retry Later' OR h.Scan2BoId = p_Scan2BoId)
    ORDER BY h.SessionId, h.Scan2BoId
$$ LANGUAGE sql STABLE;

-- 3117: takes the session of a header line for the correction screen. Status 0 = taken; 15 =
-- being processed (post-processing or another screen); else the session's status id.
CREATE FUNCTION Scan2Bo_SetSessieInProgress(Scan2BoId integer, OUT Success varchar, OUT Status integer) AS $$
DECLARE
    v_session integer;
    v_status varchar;
BEGIN
    SELECT s.SessionId, st.StatusSystemCode INTO v_session, v_status
    FROM Scan2Bo s JOIN Scan2BoStatus st ON st.Scan2BoStatusId = s.ProcessingStatus
    WHERE s.Scan2BoId = Scan2Bo_SetSessieInProgress.Scan2BoId FOR UPDATE OF s;
    IF v_status = 'Retry Later' THEN
        UPDATE Scan2Bo SET ProcessingStatus = (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'In Progress')
        WHERE SessionId = v_session AND IsDeleted = 'F';
        Success := 'T'; Status := 0;
    ELSIF v_status = 'In Progress' THEN
        Success := 'F'; Status := 15;
    ELSE
        Success := 'F';
        Status := coalesce((SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = v_status), -1);
    END IF;
END
$$ LANGUAGE plpgsql;

-- 1623: are there header lines awaiting correction?
CREATE FUNCTION Scan2Bo_ExistScanErrors(OUT "bool" varchar) AS $$
    SELECT CASE WHEN EXISTS (SELECT 1 FROM Scan2BoCorrectionHeaders(1043, -1)) THEN 'T' ELSE 'F' END
$$ LANGUAGE sql STABLE;

-- The article lines under a header line.
CREATE FUNCTION Scan2BoHeaderArticles(p_Scan2BoId integer)
RETURNS TABLE (Scan2BoId integer, SessionId integer, RecordSequenceNumber integer, M_ScanCode varchar, M_Amount integer,
               SkuNumber varchar, SkuDesc varchar, BrandName varchar, ModelName varchar) AS $$
    SELECT a.Scan2BoId, a.SessionId, a.RecordSequenceNumber, coalesce(a.M_ScanCode, ''), coalesce(a.M_Amount, 0),
           coalesce(sa.SkuNumber, a.M_ScanCode, ''), coalesce(k.SkuDesc, i.ItemDesc, ''), coalesce(b.BrandName, ''), coalesce(m.ModelName, '')
    FROM Scan2BoLineHeader l
         JOIN Scan2Bo a ON a.Scan2BoId = l.Scan2BoId
         LEFT JOIN SkuAlias sa ON sa.SkuNumber = a.M_ScanCode
         LEFT JOIN SkuSerial ss ON ss.SkuSerialId = sa.SkuSerialId
         LEFT JOIN Sku k ON k.SkuId = ss.SkuId
         LEFT JOIN Item i ON i.ItemId = k.ItemId
         LEFT JOIN Model m ON m.ModelId = i.ModelId
         LEFT JOIN Brand b ON b.BrandId = m.BrandId
    WHERE l.HeaderId = p_Scan2BoId AND a.Scan2BoId <> p_Scan2BoId AND a.IsDeleted = 'F'
    ORDER BY a.RecordSequenceNumber
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(3110, 'Scan2Bo_GetHeadersOnRetry',
 'SELECT * FROM Scan2BoCorrectionHeaders(@LanguageId, @SelectedScan2BoId)', 0, 2),
(3111, 'Scan2Bo_GetScan2BoCount',
 'SELECT coalesce(sum(M_Amount), 0)::integer AS "TotalAmt" FROM Scan2BoHeaderArticles(@Scan2BoId)', 0, 1),
(3112, 'Scan2Bo_UpdateHeaderDocNo',
 'UPDATE Scan2Bo SET M_ScanCode = @ScanCode, CorrectionStatus = 35 WHERE Scan2BoId = @Scan2BoId', 0, 2),
(3113, 'Scan2Bo_UpdateHeaderRemark',
 'UPDATE Scan2Bo SET Remark = @Remark WHERE Scan2BoId = @Scan2BoId', 0, 2),
(3114, 'Scan2Bo_AllowBlok',
 'UPDATE Scan2Bo SET CorrectionStatus = 34 WHERE Scan2BoId = @Scan2BoId', 0, 1),
(3115, 'Scan2Bo_CancelBlok',
 'UPDATE Scan2Bo SET CorrectionStatus = 4 WHERE Scan2BoId = @Scan2BoId', 0, 1),
(3117, 'Scan2Bo_SetSessieInProgress', 'Scan2Bo_SetSessieInProgress', 2, 3),
(1620, 'Scan2Bo_GetSessionPart', 'SELECT * FROM Scan2BoHeaderArticles(@Scan2BoId)', 0, 1),
(1621, 'Scan2Bo_UpdateSourceStore',
 'UPDATE Scan2Bo SET M_SourceStoreNr = @SourceStore, CorrectionStatus = 35 WHERE Scan2BoId = @Scan2BoId', 0, 2),
(1622, 'Scan2Bo_UpdateTargetStore',
 'UPDATE Scan2Bo SET M_TargetStoreNr = @TargetStore, CorrectionStatus = 35 WHERE Scan2BoId = @Scan2BoId', 0, 2),
(1623, 'Scan2Bo_ExistScanErrors', 'Scan2Bo_ExistScanErrors', 2, 1),
-- DlScan2Bo.LoadById (former id 0).
(6729, 'Scan2Bo_LoadById',
 'SELECT Scan2BoId, ScanMessageCodeId, SessionSerialNumber, RecordSequenceNumber, ProcessingStatus, M_ScanDateTime, ErrorNumber,
         M_TransactionDate, M_SourceStoreNr, M_TargetStoreNr, M_ReceivingStoreNr, M_Employee, M_ScanCode, M_Amount, M_Other, IsDeleted
  FROM Scan2Bo WHERE Scan2BoId = @Scan2BoId', 0, 1);

-- Line-printer reports of these screens.
-- LPRep2 (scan overview): the scanned documents since @DateFrom of message code @msgCod ('ALL' =
-- any) whose session status is in @SelStatus (a list like 'Completed', 'Retry Later'), with
-- their article lines when @Details = 1.
CREATE FUNCTION LP_ScanOverview(p_DateFrom timestamp, p_msgCod varchar, p_SelStatus varchar, p_LanguageId integer, p_Details integer)
RETURNS TABLE (line text) AS $$
    WITH hdr AS (
        SELECT h.Scan2BoId, h.SessionId, c.ScanMessageCode, st.StatusDesc, h.M_ScanCode, h.M_SourceStoreNr, h.M_TargetStoreNr,
               h.M_TransactionDate, h.InsertionDate
        FROM Scan2Bo h JOIN ScanMessageCode c ON c.ScanMessageCodeId = h.ScanMessageCodeId
             JOIN Scan2BoStatus st ON st.Scan2BoStatusId = h.ProcessingStatus
        WHERE h.IsDeleted = 'F' AND c.ScanMessageCode IN ('F', 'J', 'O', 'I')
          AND h.InsertionDate >= p_DateFrom
          AND (p_msgCod = 'ALL' OR c.ScanMessageCode = p_msgCod)
          AND st.StatusSystemCode = ANY (SELECT trim(both ''' ' FROM x) FROM unnest(string_to_array(p_SelStatus, ',')) x))
    SELECT line FROM (
        SELECT 0 AS s, 0 AS h, 0 AS r, 'Scanoverzicht vanaf ' || to_char(p_DateFrom, 'DD-MM-YYYY') AS line
        UNION ALL SELECT 0, 0, 1, repeat('-', 60)
        UNION ALL
        SELECT 1, hdr.Scan2BoId, 0,
               rpad(hdr.SessionId::text, 6) || rpad(hdr.ScanMessageCode, 3) || rpad(coalesce(hdr.M_ScanCode, ''), 14)
               || rpad(coalesce(hdr.M_SourceStoreNr, '') || '>' || coalesce(hdr.M_TargetStoreNr, ''), 10)
               || rpad(coalesce(to_char(hdr.M_TransactionDate, 'DD-MM-YYYY'), ''), 12) || hdr.StatusDesc
        FROM hdr
        UNION ALL
        SELECT 1, hdr.Scan2BoId, a.RecordSequenceNumber, '      ' || rpad(a.SkuNumber, 20) || lpad(a.M_Amount::text, 6) || '  ' || a.SkuDesc
        FROM hdr CROSS JOIN LATERAL Scan2BoHeaderArticles(hdr.Scan2BoId) a
        WHERE p_Details = 1) x
    ORDER BY s, h, r
$$ LANGUAGE sql STABLE;

-- LPS2BPutBk (scan correction): the put-back list of one header line.
CREATE FUNCTION LP_ScanPutBack(p_Scan2BoId integer, p_LanguageId integer, p_Details integer)
RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS r, 'Terugleglijst ' || h.ScanMessageCodeDesc || ' ' || h.M_ScanCode || ' (sessie ' || h.SessionId || ')' AS line
        FROM Scan2BoCorrectionHeaders(p_LanguageId, p_Scan2BoId) h
        UNION ALL SELECT 1, repeat('-', 60)
        UNION ALL
        SELECT 1 + a.RecordSequenceNumber,
               rpad(a.SkuNumber, 20) || lpad(a.M_Amount::text, 6)
               || CASE WHEN p_Details = 1 THEN '  ' || trim(a.BrandName || ' ' || a.ModelName || ' ' || a.SkuDesc) ELSE '' END
        FROM Scan2BoHeaderArticles(p_Scan2BoId) a) x
    ORDER BY r
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(8002, 'LP_ScanOverview',
 'SELECT line FROM LP_ScanOverview(@DateFrom, @msgCod, @SelStatus, @LanguageId, @Details)', 0, 5),
(8003, 'LP_ScanPutBack',
 'SELECT line FROM LP_ScanPutBack(@Scan2BoId, @LanguageId, @Details)', 0, 3);
