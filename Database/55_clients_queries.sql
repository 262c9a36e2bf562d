-- Clients (StoreManApp.DataLayer DlClient, DlLocalClient, DlClientAction, DlArea, DlCountry, DlSalutationDesc).
-- Tables: 54_clients_schema.sql. Texts per language fall back to Dutch (1043).

CREATE FUNCTION SalutationText(p_SalutationId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT SalutationDesc FROM SalutationDesc WHERE SalutationId = p_SalutationId
    ORDER BY (LanguageId = p_LangId) DESC, (LanguageId = 1043) DESC, LanguageId LIMIT 1
$$ LANGUAGE sql STABLE;
CREATE FUNCTION ClientFullName(p_LastName varchar, p_FirstName varchar) RETURNS varchar AS $$
    SELECT p_LastName || coalesce(', ' || nullif(p_FirstName, ''), '')
$$ LANGUAGE sql IMMUTABLE;

-- 1319: a new walk-in client number of the current store.
CREATE FUNCTION LocalClient_MakeNr(OUT LocalClientNr integer, OUT UILocalClientNr varchar) AS $$
    SELECT n, coalesce((SELECT StoreNumber FROM Store WHERE StoreId = CurrentStoreId()), '0') || '.' || n
    FROM (SELECT nextval('LocalClientNrSeq')::integer AS n) s
$$ LANGUAGE sql;

-- 1321: a new walk-in client under the number 1319 made.
CREATE FUNCTION LocalClient_Add(LocalClientNr integer, FirstName varchar, LastName varchar, PhoneNumber varchar,
    StreetNo varchar, StreetName varchar, CityId integer, CountryName varchar, PostalCode varchar, Email varchar,
    OUT LocalClientId integer) AS $$
    INSERT INTO LocalClient (LocalClientNr, UILocalClientNr, FirstName, LastName, PhoneNumber, StreetNo, StreetName,
                             CityId, CountryName, PostalCode, Email, StoreId)
    VALUES (LocalClient_Add.LocalClientNr,
            coalesce((SELECT StoreNumber FROM Store WHERE StoreId = CurrentStoreId()), '0') || '.' || LocalClient_Add.LocalClientNr,
            LocalClient_Add.FirstName, LocalClient_Add.LastName, LocalClient_Add.PhoneNumber, LocalClient_Add.StreetNo,
            LocalClient_Add.StreetName, LocalClient_Add.CityId, LocalClient_Add.CountryName, LocalClient_Add.PostalCode,
            LocalClient_Add.Email, CurrentStoreId())
    RETURNING LocalClient.LocalClientId
$$ LANGUAGE sql;

-- 1361: writes a central client; BoClientOnly 'T' writes only what StoreMan keeps (blocking, id card).
CREATE FUNCTION Client_UpdOST(ClientId integer, FirstName varchar, LastName varchar, PhoneNumber varchar,
    BirthDate timestamp, StreetNo varchar, StreetName varchar, CityId integer, PostalCode varchar, Email varchar,
    SalutationId integer, IsBlocked varchar, BlockedReason varchar, IdCardNumber varchar, BoClientOnly varchar)
RETURNS void AS $$
    UPDATE Client SET FirstName = Client_UpdOST.FirstName, LastName = Client_UpdOST.LastName,
        PhoneNumber = Client_UpdOST.PhoneNumber, BirthDate = Client_UpdOST.BirthDate, StreetNo = Client_UpdOST.StreetNo,
        StreetName = Client_UpdOST.StreetName, CityId = Client_UpdOST.CityId, PostalCode = Client_UpdOST.PostalCode,
        EmailAddress = Client_UpdOST.Email, SalutationId = Client_UpdOST.SalutationId
    WHERE Client.ClientId = Client_UpdOST.ClientId AND coalesce(Client_UpdOST.BoClientOnly, 'F') <> 'T';
    INSERT INTO ClientLocalData (ClientId, IsBlocked, BlockedReason, IdCardNumber)
    VALUES (Client_UpdOST.ClientId, coalesce(Client_UpdOST.IsBlocked, 'F'), Client_UpdOST.BlockedReason, Client_UpdOST.IdCardNumber)
    ON CONFLICT ON CONSTRAINT clientlocaldata_pkey DO UPDATE SET IsBlocked = EXCLUDED.IsBlocked,
        BlockedReason = EXCLUDED.BlockedReason, IdCardNumber = EXCLUDED.IdCardNumber;
$$ LANGUAGE sql;

-- A central client as DlClient.ClientLoadByClientNo reads it (ClientId as a numeric: BlClient casts to decimal).
CREATE FUNCTION ClientRow(p_LanguageId integer)
RETURNS TABLE (ClientId numeric(10,0), ClientNumber varchar, LastName varchar, FirstName varchar, Salutation varchar,
               SalutationId integer, PhoneNumber varchar, BirthDate timestamp, StreetNo varchar, StreetName varchar,
               PostalCode varchar, City varchar, CityId integer, Country varchar, EmailAddress varchar) AS $$
    SELECT c.ClientId::numeric(10,0), c.ClientNumber, c.LastName, c.FirstName, SalutationText(c.SalutationId, p_LanguageId),
           c.SalutationId, c.PhoneNumber, c.BirthDate, c.StreetNo, c.StreetName, c.PostalCode, a.AreaName, c.CityId,
           co.CountryName, c.EmailAddress
    FROM Client c LEFT JOIN Area a ON a.AreaId = c.CityId LEFT JOIN Country co ON co.IPUCountryCode = a.IPUCountryCode
    WHERE c.IsDeleted = 'F'
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- DlClient.
(1342, 'Client_LoadByClientNo',
 'SELECT ClientId AS "ClientId", ClientNumber AS "ClientNumber", LastName AS "LastName", FirstName AS "FirstName",
         Salutation AS "Salutation", SalutationId AS "SalutationId", PhoneNumber AS "PhoneNumber", BirthDate AS "BirthDate",
         StreetNo AS "StreetNo", StreetName AS "StreetName", PostalCode AS "PostalCode", City AS "City", CityId AS "CityId",
         Country AS "Country", EmailAddress AS "EmailAddress"
  FROM ClientRow(@LanguageId) WHERE ClientNumber = @ClientNo', 0, 2),
(1349, 'Client_LoadClientList',
 'SELECT c.ClientNumber AS "ClientNumber", c.LastName AS "LastName", c.FirstName AS "FirstName", c.PhoneNumber AS "PhoneNumber",
         c.PostalCode AS "PostalCode", c.StreetNo AS "StreetNo", c.StreetName AS "StreetName", a.AreaName AS "AreaName",
         SalutationText(c.SalutationId, 1043) AS "Salutation"
  FROM Client c LEFT JOIN Area a ON a.AreaId = c.CityId
  WHERE c.IsDeleted = ''F'' AND c.LastName <> ''***''
    AND (@ClientNumber::varchar IS NULL OR c.ClientNumber = @ClientNumber)
    AND (@FirstName::varchar IS NULL OR lower(c.FirstName) LIKE lower(@FirstName) || ''%'')
    AND (@LastName::varchar IS NULL OR lower(c.LastName) LIKE lower(@LastName) || ''%'')
    AND (@PhoneNumber::varchar IS NULL OR c.PhoneNumber = @PhoneNumber)
    AND (@StreetNo::varchar IS NULL OR c.StreetNo = @StreetNo)
    AND (@PostalCode::varchar IS NULL OR replace(upper(c.PostalCode), '' '', '''') = replace(upper(@PostalCode), '' '', ''''))
  ORDER BY c.LastName, c.FirstName, c.ClientNumber', 0, 6),
(1347, 'Client_GetTransferRequestClients',
 'SELECT c.ClientId AS "Id", 1 AS "ClientType", c.ClientNumber AS "ClientNumber", ClientFullName(c.LastName, c.FirstName) AS "ClientName",
         c.ClientId AS "ClientId", NULL::integer AS "LocalClientId"
  FROM Client c WHERE c.IsDeleted = ''F'' AND c.LastName <> ''***''
  UNION ALL
  SELECT l.LocalClientId, 2, l.UILocalClientNr, ClientFullName(coalesce(l.LastName, ''''), l.FirstName), NULL, l.LocalClientId
  FROM LocalClient l WHERE l.IsDeleted = ''F''
  ORDER BY 3', 0, 0),
(1361, 'Client_UpdOSTClient', 'Client_UpdOST', 2, 15),
(1364, 'Client_GetRentalClients',
 'SELECT c.ClientId AS "Id", 1 AS "ClientType", c.ClientNumber AS "ClientNumber", ClientFullName(c.LastName, c.FirstName) AS "ClientName"
  FROM Client c WHERE c.IsDeleted = ''F'' AND c.LastName <> ''***'' ORDER BY c.ClientNumber', 0, 0),
(1729, 'Client_LoadLocalData',
 'SELECT IsBlocked AS "IsBlocked", BlockedReason AS "BlockedReason", IdCardNumber AS "IdCardNumber" FROM ClientLocalData WHERE ClientId = @ClientId', 0, 1),
(1730, 'Client_RemoveBlocking',
 'UPDATE ClientLocalData SET IsBlocked = ''F'', BlockedReason = NULL WHERE ClientId = @ClientId', 0, 1),
-- DlSalutationDesc.
(1733, 'Salutation_GetSalutationsPerLanguage',
 'SELECT s.SalutationId AS "SalutationId", SalutationText(s.SalutationId, @LanguageId) AS "Salutation"
  FROM Salutation s WHERE s.IsDeleted = ''F'' ORDER BY s.SalutationId', 0, 1),
-- DlLocalClient.
(1318, 'LocalClient_LoadById',
 'SELECT LocalClientId AS "LocalClientId", UILocalClientNr AS "UILocalClientNr", LastName AS "LastName", FirstName AS "FirstName",
         PhoneNumber AS "PhoneNumber", StreetNo AS "StreetNo", StreetName AS "StreetName", CityId AS "CityId",
         CountryName AS "CountryName", PostalCode AS "PostalCode", Email AS "Email"
  FROM LocalClient WHERE LocalClientId = @LocalClientId AND IsDeleted = ''F''', 0, 1),
(1319, 'LocalClient_MakeLocalClientNr', 'LocalClient_MakeNr', 2, 2),
(1321, 'LocalClient_AddLocalClient', 'LocalClient_Add', 2, 11),
(1336, 'LocalClient_DeleteLocalClient', 'UPDATE LocalClient SET IsDeleted = ''T'' WHERE LocalClientId = @LocalClientId', 0, 1),
(1337, 'LocalClient_UpdLocalClient',
 'UPDATE LocalClient SET FirstName = @FirstName, LastName = @LastName, PhoneNumber = @PhoneNumber, StreetNo = @StreetNo,
         StreetName = @StreetName, CityId = @AreaName::varchar::integer, CountryName = @CountryName, PostalCode = @PostalCode, Email = @Email
  WHERE LocalClientId = @LocalClientId', 0, 10),
-- DlClientAction.
(1359, 'ClientAction_LoadClientActions',
 'SELECT a.ClientActionId AS "ClientActionId", a.SystemCode AS "SystemCode", a.GroupSystemCode AS "GroupSystemCode",
         d.OptionDesc AS "OptionDesc", d.StatusDesc AS "StatusDesc"
  FROM ClientAction a JOIN ClientActionDesc d ON d.ClientActionId = a.ClientActionId
   AND d.LanguageId = (SELECT d2.LanguageId FROM ClientActionDesc d2 WHERE d2.ClientActionId = a.ClientActionId
                       ORDER BY (d2.LanguageId = @LanguageId) DESC, (d2.LanguageId = 1043) DESC, d2.LanguageId LIMIT 1)
  WHERE a.IsDeleted = ''F'' ORDER BY a.ClientActionId', 0, 1),
-- DlArea (QryStoreMan).
(6001, 'Area_LoadById',
 'SELECT AreaId AS "AreaId", AreaTypeId AS "AreaTypeId", AreaName AS "AreaName", ParentAreaId AS "ParentAreaId",
         IPUCountryCode AS "IPUCountryCode", IsDeleted AS "IsDeleted" FROM Area WHERE AreaId = @AreaId', 0, 1),
(6002, 'Area_LoadAreaIdByName',
 'SELECT AreaId AS "AreaId" FROM Area WHERE lower(AreaName) = lower(@AreaName) ORDER BY IsDeleted, AreaId LIMIT 1', 0, 1),
(6003, 'Area_GetAreaDS',
 'SELECT AreaId AS "AreaId", AreaName AS "AreaName", IPUCountryCode AS "IPUCountryCode" FROM Area
  WHERE IsDeleted = ''F'' OR @IncludeDeleteds::varchar = ''T'' ORDER BY AreaName', 0, 1),
-- DlCountry.
(6801, 'Country_LoadById',
 'SELECT IPUCountryCode AS "IPUCountryCode", CountryName AS "CountryName", ISO3166A3 AS "ISO3166A3", ISO3166UN AS "ISO3166UN",
         IsDeleted AS "IsDeleted" FROM Country WHERE IPUCountryCode = @IPUCountryCode', 0, 1);
