-- SAMPLE data (to show something): a second scanned store transfer (session 2) kept for later
-- because its target store is unknown (error 5014), which the scan correction screen corrects
-- by choosing the store (Terminal > Scancorrectie, Details).
INSERT INTO Scan2Bo (SessionId, ScanMessageCodeId, SessionSerialNumber, RecordSequenceNumber, ProcessingStatus, ErrorNumber,
                     M_ScanDateTime, M_TransactionDate, M_SourceStoreNr, M_TargetStoreNr, M_Employee, M_ScanCode, M_Amount, InsertionDate)
SELECT 2, c.ScanMessageCodeId, 'HHT-0001', v.seq, st.Scan2BoStatusId, v.err, LOCALTIMESTAMP - interval '2 hours', current_date,
       v.src, v.tgt, '1', v.code, v.amt, LOCALTIMESTAMP - interval '2 hours'
FROM (VALUES (1, 'F', 5014, '1', '9', 'V0000124', NULL), (2, 'A', NULL, NULL, NULL, '8720002000415', 1)) v(seq, msg, err, src, tgt, code, amt)
     JOIN ScanMessageCode c ON c.ScanMessageCode = v.msg
     CROSS JOIN Scan2BoStatus st WHERE st.StatusSystemCode = 'Retry Later'
ORDER BY v.seq;
