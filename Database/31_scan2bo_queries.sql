-- The statements Scan2Bo.exe and Scan2BoPostProc.exe run (StoreManApp.DataLayer DlScan2Bo for them):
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

-- 1270: processes the waiting scanned transfers, of all sessions (SessionIdParm -1) or of one.
--  * lines the user chose not to keep (Retry Never) are deleted (IsDeleted 'T'), and so are the
--    lines of a transfer put back in the scan correction (CorrectionStatus 4);
--  * taken are the transfers (F, J, O, I header lines with their article lines) in status new, and
--    those kept for later (Retry Later) once the business option of their kind says they go on
--    automatically, or when they wait for the scan correction (an error number or a correction);
--  * each is checked (Scan2Bo_CheckTransfer, 76_scan2bo_postprocess.sql): a good one, or one corrected or approved in Fendelor,
--    is booked (Scan2Bo_BookTransfer; an inventory block I books nothing here) and its lines become
--    Completed, the header without error number or correction; a failed one stays at Retry Later
--    with the error number on its header, for Fendelor's Terminal > Scancorrectie;
--  * lines of a booked transfer that the scan correction set back with its session (3117, 1267)
--    become Completed again, without booking twice;
--  * the SS and SE lines of a session are Completed when all of it is, else Retry Later.
-- Returns, last, one row per session taken: its article lines booked (AmountOK) and left for the
-- correction (AmountNOK), its first line taken, its transactions, its import date and Result: 0,
-- or the first error number. ReturnValue: the number of article lines left for the correction.
CREATE FUNCTION Scan2Bo_PostProcess(SessionIdParm integer, LanguageId integer DEFAULT NULL,
    OUT ReturnValue integer, OUT Sessions refcursor) AS $$
DECLARE
    v_run timestamp := clock_timestamp();
    v_new integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'new');
    v_later integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Retry Later');
    v_never integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Retry Never');
    v_done integer := (SELECT Scan2BoStatusId FROM Scan2BoStatus WHERE StatusSystemCode = 'Completed');
    v_err integer;
    v_h record;
BEGIN
    UPDATE Scan2Bo s SET ProcessingStatus = v_never
    FROM Scan2BoLineHeader l JOIN Scan2Bo h ON h.Scan2BoId = l.HeaderId
    WHERE l.Scan2BoId = s.Scan2BoId AND h.CorrectionStatus = 4 AND h.ProcessingStatus = v_later
      AND s.IsDeleted = 'F' AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm);
    UPDATE Scan2Bo s SET IsDeleted = 'T'
    WHERE s.ProcessingStatus = v_never AND s.IsDeleted = 'F' AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm);

    UPDATE Scan2Bo s SET ProcessingStatus = v_done
    FROM Scan2BoLineHeader l JOIN Scan2Bo h ON h.Scan2BoId = l.HeaderId
    WHERE l.Scan2BoId = s.Scan2BoId AND s.ProcessingStatus = v_later AND s.IsDeleted = 'F'
      AND h.ProcessingDate IS NOT NULL AND h.ErrorNumber IS NULL AND h.CorrectionStatus IS NULL
      AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm);

    FOR v_h IN SELECT s.Scan2BoId, c.ScanMessageCode
             FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
             WHERE c.ScanMessageCode IN ('F', 'J', 'O', 'I') AND s.IsDeleted = 'F' AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm)
               AND (s.ProcessingStatus = v_new
                    OR s.ProcessingStatus = v_later AND (Scan2Bo_AutoTransmit(c.ScanMessageCode) OR s.ErrorNumber IS NOT NULL
                                                         OR s.CorrectionStatus IS NOT NULL))
             ORDER BY s.Scan2BoId
    LOOP
        v_err := Scan2Bo_CheckTransfer(v_h.Scan2BoId);
        IF v_err IS NULL THEN
            PERFORM Scan2Bo_BookTransfer(v_h.Scan2BoId);
        END IF;
        UPDATE Scan2Bo s SET ProcessingStatus = CASE WHEN v_err IS NULL THEN v_done ELSE v_later END, ProcessingDate = v_run
        FROM Scan2BoLineHeader l
        WHERE l.Scan2BoId = s.Scan2BoId AND l.HeaderId = v_h.Scan2BoId AND s.IsDeleted = 'F';
        UPDATE Scan2Bo SET ErrorNumber = v_err, CorrectionStatus = NULL WHERE Scan2BoId = v_h.Scan2BoId;
    END LOOP;

    UPDATE Scan2Bo s SET ProcessingStatus =
            CASE WHEN EXISTS (SELECT 1 FROM Scan2Bo r JOIN ScanMessageCode rc ON rc.ScanMessageCodeId = r.ScanMessageCodeId
                              WHERE r.SessionId = s.SessionId AND r.IsDeleted = 'F' AND rc.ScanMessageCode NOT IN ('SS', 'SE')
                                AND r.ProcessingStatus <> v_done)
                 THEN v_later ELSE v_done END
    FROM ScanMessageCode c
    WHERE c.ScanMessageCodeId = s.ScanMessageCodeId AND c.ScanMessageCode IN ('SS', 'SE') AND s.IsDeleted = 'F'
      AND s.ProcessingStatus IN (v_new, v_later) AND (SessionIdParm = -1 OR s.SessionId = SessionIdParm);

    SELECT count(*) INTO ReturnValue
    FROM Scan2Bo s JOIN ScanMessageCode c ON c.ScanMessageCodeId = s.ScanMessageCodeId
    WHERE s.ProcessingDate = v_run AND c.ScanMessageCode = 'A' AND s.ProcessingStatus = v_later;

    OPEN Sessions FOR
        SELECT s.SessionId AS "SessionId",
               min(s.Scan2BoId) AS "Scan2BoId",
               (count(*) FILTER (WHERE c.ScanMessageCode = 'A' AND s.ProcessingStatus = v_done))::integer AS "AmountOK",
               (count(*) FILTER (WHERE c.ScanMessageCode = 'A' AND s.ProcessingStatus = v_later))::integer AS "AmountNOK",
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
