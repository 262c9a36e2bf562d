-- The statements Scan2Bo.exe and Scan2BoPostProc.exe run (011, 012, and 017 DlScan2Bo for them):
-- the functions behind the stored procedures, then their XQueryMap rows. Tables: 30_scan2bo_schema.sql.

-- 1266: adds one line; an SS line opens a session (SessionId = its own id), any other line joins
-- the last open session with its serial number. Returns the session id.
CREATE FUNCTION Scan2Bo_AddScan2Bo(SessionSerialNumber varchar, RecordSequenceNumber integer, StatusSystemCode varchar,
    ErrorNumber integer, M_MessageCode varchar, M_ScanDateTime timestamp, M_TransactionDate timestamp,
    M_SourceStoreNr varchar, M_TargetStoreNr varchar, M_ReceivingStoreNr varchar, M_Employee varchar,
    M_ScanCode varchar, M_Amount integer, M_Other varchar, OUT SessionId integer) AS $$
DECLARE
    v_id integer := nextval(pg_get_serial_sequence('scan2bo', 'scan2boid'));
BEGIN
    IF Scan2Bo_AddScan2Bo.M_MessageCode = 'SS' THEN
        SessionId := v_id;
    ELSE
        SELECT max(s.SessionId) INTO SessionId
        FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
        WHERE s.SessionSerialNumber = Scan2Bo_AddScan2Bo.SessionSerialNumber AND c.ScanMessageCode = 'SS' AND s.IsDeleted = 'F';
    END IF;
    INSERT INTO Scan2Bo (Scan2BoId, SessionId, ScanMessageCodeId, SessionSerialNumber, RecordSequenceNumber, ProcessingStatus,
        ErrorNumber, M_ScanDateTime, M_TransactionDate, M_SourceStoreNr, M_TargetStoreNr, M_ReceivingStoreNr,
        M_Employee, M_ScanCode, M_Amount, M_Other)
    VALUES (v_id, SessionId,
        (SELECT c.ScanMessageCodeId FROM ScanMessageCode c WHERE c.ScanMessageCode = Scan2Bo_AddScan2Bo.M_MessageCode),
        Scan2Bo_AddScan2Bo.SessionSerialNumber, Scan2Bo_AddScan2Bo.RecordSequenceNumber,
        (SELECT st.Scan2BoStatusId FROM Scan2BoStatus st WHERE lower(st.StatusSystemCode) = lower(Scan2Bo_AddScan2Bo.StatusSystemCode)),
        Scan2Bo_AddScan2Bo.ErrorNumber, Scan2Bo_AddScan2Bo.M_ScanDateTime, Scan2Bo_AddScan2Bo.M_TransactionDate,
        Scan2Bo_AddScan2Bo.M_SourceStoreNr, Scan2Bo_AddScan2Bo.M_TargetStoreNr, Scan2Bo_AddScan2Bo.M_ReceivingStoreNr,
        Scan2Bo_AddScan2Bo.M_Employee, Scan2Bo_AddScan2Bo.M_ScanCode, Scan2Bo_AddScan2Bo.M_Amount, Scan2Bo_AddScan2Bo.M_Other);
END $$ LANGUAGE plpgsql;

-- 1269: the session already imported under this serial number, or -1.
CREATE FUNCTION Scan2Bo_SessionExists(SessionSerialNumber varchar, OUT SessionId integer) AS $$
    SELECT coalesce(max(s.SessionId), -1)
    FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
    WHERE s.SessionSerialNumber = $1 AND c.ScanMessageCode = 'SS' AND s.IsDeleted = 'F'
$$ LANGUAGE sql;

-- The business option that says whether transfers of a header's code go on automatically:
-- F (store transfer sent) AutoTransmitIS, J (received) AutoTransmitIR, O (external receipt) AutoTransmitER.
CREATE FUNCTION Scan2Bo_AutoTransmit(MsgCode varchar) RETURNS boolean AS $$
BEGIN
    RETURN coalesce((SELECT upper(trim(b.BusOptionValue)) = 'T' FROM BusOption b
                     WHERE b.BusOptionSystemCode = CASE MsgCode WHEN 'F' THEN 'AutoTransmitIS' WHEN 'J' THEN 'AutoTransmitIR'
                                                                WHEN 'O' THEN 'AutoTransmitER' END), false);
END $$ LANGUAGE plpgsql STABLE;

-- 1270: processes the waiting lines, of all sessions (SessionIdParm -1) or of one.
--  * lines the user chose not to keep (Retry Never) are deleted (IsDeleted 'T');
--  * taken are the lines in status new, and lines kept for later (Retry Later) once the business
--    option of their transaction says they go on automatically;
--  * a line is rejected when it came with an error number, when its transaction header is rejected,
--    when a store transfer lacks the other store (F: target, J: source; GeenFiliaal), when an article
--    line has no scan code (GeenArtikelcode) or no amount above 0 (OngeldigAantal); every other taken
--    line is Completed, a rejected one Rejected with the message number in ErrorNumber; a header
--    with a rejected line is Rejected too (with that line's number), as the scan overview shows headers;
--  * the SS and SE lines of a session taken get Completed, or Rejected if one of its lines is.
-- Returns, last, one row per session taken: its article lines processed (AmountOK) and rejected
-- (AmountNOK), its first line taken, its transactions, its import date and Result: 0, or the first
-- error number. ReturnValue: the number of article lines rejected.
CREATE FUNCTION Scan2Bo_PostProcess(SessionIdParm integer, LanguageId integer DEFAULT NULL,
    OUT ReturnValue integer, OUT Sessions refcursor) AS $$
DECLARE
    v_run timestamp := clock_timestamp();
    v_new integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'new');
    v_later integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Retry Later');
    v_never integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Retry Never');
    v_busy integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'In Progress');
    v_done integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Completed');
    v_rej integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Rejected');
BEGIN
    UPDATE Scan2Bo s SET IsDeleted = 'T'
    WHERE s.ProcessingStatus = v_never AND s.IsDeleted = 'F' AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm);

    UPDATE Scan2Bo s SET ProcessingStatus = v_busy, ProcessingDate = v_run
    FROM Scan2BoLineHeader l, Scan2Bo h, ScanMessageCode hc
    WHERE l.Scan2BoId = s.Scan2BoId AND h.Scan2BoId = l.HeaderId AND hc.ScanMessageCodeId = h.ScanMessageCodeId
      AND s.IsDeleted = 'F' AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm)
      AND (s.ProcessingStatus = v_new OR s.ProcessingStatus = v_later AND Scan2Bo_AutoTransmit(hc.ScanMessageCode));

    UPDATE Scan2Bo s SET ErrorNumber = (SELECT MessageNo FROM Scan2BoMessage WHERE MsgSystemCode = 'GeenFiliaal')
    FROM ScanMessageCode c
    WHERE c.ScanMessageCodeId = s.ScanMessageCodeId AND s.ProcessingDate = v_run AND s.ErrorNumber IS NULL
      AND (c.ScanMessageCode = 'F' AND coalesce(trim(s.M_TargetStoreNr), '') = ''
        OR c.ScanMessageCode = 'J' AND coalesce(trim(s.M_SourceStoreNr), '') = '');

    UPDATE Scan2Bo s SET ErrorNumber = coalesce(h.ErrorNumber,
            CASE WHEN coalesce(trim(s.M_ScanCode), '') = '' THEN (SELECT MessageNo FROM Scan2BoMessage WHERE MsgSystemCode = 'GeenArtikelcode')
                 WHEN coalesce(s.M_Amount, 0) <= 0 THEN (SELECT MessageNo FROM Scan2BoMessage WHERE MsgSystemCode = 'OngeldigAantal') END)
    FROM ScanMessageCode c, Scan2BoLineHeader l LEFT JOIN Scan2Bo h ON h.Scan2BoId = l.HeaderId
    WHERE c.ScanMessageCodeId = s.ScanMessageCodeId AND l.Scan2BoId = s.Scan2BoId AND c.ScanMessageCode = 'A'
      AND s.ProcessingDate = v_run AND s.ErrorNumber IS NULL;

    UPDATE Scan2Bo h SET ErrorNumber = (SELECT min(a.ErrorNumber) FROM Scan2BoLineHeader l JOIN Scan2Bo a ON a.Scan2BoId = l.Scan2BoId
                                        WHERE l.HeaderId = h.Scan2BoId AND a.ProcessingDate = v_run)
    WHERE h.ProcessingDate = v_run AND h.ErrorNumber IS NULL
      AND h.Scan2BoId IN (SELECT l.HeaderId FROM Scan2BoLineHeader l);

    UPDATE Scan2Bo s SET ProcessingStatus = CASE WHEN s.ErrorNumber IS NULL THEN v_done ELSE v_rej END
    WHERE s.ProcessingDate = v_run;

    UPDATE Scan2Bo s SET ProcessingStatus =
            CASE WHEN EXISTS (SELECT 1 FROM Scan2Bo r WHERE r.SessionId = s.SessionId AND r.ProcessingStatus = v_rej AND r.IsDeleted = 'F')
                 THEN v_rej ELSE v_done END
    FROM ScanMessageCode c
    WHERE c.ScanMessageCodeId = s.ScanMessageCodeId AND c.ScanMessageCode IN ('SS', 'SE') AND s.IsDeleted = 'F'
      AND s.SessionId IN (SELECT t.SessionId FROM Scan2Bo t WHERE t.ProcessingDate = v_run);

    SELECT count(*) INTO ReturnValue
    FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
    WHERE s.ProcessingDate = v_run AND c.ScanMessageCode = 'A' AND s.ProcessingStatus = v_rej;

    OPEN Sessions FOR
        SELECT s.SessionId AS "SessionId",
               min(s.Scan2BoId) AS "Scan2BoId",
               (count(*) FILTER (WHERE c.ScanMessageCode = 'A' AND s.ProcessingStatus = v_done))::integer AS "AmountOK",
               (count(*) FILTER (WHERE c.ScanMessageCode = 'A' AND s.ProcessingStatus = v_rej))::integer AS "AmountNOK",
               string_agg(DISTINCT (SELECT d.ScanMessageCodeDesc FROM ScanMessageCodeDesc d
                                    WHERE d.ScanMessageCodeId = c.ScanMessageCodeId
                                    ORDER BY d.LanguageId = Scan2Bo_PostProcess.LanguageId DESC, d.LanguageId = 1043 DESC LIMIT 1), ', ')
                   FILTER (WHERE c.ScanMessageCode <> 'A') AS "ScanMessageCodeDesc",
               min(s.InsertionDate) AS "InsertionDate",
               coalesce(min(s.ErrorNumber)::varchar, '0') AS "Result"
        FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
        WHERE s.ProcessingDate = v_run
        GROUP BY s.SessionId
        ORDER BY s.SessionId;
END $$ LANGUAGE plpgsql;

-- 7100: a new export session; returns its id.
CREATE FUNCTION ExportSession_Add(SessionSerialNumber varchar, StatusSystemCode varchar, OUT SessionId integer) AS $$
    INSERT INTO ExportSession (SessionSerialNumber, StatusSystemCode) VALUES ($1, $2) RETURNING ExportSessionId
$$ LANGUAGE sql;

-- 7106: a message's text in the language asked, else in Dutch, else in any language.
CREATE FUNCTION Scan2BoMessage_ScanTxtByNr(MessageNo integer, LanguageId integer, OUT MessageText varchar) AS $$
    SELECT coalesce((SELECT t.MessageText FROM Scan2BoMessageTxt t WHERE t.MessageNo = $1
                     ORDER BY t.LanguageId = $2 DESC, t.LanguageId = 1043 DESC LIMIT 1), '')
$$ LANGUAGE sql;

-- 7107: the message number of a system code (0 if unknown).
CREATE FUNCTION Scan2BoMessage_GetMsgNo(msgSystemCode varchar, OUT MessageNo integer) AS $$
    SELECT coalesce((SELECT m.MessageNo FROM Scan2BoMessage m WHERE lower(m.MsgSystemCode) = lower($1)), 0)
$$ LANGUAGE sql;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1264, 'ScanMessage_LoadById',
 'SELECT c.ScanMessageCodeId, c.ScanMessageCode, c.ScanMessageSystemCode, d.ScanMessageCodeDescId, d.LanguageId, d.ScanMessageCodeDesc, c.IsDeleted
  FROM ScanMessageCode c LEFT JOIN ScanMessageCodeDesc d ON d.ScanMessageCodeId = c.ScanMessageCodeId AND d.LanguageId = @LanguageId
  WHERE c.ScanMessageCodeId = @ScanMessageCodeId', 0, 2),
(1265, 'ScanMessage_GetScanMessageByCode',
 'SELECT c.ScanMessageCodeId, c.ScanMessageCode, c.ScanMessageSystemCode, d.ScanMessageCodeDescId, d.LanguageId, d.ScanMessageCodeDesc, c.IsDeleted
  FROM ScanMessageCode c LEFT JOIN ScanMessageCodeDesc d ON d.ScanMessageCodeId = c.ScanMessageCodeId AND d.LanguageId = @LanguageId
  WHERE c.ScanMessageCode = @ScanMessageCode', 0, 2),
(1266, 'Scan2Bo_AddScan2Bo', 'Scan2Bo_AddScan2Bo', 2, 15),
(1267, 'Scan2Bo_ChgSessionStatus',
 'UPDATE Scan2Bo SET ProcessingStatus = (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE lower(StatusSystemCode) = lower(@StatusSystemCode))
  WHERE SessionId = @SessionId AND IsDeleted = ''F''', 0, 2),
(1268, 'Scan2Bo_DeleteSession', 'DELETE FROM Scan2Bo WHERE SessionId = @SessionId', 0, 1),
(1269, 'Scan2Bo_SessionExists', 'Scan2Bo_SessionExists', 2, 2),
(1270, 'Scan2Bo_PostProcess', 'Scan2Bo_PostProcess', 2, 3),
-- the transfers waiting for the user's answer: headers (with their article lines) that are new or kept for later,
-- not those waiting for the scan correction (an error number or a correction: 45_scan_queries.sql)
(1618, 'Scan2Bo_CountRetryLines',
 'SELECT (count(*) FILTER (WHERE c.ScanMessageCode = ''F''))::integer AS "IS_Regels",
         (count(*) FILTER (WHERE c.ScanMessageCode = ''J''))::integer AS "IR_Regels",
         (count(*) FILTER (WHERE c.ScanMessageCode = ''O''))::integer AS "ER_Regels"
  FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
       JOIN Scan2BoStatus st ON st.Scan2BoStatusId = s.ProcessingStatus
  WHERE s.IsDeleted = ''F'' AND st.StatusSystemCode IN (''new'', ''Retry Later'')
    AND s.ErrorNumber IS NULL AND s.CorrectionStatus IS NULL', 0, 0),
(1619, 'Scan2Bo_ChgLineStatus',
 'UPDATE Scan2Bo SET ProcessingStatus = (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE lower(StatusSystemCode) = lower(@StatusSystemCode))
  WHERE Scan2BoId IN (SELECT l.Scan2BoId FROM Scan2BoLineHeader l JOIN Scan2Bo h ON h.Scan2BoId = l.HeaderId
                          JOIN ScanMessageCode hc ON hc.ScanMessageCodeId = h.ScanMessageCodeId
                          JOIN Scan2BoStatus hs ON hs.Scan2BoStatusId = h.ProcessingStatus
                      WHERE hc.ScanMessageCode = @MsgCode AND hs.StatusSystemCode IN (''new'', ''Retry Later'') AND h.IsDeleted = ''F''
                        AND h.ErrorNumber IS NULL AND h.CorrectionStatus IS NULL)', 0, 2),
(7100, 'ExportSession_AddExportSessionByWinForms', 'ExportSession_Add', 2, 3),
(7101, 'ExportSession_AddTxtLine', 'INSERT INTO ExportSessionTxt (ExportSessionId, Txt) VALUES (@SessionId, @Txt)', 0, 2),
(7102, 'ExportSession_ChgStatus',
 'UPDATE ExportSession SET StatusSystemCode = @StatusSystemCode, ChangeDate = LOCALTIMESTAMP WHERE ExportSessionId = @SessionId', 0, 2),
(7103, 'ExportSession_FillSerialNr',
 'UPDATE ExportSession SET SessionSerialNumber = @SessionSerialNumber WHERE ExportSessionId = @SessionId', 0, 2),
(7104, 'ExportSession_DeleteSession', 'DELETE FROM ExportSession WHERE ExportSessionId = @SessionId', 0, 1),
(7105, 'ExportSessionLog_AddLogLine',
 'INSERT INTO ExportSessionLog (ExportSessionId, Scan2BoSessionId, MessageNo, LogText)
  VALUES (nullif(@SessionId, -1), nullif(@Scan2BoSessionId, -1), nullif(@MessageNo, -1), @LogText)', 0, 4),
(7106, 'Scan2BoMessage_ScanTxtByNr', 'Scan2BoMessage_ScanTxtByNr', 2, 3),
(7107, 'Scan2BoMessage_GetMsgNo', 'Scan2BoMessage_GetMsgNo', 2, 2);
