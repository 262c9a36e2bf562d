-- Sample clients (54_clients_schema.sql): a country with two places, salutations, the client
-- actions a transfer request offers, two central clients (the second blocked, with its reason).

INSERT INTO Country (IPUCountryCode, CountryName, ISO3166A3, ISO3166UN) VALUES ('NL', 'Nederland', 'NLD', 528);
INSERT INTO Area (AreaId, AreaName, IPUCountryCode) VALUES (1, 'Utrecht', 'NL'), (2, 'Amersfoort', 'NL');
SELECT setval(pg_get_serial_sequence('area', 'areaid'), 2);

INSERT INTO Salutation (SalutationId) VALUES (1), (2);
INSERT INTO SalutationDesc (SalutationId, LanguageId, SalutationDesc) VALUES
    (1, 1043, 'Dhr.'), (1, 1033, 'Mr.'), (2, 1043, 'Mevr.'), (2, 1033, 'Mrs.');

INSERT INTO ClientAction (ClientActionId, SystemCode, GroupSystemCode) VALUES
    (1, 'None', 'ReceiptClientAction'), (2, 'Phone', 'ReceiptClientAction');
INSERT INTO ClientActionDesc (ClientActionId, LanguageId, OptionDesc, StatusDesc) VALUES
    (1, 1043, 'Geen actie', 'Geen actie'), (1, 1033, 'No action', 'No action'),
    (2, 1043, 'Klant bellen', 'Klant gebeld'), (2, 1033, 'Phone the client', 'Client phoned');

INSERT INTO Client (ClientId, ClientNumber, LastName, FirstName, SalutationId, PhoneNumber, BirthDate, StreetNo, StreetName,
                    PostalCode, CityId, EmailAddress) VALUES
    (1, '1001', 'Jansen', 'Piet', 1, '030-1234567', '1970-05-12', '12', 'Oudegracht', '3511 AB', 1, 'piet.jansen@example.nl'),
    (2, '1002', 'de Vries', 'Anna', 2, '033-7654321', NULL, '3', 'Langestraat', '3811 AA', 2, NULL);
SELECT setval(pg_get_serial_sequence('client', 'clientid'), 2);
INSERT INTO ClientLocalData (ClientId, IsBlocked, BlockedReason, IdCardNumber) VALUES
    (1, 'F', NULL, 'NL1234567'),
    (2, 'T', 'Huurartikel niet teruggebracht', NULL);

-- Transfer requests (56_transferreq_schema.sql): the statuses the main screen selects on.
INSERT INTO StatusGroup (StatusGroupCode, StatusId) VALUES
    ('SelectTransferRequest', 2), ('SelectTransferRequest', 4), ('SelectTransferRequest', 5),
    ('TransferRequest', 2), ('TransferRequest', 4), ('TransferRequest', 5);
