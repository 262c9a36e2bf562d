-- Statements of rentals and rental returns (StoreManApp.DataLayer DlRental 63xx, DlRentalReturn 66xx,
-- DlRentalContract 1368/1371/67xx, DlSku 6417) and the two line-printer reports: LPRtDue (open
-- rentals due between two dates, FormRentalReport) and the rental return receipt
-- (GrdRentalReturnRowsPerArticle). Tables: 60_rentals_schema.sql; data: 74_rentals_data.sql.
-- A rental is handed out when it is completed; what it rented stays open (outstanding) until
-- completed returns bring it back or the rental is corrected. Numbers are shown as
-- <store number>.<number>.

CREATE FUNCTION RentalNrCooked(p_Nr integer) RETURNS varchar AS $$
    SELECT coalesce((SELECT StoreNumber FROM Store WHERE StoreId = CurrentStoreId()), '0') || '.' || p_Nr
$$ LANGUAGE sql STABLE;
CREATE FUNCTION RentalEmployeeId(p_LogName varchar) RETURNS integer AS $$
    SELECT EmployeeId FROM BoEmployee WHERE lower(LogName) = lower(p_LogName)
$$ LANGUAGE sql STABLE;
CREATE FUNCTION RentalTypeText(p_RentalTypeId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT RentalTypeDesc FROM RentalTypeDesc WHERE RentalTypeId = p_RentalTypeId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;
CREATE FUNCTION RentalSkuDesc(p_SkuId integer) RETURNS varchar AS $$
    SELECT coalesce(k.SkuDesc, i.ItemDesc, '') FROM Sku k JOIN Item i ON i.ItemId = k.ItemId WHERE k.SkuId = p_SkuId
$$ LANGUAGE sql STABLE;

-- The rows of completed rentals that are not back yet, with their client.
CREATE VIEW RentalOutstanding AS
SELECT rw.RentalRowId, rw.RentalId, r.UIRentalNr, c.ClientId, c.ClientNumber, c.ClientName, rw.SkuSerialId, rw.UnknownSkuId,
       rw.AmtRented - rw.AmtReturned AS AmtOpen, rw.RentalTypeId, rw.ExpReturnDate, rw.Note, rw.Remark
FROM RentalRow rw JOIN Rental r ON r.RentalId = rw.RentalId JOIN RentalContract c ON c.RentalContractId = r.RentalContractId
WHERE rw.IsDeleted = 'F' AND r.IsDeleted = 'F' AND r.StatusId = StatusIdOf('Completed') AND rw.AmtRented > rw.AmtReturned;

-- ===== Rental contracts =====
CREATE FUNCTION RentalContract_MakeNr(OUT RentalContractNr integer, OUT UIRentalContractNr varchar) AS $$
    SELECT n, RentalNrCooked(n) FROM (SELECT nextval('RentalContractNrSeq')::integer AS n) x
$$ LANGUAGE sql;
CREATE FUNCTION RentalContract_Add(RentalContractNr integer, ClientId integer, ClientNumber varchar, ClientName varchar,
                                   OUT RentalContractId integer) AS $$
    INSERT INTO RentalContract (RentalContractNr, UIRentalContractNr, ClientId, ClientNumber, ClientName, StatusId)
    VALUES (RentalContract_Add.RentalContractNr, RentalNrCooked(RentalContract_Add.RentalContractNr), RentalContract_Add.ClientId,
            RentalContract_Add.ClientNumber, RentalContract_Add.ClientName, StatusIdOf('New'))
    RETURNING RentalContract.RentalContractId
$$ LANGUAGE sql;

-- ===== Rentals =====
CREATE FUNCTION Rental_MakeNr(OUT RentalNr integer, OUT UIRentalNr varchar) AS $$
    SELECT n, RentalNrCooked(n) FROM (SELECT nextval('RentalNrSeq')::integer AS n) x
$$ LANGUAGE sql;
CREATE FUNCTION Rental_Add(RentalNr integer, RentalContractId integer, OUT RentalId integer) AS $$
DECLARE v_id integer;
BEGIN
    INSERT INTO Rental (RentalContractId, RentalNr, UIRentalNr, StatusId)
    VALUES (Rental_Add.RentalContractId, Rental_Add.RentalNr, RentalNrCooked(Rental_Add.RentalNr), StatusIdOf('New'))
    RETURNING Rental.RentalId INTO v_id;
    PERFORM AddTransactionStatus('Rental', v_id, StatusIdOf('New'), NULL, NULL);
    RentalId := v_id;
END $$ LANGUAGE plpgsql;
-- A row by SKU number: a number no SKU has is kept as an unknown SKU. The return date is that of
-- the rental's rows of the same rental type, else today plus the type's days.
CREATE FUNCTION RentalRow_Add(RentalId integer, SkuNumber varchar, AmtRented integer, RentalTypeId integer, Note varchar, Remark varchar,
                              OUT RentalRowId integer, OUT UnknownSkuId integer) AS $$
DECLARE v_serial integer; v_unknown integer; v_date timestamp;
BEGIN
    SELECT a.SkuSerialId INTO v_serial FROM SkuAlias a WHERE upper(a.SkuNumber) = upper(RentalRow_Add.SkuNumber) AND a.IsDeleted = 'F' LIMIT 1;
    IF v_serial IS NULL THEN
        INSERT INTO UnknownSku (SkuNumber) VALUES (RentalRow_Add.SkuNumber) RETURNING UnknownSku.UnknownSkuId INTO v_unknown;
    END IF;
    SELECT max(rw.ExpReturnDate) INTO v_date FROM RentalRow rw
    WHERE rw.RentalId = RentalRow_Add.RentalId AND rw.RentalTypeId = RentalRow_Add.RentalTypeId AND rw.IsDeleted = 'F';
    IF v_date IS NULL THEN
        SELECT (current_date + t.RentalDays)::timestamp INTO v_date FROM RentalType t WHERE t.RentalTypeId = RentalRow_Add.RentalTypeId;
    END IF;
    INSERT INTO RentalRow (RentalId, SkuSerialId, UnknownSkuId, AmtRented, RentalTypeId, ExpReturnDate, Note, Remark)
    VALUES (RentalRow_Add.RentalId, v_serial, v_unknown, RentalRow_Add.AmtRented, RentalRow_Add.RentalTypeId, v_date,
            RentalRow_Add.Note, RentalRow_Add.Remark)
    RETURNING RentalRow.RentalRowId INTO RentalRowId;
    UPDATE Rental SET StatusId = StatusIdOf('Changed') WHERE Rental.RentalId = RentalRow_Add.RentalId AND StatusId = StatusIdOf('New');
    UnknownSkuId := v_unknown;
END $$ LANGUAGE plpgsql;
-- Completing hands the rental out: it needs at least one rented article.
CREATE FUNCTION Rental_Complete(RentalId integer, EmployeeLogName varchar, Remark varchar, OUT StatusSystemCode varchar) AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM RentalRow rw WHERE rw.RentalId = Rental_Complete.RentalId AND rw.IsDeleted = 'F' AND rw.AmtRented > 0) THEN
        RAISE EXCEPTION 'Verhuur zonder artikelen kan niet worden voltooid';
    END IF;
    UPDATE Rental SET StatusId = StatusIdOf('Completed'), ActualRentalDate = LOCALTIMESTAMP WHERE Rental.RentalId = Rental_Complete.RentalId;
    UPDATE RentalContract SET StatusId = StatusIdOf('Completed')
    WHERE RentalContractId = (SELECT r.RentalContractId FROM Rental r WHERE r.RentalId = Rental_Complete.RentalId);
    PERFORM AddTransactionStatus('Rental', Rental_Complete.RentalId, StatusIdOf('Completed'), RentalEmployeeId(EmployeeLogName), Remark);
    StatusSystemCode := 'Completed';
END $$ LANGUAGE plpgsql;
CREATE FUNCTION Rental_Cancel(RentalId integer, EmployeeLogName varchar, Remark varchar) RETURNS void AS $$
    UPDATE Rental SET StatusId = StatusIdOf('Cancelled') WHERE Rental.RentalId = Rental_Cancel.RentalId;
    UPDATE RentalContract SET StatusId = StatusIdOf('Cancelled')
    WHERE RentalContractId = (SELECT r.RentalContractId FROM Rental r WHERE r.RentalId = Rental_Cancel.RentalId);
    SELECT AddTransactionStatus('Rental', Rental_Cancel.RentalId, StatusIdOf('Cancelled'), RentalEmployeeId(EmployeeLogName), Remark);
$$ LANGUAGE sql;
-- Correcting closes what is still out on a completed rental (lost, sold): it is no longer open.
CREATE FUNCTION Rental_Correction(RentalId integer, EmployeeLogName varchar, Remark varchar, OUT StatusSystemCode varchar) AS $$
BEGIN
    UPDATE Rental SET StatusId = StatusIdOf('Corrected') WHERE Rental.RentalId = Rental_Correction.RentalId;
    PERFORM AddTransactionStatus('Rental', Rental_Correction.RentalId, StatusIdOf('Corrected'), RentalEmployeeId(EmployeeLogName), Remark);
    StatusSystemCode := 'Corrected';
END $$ LANGUAGE plpgsql;
CREATE FUNCTION Rental_GetFinePrice(OUT FinePrice numeric) AS $$
    SELECT coalesce((SELECT ParamValue FROM OESI_Param WHERE ParamName = 'RentalFinePrice'), '0')::numeric(19,4)
$$ LANGUAGE sql STABLE;

-- ===== Rental returns =====
CREATE FUNCTION RentalReturn_MakeNr(OUT RentalReturnNr integer, OUT UIRentalReturnNr varchar) AS $$
    SELECT n, RentalNrCooked(n) FROM (SELECT nextval('RentalReturnNrSeq')::integer AS n) x
$$ LANGUAGE sql;
CREATE FUNCTION RentalReturn_Add(RentalReturnNr integer, OUT RentalReturnId integer) AS $$
DECLARE v_id integer;
BEGIN
    INSERT INTO RentalReturn (RentalReturnNr, UIRentalReturnNr, StatusId)
    VALUES (RentalReturn_Add.RentalReturnNr, RentalNrCooked(RentalReturn_Add.RentalReturnNr), StatusIdOf('New'))
    RETURNING RentalReturn.RentalReturnId INTO v_id;
    PERFORM AddTransactionStatus('RentalReturn', v_id, StatusIdOf('New'), NULL, NULL);
    RentalReturnId := v_id;
END $$ LANGUAGE plpgsql;
-- The client's outstanding rental rows become the return's rows (nothing returned yet).
CREATE FUNCTION RentalReturn_AddRowsByClient(RentalReturnId integer, ClientId integer) RETURNS void AS $$
    UPDATE RentalReturn SET ClientId = RentalReturn_AddRowsByClient.ClientId WHERE RentalReturn.RentalReturnId = RentalReturn_AddRowsByClient.RentalReturnId;
    INSERT INTO RentalReturnRow (RentalReturnId, RentalRowId)
    SELECT RentalReturn_AddRowsByClient.RentalReturnId, o.RentalRowId FROM RentalOutstanding o
    WHERE o.ClientId = RentalReturn_AddRowsByClient.ClientId
      AND NOT EXISTS (SELECT 1 FROM RentalReturnRow x WHERE x.RentalReturnId = RentalReturn_AddRowsByClient.RentalReturnId AND x.RentalRowId = o.RentalRowId)
    ORDER BY o.RentalRowId;
$$ LANGUAGE sql;
CREATE FUNCTION RentalReturnRow_Upd(RentalReturnRowId integer, AmtReturned integer, Fine numeric, Remark varchar) RETURNS void AS $$
    UPDATE RentalReturnRow SET AmtReturned = RentalReturnRow_Upd.AmtReturned, Fine = RentalReturnRow_Upd.Fine,
           Remark = coalesce(RentalReturnRow_Upd.Remark, '')
    WHERE RentalReturnRow.RentalReturnRowId = RentalReturnRow_Upd.RentalReturnRowId;
    UPDATE RentalReturn SET StatusId = StatusIdOf('Changed')
    WHERE StatusId = StatusIdOf('New')
      AND RentalReturn.RentalReturnId = (SELECT x.RentalReturnId FROM RentalReturnRow x WHERE x.RentalReturnRowId = RentalReturnRow_Upd.RentalReturnRowId);
$$ LANGUAGE sql;
-- Completing books what came back on the rental rows.
CREATE FUNCTION RentalReturn_Complete(RentalReturnId integer, EmployeeLogName varchar, Remark varchar, OUT StatusSystemCode varchar) AS $$
BEGIN
    UPDATE RentalRow rw SET AmtReturned = rw.AmtReturned + x.AmtReturned
    FROM RentalReturnRow x WHERE x.RentalRowId = rw.RentalRowId AND x.RentalReturnId = RentalReturn_Complete.RentalReturnId AND x.AmtReturned > 0;
    UPDATE RentalReturn SET StatusId = StatusIdOf('Completed'), RentalReturnDate = LOCALTIMESTAMP
    WHERE RentalReturn.RentalReturnId = RentalReturn_Complete.RentalReturnId;
    PERFORM AddTransactionStatus('RentalReturn', RentalReturn_Complete.RentalReturnId, StatusIdOf('Completed'), RentalEmployeeId(EmployeeLogName), Remark);
    StatusSystemCode := 'Completed';
END $$ LANGUAGE plpgsql;
CREATE FUNCTION RentalReturn_Cancel(RentalReturnId integer, EmployeeLogName varchar, Remark varchar) RETURNS void AS $$
    UPDATE RentalReturn SET StatusId = StatusIdOf('Cancelled') WHERE RentalReturn.RentalReturnId = RentalReturn_Cancel.RentalReturnId;
    SELECT AddTransactionStatus('RentalReturn', RentalReturn_Cancel.RentalReturnId, StatusIdOf('Cancelled'), RentalEmployeeId(EmployeeLogName), Remark);
$$ LANGUAGE sql;

-- ===== Line-printer reports =====
-- LPRtDue: the open rentals due between two dates, of one client (number) or all ('*').
CREATE FUNCTION LP_RentalsDue(p_From timestamp, p_Till timestamp, p_LanguageId integer, p_Client varchar) RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS k, '' AS s, 'Openstaande verhuur' AS line
        UNION ALL SELECT 1, '', 'terug tussen ' || to_char(p_From, 'DD-MM-YYYY') || ' en ' || to_char(p_Till, 'DD-MM-YYYY')
        UNION ALL SELECT 2, '', rpad('Klant', 22) || rpad('Verhuur', 9) || rpad('Terug op', 11) || 'Aantal'
        UNION ALL SELECT 3, '', '  Artikel'
        UNION ALL SELECT 4, '', repeat('-', 48)
        UNION ALL
        SELECT 5, o.ClientNumber || to_char(o.ExpReturnDate, 'YYYYMMDD') || lpad(o.RentalRowId::text, 10, '0') || v.n,
               CASE v.n WHEN 1 THEN rpad(left(coalesce(o.ClientNumber, '') || ' ' || coalesce(o.ClientName, ''), 21), 22) || rpad(o.UIRentalNr, 9)
                                    || rpad(to_char(o.ExpReturnDate, 'DD-MM-YYYY'), 11) || o.AmtOpen
                        ELSE left('  ' || coalesce(n.SkuNumber, u.SkuNumber, '') || ' ' || coalesce(RentalSkuDesc(ss.SkuId), ''), 48) END
        FROM RentalOutstanding o CROSS JOIN (VALUES (1), (2)) v(n) LEFT JOIN SkuSerial ss ON ss.SkuSerialId = o.SkuSerialId
             LEFT JOIN SkuNumberView n ON n.SkuId = ss.SkuId LEFT JOIN UnknownSku u ON u.UnknownSkuId = o.UnknownSkuId
        WHERE o.ExpReturnDate::date BETWEEN p_From::date AND p_Till::date
          AND (coalesce(p_Client, '*') IN ('*', '') OR o.ClientNumber = p_Client)
    ) x ORDER BY k, s
$$ LANGUAGE sql STABLE;
-- The rental return receipt: what came back, the days overdue (up to the return date once completed)
-- and the fines (@Type Original/Copy).
CREATE FUNCTION LP_RentalReturnReceipt(p_RentalReturnId integer, p_EmployeeId integer, p_LanguageId integer, p_Type varchar) RETURNS TABLE (line text) AS $$
    SELECT line FROM (
        SELECT 0 AS k, 0 AS s, 'Retourbon verhuur ' || rr.UIRentalReturnNr || CASE WHEN p_Type = 'Copy' THEN ' (kopie)' ELSE '' END AS line
        FROM RentalReturn rr WHERE rr.RentalReturnId = p_RentalReturnId
        UNION ALL
        SELECT 1, 0, 'Datum ' || to_char(LOCALTIMESTAMP, 'DD-MM-YYYY HH24:MI') || '  Medewerker ' || coalesce((SELECT LogName FROM BoEmployee WHERE EmployeeId = p_EmployeeId), '')
        UNION ALL
        SELECT 2, 0, 'Klant ' || coalesce((SELECT c.ClientNumber || ' ' || c.ClientName FROM RentalContract c WHERE c.ClientId = rr.ClientId
                                           ORDER BY c.RentalContractId DESC LIMIT 1), '')
        FROM RentalReturn rr WHERE rr.RentalReturnId = p_RentalReturnId
        UNION ALL SELECT 3, 0, rpad('Artikel', 16) || rpad('Verhuur', 9) || rpad('Aantal', 7) || rpad('Te laat', 8) || 'Boete'
        UNION ALL SELECT 4, 0, repeat('-', 48)
        UNION ALL
        SELECT 5, x.RentalReturnRowId, rpad(coalesce(n.SkuNumber, u.SkuNumber, ''), 16) || rpad(r.UIRentalNr, 9) || rpad(x.AmtReturned::text, 7)
               || rpad(greatest(0, CASE WHEN rr.StatusId = StatusIdOf('Completed') THEN rr.RentalReturnDate::date ELSE current_date END
                                   - rw.ExpReturnDate::date)::text, 8) || to_char(x.Fine, 'FM999990.00')
        FROM RentalReturnRow x JOIN RentalReturn rr ON rr.RentalReturnId = x.RentalReturnId
             JOIN RentalRow rw ON rw.RentalRowId = x.RentalRowId JOIN Rental r ON r.RentalId = rw.RentalId
             LEFT JOIN SkuSerial ss ON ss.SkuSerialId = rw.SkuSerialId LEFT JOIN SkuNumberView n ON n.SkuId = ss.SkuId
             LEFT JOIN UnknownSku u ON u.UnknownSkuId = rw.UnknownSkuId
        WHERE x.RentalReturnId = p_RentalReturnId AND x.AmtReturned > 0
        UNION ALL SELECT 6, 0, repeat('-', 48)
        UNION ALL
        SELECT 7, 0, rpad('Totaal boete', 40) || to_char(coalesce(sum(x.Fine), 0), 'FM999990.00')
        FROM RentalReturnRow x WHERE x.RentalReturnId = p_RentalReturnId
    ) y ORDER BY k, s
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- DlRentalContract
(1368, 'RentalContract_Add', 'RentalContract_Add', 2, 5),
(1371, 'RentalContract_MakeNr', 'RentalContract_MakeNr', 2, 2),
(6711, 'RentalContract_LoadById',
 'SELECT c.RentalContractId, c.RentalContractNr, c.UIRentalContractNr, st.StatusSystemCode, c.ClientId, c.StatusId,
         to_char(c.RentalContractDate, ''DD-MM-YYYY'') AS RentalContractDate, coalesce(to_char(c.ExpectedRentalDate, ''DD-MM-YYYY''), '''') AS ExpectedRentalDate, c.IsDeleted
  FROM RentalContract c JOIN Status st ON st.StatusId = c.StatusId WHERE c.RentalContractId = @RentalContractId', 0, 1),
(6713, 'RentalContract_ChgClient',
 'UPDATE RentalContract SET ClientId = @ClientId, ClientNumber = @ClientNumber, ClientName = @ClientName WHERE RentalContractId = @RentalContractId', 0, 4),
(6714, 'RentalContract_ChgStatus',
 'UPDATE RentalContract SET StatusId = StatusIdOf(@StatusSystemCode) WHERE RentalContractId = @RentalContractId', 0, 2),
-- DlRental
(6301, 'Rental_LoadById',
 'SELECT r.RentalId, r.RentalContractId, r.RentalNr, r.UIRentalNr, st.StatusSystemCode, c.ClientId, r.StatusId, r.ActualRentalDate, r.IsDeleted
  FROM Rental r JOIN RentalContract c ON c.RentalContractId = r.RentalContractId JOIN Status st ON st.StatusId = r.StatusId
  WHERE r.RentalId = @RentalId', 0, 1),
(6303, 'Rental_GetByCriteria',
 'SELECT r.RentalId, r.UIRentalNr, c.ClientNumber, c.ClientName, StatusText(r.StatusId, 1043) AS "Status", st.StatusSystemCode,
         r.CreationDate, r.ActualRentalDate,
         (SELECT min(rw.ExpReturnDate) FROM RentalRow rw WHERE rw.RentalId = r.RentalId AND rw.IsDeleted = ''F'') AS ExpReturnDate,
         coalesce((SELECT sum(rw.AmtRented) FROM RentalRow rw WHERE rw.RentalId = r.RentalId AND rw.IsDeleted = ''F''), 0)::integer AS AmtRented,
         c.ClientId, r.RentalContractId, c.UIRentalContractNr
  FROM Rental r JOIN RentalContract c ON c.RentalContractId = r.RentalContractId JOIN Status st ON st.StatusId = r.StatusId
  WHERE r.IsDeleted = ''F''
    AND (@RentalId::integer IS NULL OR r.RentalId = @RentalId::integer)
    AND (@StatusGroupCode::varchar IS NULL OR r.StatusId IN (SELECT g.StatusId FROM StatusGroup g WHERE g.StatusGroupCode = @StatusGroupCode::varchar))
    AND (@StatusSystemCode::varchar IS NULL OR st.StatusSystemCode = @StatusSystemCode::varchar)
    AND (@FromDate::timestamp IS NULL OR r.CreationDate::date >= @FromDate::timestamp::date)
    AND (@ToDate::timestamp IS NULL OR r.CreationDate::date <= @ToDate::timestamp::date)
    AND (@ClientId::integer IS NULL OR c.ClientId = @ClientId::integer)
    AND (@EmployeeId::integer IS NULL OR EXISTS (SELECT 1 FROM TransactionStatus t WHERE t.EntityType = ''Rental'' AND t.EntityId = r.RentalId AND t.EmployeeId = @EmployeeId::integer))
  ORDER BY r.RentalNr DESC', 0, 7),
(6304, 'Rental_GetStatusList',
 'SELECT t.StatusDate, StatusText(t.StatusId, 1043) AS "Status", e.LogName, t.Remark
  FROM TransactionStatus t LEFT JOIN BoEmployee e ON e.EmployeeId = t.EmployeeId
  WHERE t.EntityType = @EntityTypeSystemCode AND t.EntityId = @EntityId ORDER BY t.TransactionStatusId', 0, 2),
(6305, 'Rental_Chg',
 'UPDATE RentalRow SET ExpReturnDate = @ExpirationDate::timestamp
  WHERE RentalId = @RentalId AND RentalTypeId = @RentalTypeId AND IsDeleted = ''F''', 0, 3),
(6306, 'Rental_ChgStatus', 'UPDATE Rental SET StatusId = StatusIdOf(@StatusSystemCode) WHERE RentalId = @RentalId', 0, 2),
(6307, 'Rental_Add', 'Rental_Add', 2, 3),
(6308, 'RentalRow_Del', 'UPDATE RentalRow SET IsDeleted = ''T'' WHERE RentalRowId = @RentalRowId', 0, 1),
(6309, 'RentalRow_Add', 'RentalRow_Add', 2, 8),
(6310, 'RentalRow_Upd',
 'UPDATE RentalRow SET AmtRented = @AmtRented, Note = @Note, Remark = @Remark,
         ExpReturnDate = CASE WHEN RentalTypeId = @RentalTypeId::integer THEN ExpReturnDate
                              ELSE (SELECT (current_date + t.RentalDays)::timestamp FROM RentalType t WHERE t.RentalTypeId = @RentalTypeId::integer) END,
         RentalTypeId = @RentalTypeId::integer
  WHERE RentalRowId = @RentalRowId', 0, 6),
(6311, 'Rental_Cancel', 'Rental_Cancel', 2, 3),
(6312, 'Rental_Complete', 'Rental_Complete', 2, 4),
(6313, 'Rental_MakeNr', 'Rental_MakeNr', 2, 2),
(6314, 'Rental_Delete', 'UPDATE Rental SET IsDeleted = ''T'' WHERE RentalId = @RentalId', 0, 1),
(6315, 'Rental_Correction', 'Rental_Correction', 2, 4),
(6317, 'Rental_GetRowsPerArticle',
 'SELECT rw.RentalRowId, coalesce(n.SkuNumber, u.SkuNumber, '''') AS SkuNumber, coalesce(RentalSkuDesc(ss.SkuId), '''') AS SkuDesc,
         rw.AmtRented, rw.RentalTypeId, RentalTypeText(rw.RentalTypeId, @LanguageId) AS RentalTypeDesc, t.Price,
         rw.ExpReturnDate, coalesce(rw.Note, '''') AS Note, coalesce(rw.Remark, '''') AS Remark, rw.AmtReturned
  FROM RentalRow rw JOIN RentalType t ON t.RentalTypeId = rw.RentalTypeId
       LEFT JOIN SkuSerial ss ON ss.SkuSerialId = rw.SkuSerialId LEFT JOIN SkuNumberView n ON n.SkuId = ss.SkuId
       LEFT JOIN UnknownSku u ON u.UnknownSkuId = rw.UnknownSkuId
  WHERE rw.RentalId = @RentalId AND rw.IsDeleted = ''F'' ORDER BY rw.RentalRowId', 0, 2),
(6319, 'Rental_GetOpenOfClient',
 'SELECT r.RentalId FROM Rental r JOIN RentalContract c ON c.RentalContractId = r.RentalContractId
  WHERE c.ClientId = @ClientId AND r.IsDeleted = ''F'' AND r.StatusId IN (StatusIdOf(''New''), StatusIdOf(''Changed''))
  ORDER BY r.RentalId DESC LIMIT 1', 0, 1),
(6320, 'Rental_GetRentalTypes',
 'SELECT t.RentalTypeId, RentalTypeText(t.RentalTypeId, @LanguageId) AS RentalTypeDesc, t.Price, t.RentalDays
  FROM RentalType t WHERE t.IsDeleted = ''F'' ORDER BY t.RentalDays, t.RentalTypeId', 0, 1),
(6321, 'Rental_GetFinePrice', 'Rental_GetFinePrice', 2, 1),
-- DlSku: a rentable SKU by (any of) its numbers; EntityId = the rental (what it rents of that SKU already).
(6417, 'Sku_GetRentalDataBySkuNumber',
 'SELECT n.SkuNumber, ss.SkuSerialId, ss.SkuId, -1 AS UnknownSkuId, RentalSkuDesc(ss.SkuId) AS SkuDesc, i.IsTrackable,
         coalesce((SELECT sum(rw.AmtRented) FROM RentalRow rw WHERE rw.RentalId = @EntityId AND rw.SkuSerialId = ss.SkuSerialId AND rw.IsDeleted = ''F''), 0)::integer AS AmtTotalProcessed
  FROM SkuAlias a JOIN SkuSerial ss ON ss.SkuSerialId = a.SkuSerialId JOIN Sku k ON k.SkuId = ss.SkuId JOIN Item i ON i.ItemId = k.ItemId
       JOIN RentalSku rs ON rs.SkuId = k.SkuId AND rs.IsDeleted = ''F'' JOIN SkuNumberView n ON n.SkuId = k.SkuId
  WHERE upper(a.SkuNumber) = upper(@SkuNumber) AND a.IsDeleted = ''F'' AND @LanguageId::integer IS NOT NULL', 0, 3),
-- DlRentalReturn
(6601, 'RentalReturn_LoadById',
 'SELECT rr.RentalReturnId, rr.RentalReturnNr, rr.UIRentalReturnNr, st.StatusSystemCode, rr.StatusId, rr.RentalReturnDate, rr.IsDeleted
  FROM RentalReturn rr JOIN Status st ON st.StatusId = rr.StatusId WHERE rr.RentalReturnId = @RentalReturnId', 0, 1),
(6603, 'RentalReturn_GetByCriteria',
 'SELECT rr.RentalReturnId, rr.UIRentalReturnNr, rr.RentalReturnNr, rr.ClientId, c.ClientNumber, c.ClientName,
         StatusText(rr.StatusId, 1043) AS "Status", st.StatusSystemCode, rr.RentalReturnDate,
         coalesce((SELECT sum(x.AmtReturned) FROM RentalReturnRow x WHERE x.RentalReturnId = rr.RentalReturnId), 0)::integer AS AmtReturned,
         coalesce((SELECT sum(x.Fine) FROM RentalReturnRow x WHERE x.RentalReturnId = rr.RentalReturnId), 0)::numeric(19,2) AS Fine
  FROM RentalReturn rr JOIN Status st ON st.StatusId = rr.StatusId
       LEFT JOIN LATERAL (SELECT k.ClientNumber, k.ClientName FROM RentalContract k WHERE k.ClientId = rr.ClientId
                          ORDER BY k.RentalContractId DESC LIMIT 1) c ON true
  WHERE rr.IsDeleted = ''F''
    AND (@RentalReturnId::integer IS NULL OR rr.RentalReturnId = @RentalReturnId::integer)
    AND (@StatusGroupCode::varchar IS NULL OR rr.StatusId IN (SELECT g.StatusId FROM StatusGroup g WHERE g.StatusGroupCode = @StatusGroupCode::varchar))
    AND (@StatusSystemCode::varchar IS NULL OR st.StatusSystemCode = @StatusSystemCode::varchar)
    AND (@FromDate::timestamp IS NULL OR rr.RentalReturnDate::date >= @FromDate::timestamp::date)
    AND (@ToDate::timestamp IS NULL OR rr.RentalReturnDate::date <= @ToDate::timestamp::date)
    AND (@ClientId::integer IS NULL OR rr.ClientId = @ClientId::integer)
    AND (@EmployeeId::integer IS NULL OR EXISTS (SELECT 1 FROM TransactionStatus t WHERE t.EntityType = ''RentalReturn'' AND t.EntityId = rr.RentalReturnId AND t.EmployeeId = @EmployeeId::integer))
  ORDER BY rr.RentalReturnNr DESC', 0, 7),
(6604, 'RentalReturn_GetStatusList',
 'SELECT t.StatusDate, StatusText(t.StatusId, 1043) AS "Status", e.LogName, t.Remark
  FROM TransactionStatus t LEFT JOIN BoEmployee e ON e.EmployeeId = t.EmployeeId
  WHERE t.EntityType = @EntityTypeSystemCode AND t.EntityId = @EntityId ORDER BY t.TransactionStatusId', 0, 2),
(6605, 'RentalReturn_ChgStatus', 'UPDATE RentalReturn SET StatusId = StatusIdOf(@StatusSystemCode) WHERE RentalReturnId = @RentalReturnId', 0, 2),
(6606, 'RentalReturn_Add', 'RentalReturn_Add', 2, 2),
(6607, 'RentalReturn_AddRowsByClient', 'RentalReturn_AddRowsByClient', 2, 2),
(6608, 'RentalReturnRow_Upd', 'RentalReturnRow_Upd', 2, 4),
(6609, 'RentalReturn_Cancel', 'RentalReturn_Cancel', 2, 3),
(6610, 'RentalReturn_Complete', 'RentalReturn_Complete', 2, 4),
(6611, 'RentalReturn_MakeNr', 'RentalReturn_MakeNr', 2, 2),
(6612, 'RentalReturn_Delete', 'UPDATE RentalReturn SET IsDeleted = ''T'' WHERE RentalReturnId = @RentalReturnId', 0, 1),
-- The rows as the return grid shows them (it adds SeqNr, Info, Fine, Fout and bTrackable itself):
-- AmtRented is what is still out, DaysOverdue the days past the return date (0 when on time).
(6613, 'RentalReturn_GetRowsPerArticle',
 'SELECT x.RentalReturnRowId, coalesce(n.SkuNumber, u.SkuNumber, '''') AS SkuNumber, coalesce(RentalSkuDesc(ss.SkuId), '''') AS SkuDesc,
         CASE WHEN rr.StatusId = StatusIdOf(''Completed'') THEN x.AmtReturned + rw.AmtRented - rw.AmtReturned ELSE rw.AmtRented - rw.AmtReturned END AS AmtRented,
         x.AmtReturned, r.UIRentalNr, rw.ExpReturnDate, x.Remark, rw.RentalTypeId, RentalTypeText(rw.RentalTypeId, @LanguageId) AS RentalTypeDesc,
         coalesce(rw.Remark, '''') AS RemarkOnRental,
         greatest(0, CASE WHEN rr.StatusId = StatusIdOf(''Completed'') THEN rr.RentalReturnDate::date ELSE current_date END - rw.ExpReturnDate::date)::integer AS DaysOverdue,
         coalesce(i.IsTrackable, ''F'') AS IsTrackable, coalesce(rw.SkuSerialId, -1) AS SkuSerialId, coalesce(rw.UnknownSkuId, -1) AS UnknownSkuId
  FROM RentalReturnRow x JOIN RentalReturn rr ON rr.RentalReturnId = x.RentalReturnId
       JOIN RentalRow rw ON rw.RentalRowId = x.RentalRowId JOIN Rental r ON r.RentalId = rw.RentalId
       LEFT JOIN SkuSerial ss ON ss.SkuSerialId = rw.SkuSerialId LEFT JOIN Sku k ON k.SkuId = ss.SkuId LEFT JOIN Item i ON i.ItemId = k.ItemId
       LEFT JOIN SkuNumberView n ON n.SkuId = ss.SkuId LEFT JOIN UnknownSku u ON u.UnknownSkuId = rw.UnknownSkuId
  WHERE x.RentalReturnId = @RentalReturnId ORDER BY x.RentalReturnRowId', 0, 2),
(6614, 'RentalReturn_AmtRentedByClient',
 'SELECT coalesce(sum(o.AmtOpen), 0)::integer AS AmtRented FROM RentalOutstanding o WHERE o.ClientId = @ClientId', 0, 1),
(6615, 'RentalReturn_GetOpenOfClient',
 'SELECT rr.RentalReturnId FROM RentalReturn rr
  WHERE rr.ClientId = @ClientId AND rr.IsDeleted = ''F'' AND rr.StatusId IN (StatusIdOf(''New''), StatusIdOf(''Changed''))
  ORDER BY rr.RentalReturnId DESC LIMIT 1', 0, 1),
(6618, 'RentalReturn_DeleteAmounts',
 'UPDATE RentalReturnRow SET AmtReturned = 0, Fine = 0 WHERE RentalReturnId = @RentalReturnId', 0, 1),
-- Line-printer reports (ReportFileName of the BoRepDef rows in 74_rentals_data.sql).
(8060, 'LP_RentalsDue', 'SELECT line FROM LP_RentalsDue(@DatumVanaf::timestamp, @DatumTotMet::timestamp, @LanguageId::integer, @ClientRequested::varchar)', 0, 4),
(8061, 'LP_RentalReturnReceipt', 'SELECT line FROM LP_RentalReturnReceipt(@RentalReturnId::integer, @EmployeeId::integer, @LanguageId::integer, @Type::varchar)', 0, 4);
