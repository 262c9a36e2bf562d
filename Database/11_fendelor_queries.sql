-- The statements that StoreMan's start, logon, menus and settings run (LORROLIO framework,
-- Fendelor, StoreManApp.BusinessLayer and StoreManApp.DataLayer for roles, store and business options). Tables: 10_fendelor_schema.sql.

-- 6104 (DlStore.GetCurrentStoreId): the current store, named by the OESI_Param row 'StoreId'.
CREATE FUNCTION GetCurrentStoreIdFromParam(OUT CurrentStoreId integer) AS $$
    SELECT (SELECT ParamValue FROM OESI_Param WHERE ParamName = 'StoreId')::integer
$$ LANGUAGE sql;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- Program compatibility (splash, StoreManCmd's version check; Scan2Bo asks with its ProgramName).
(1008, 'ProgramCompatibility_SqlVersion',
 'SELECT ''9.0.1399'' AS "MinVersion", split_part(current_setting(''server_version''), '' '', 1) AS "CurrentVersion", '''' AS "CurrentSP"', 0, 0),
(1009, 'ProgramCompatibility_DbVersion', 'SELECT DbVersion FROM DbVersion', 0, 0),
(1010, 'ProgramCompatibility_IsDown',
 'SELECT IsDown, DownMessage FROM SystemDown WHERE LanguageId = @LanguageId', 0, 1),
(1011, 'ProgramCompatibility_CompatibleVersions',
 'SELECT DbVersion FROM ProgramCompatibility
  WHERE AppVersion = split_part(@AppVersion, ''+'', 1) AND coalesce(ProgramName, '''') = coalesce(@ProgramName::varchar, '''')
  ORDER BY DbVersion', 0, 2),
(1012, 'Language_LoadById',
 'SELECT LanguageId, Description, IsUILanguage FROM Language WHERE LanguageId = @LanguageId', 0, 1),
-- Logon and the SecurityCache: the functions of an employee's roles and extra functions, sorted.
(1013, 'Security_FunctionsForEmployee',
 'SELECT rf.FunctionId FROM BoJob j
    JOIN BoRole r ON r.RoleId = j.RoleId AND r.IsDeleted = ''F''
    JOIN BoRoleFunction rf ON rf.RoleId = j.RoleId AND rf.IsDeleted = ''F''
  WHERE j.EmployeeId = @EmployeeId
  UNION
  SELECT x.FunctionId FROM BoEmplFunctionExtra x WHERE x.EmployeeId = @EmployeeId
  ORDER BY 1', 0, 1),
(1014, 'Security_LoadByAccount',
 'SELECT EmployeeId, Password, LastName, FirstName, MsgLangId FROM BoEmployee
  WHERE lower(LogName) = lower(@Account) AND IsDeleted = ''F''', 0, 1),
-- User settings (EmployeeId -1: application settings).
(1015, 'AppSettingsUser_CheckEmployee',
 'SELECT EmployeeId FROM BoEmployee WHERE EmployeeId = @EmployeeId', 0, 1),
(1016, 'AppSettingsUser_StoreString',
 'INSERT INTO BoSettings (EmployeeId, SettingsGroupName, SettingsName, SettingsValueType, SettingsStringValue)
  VALUES (@EmployeeId, @SettingsGroupName, @SettingsName, ''S'', @waarde)
  ON CONFLICT (EmployeeId, SettingsGroupName, SettingsName)
  DO UPDATE SET SettingsValueType = ''S'', SettingsIntValue = NULL, SettingsStringValue = EXCLUDED.SettingsStringValue', 0, 4),
(1017, 'AppSettingsUser_StoreInt',
 'INSERT INTO BoSettings (EmployeeId, SettingsGroupName, SettingsName, SettingsValueType, SettingsIntValue)
  VALUES (@EmployeeId, @SettingsGroupName, @SettingsName, ''I'', @waarde)
  ON CONFLICT (EmployeeId, SettingsGroupName, SettingsName)
  DO UPDATE SET SettingsValueType = ''I'', SettingsIntValue = EXCLUDED.SettingsIntValue, SettingsStringValue = NULL', 0, 4),
(1018, 'AppSettingsUser_Retrieve',
 'SELECT SettingsValueType, SettingsIntValue, SettingsStringValue FROM BoSettings
  WHERE EmployeeId = @EmployeeId AND SettingsGroupName = @SettingsGroupName AND SettingsName = @SettingsName', 0, 3),
-- Users: read and written back through SqlCommandBuilder (one table, key included).
(1019, 'Security_Users',
 'SELECT EmployeeId, LastName, FirstName, LogName, Password, MsgLangId FROM BoEmployee
  WHERE IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY EmployeeId', 0, 2),
-- Functions and function groups, in the user's language.
(1020, 'Func_LoadById',
 'SELECT f.FunctionGroupId, d.StrValue FROM BoFunction f
    LEFT JOIN BoFunctionDesc d ON d.FunctionId = f.FunctionId AND d.LanguageId = @LanguageId
  WHERE f.FunctionId = @FunctionId', 0, 2),
(1021, 'Func_GetAll',
 'SELECT f.FunctionId, f.FunctionGroupId, d.StrValue FROM BoFunction f
    LEFT JOIN BoFunctionDesc d ON d.FunctionId = f.FunctionId AND d.LanguageId = @LanguageId
  ORDER BY f.FunctionId', 0, 1),
(1022, 'Func_GetChildFunctions',
 'SELECT f.FunctionId, d.StrValue FROM BoFunction f
    LEFT JOIN BoFunctionDesc d ON d.FunctionId = f.FunctionId AND d.LanguageId = @LanguageId
  WHERE f.FunctionGroupId = @FunctionGroupId ORDER BY f.FunctionId', 0, 2),
(1023, 'Func_Descriptions', 'SELECT FunctionId, LanguageId, StrValue FROM BoFunctionDesc', 0, 0),
(1024, 'Job_EmployeeRoles',
 'SELECT EmployeeId, RoleId FROM BoJob WHERE EmployeeId = @EmpId ORDER BY RoleId', 0, 1),
(1025, 'FuncGrp_LoadById',
 'SELECT g.FunctionGroupParentId, d.StrValue FROM FunctionGroup g
    LEFT JOIN FunctionGroupDesc d ON d.FunctionGroupId = g.FunctionGroupId AND d.LanguageId = @LanguageId
  WHERE g.FunctionGroupId = @FunctionGroupId', 0, 2),
(1026, 'FuncGrp_GetChildGroups',
 'SELECT g.FunctionGroupId, g.FunctionGroupParentId, d.StrValue FROM FunctionGroup g
    LEFT JOIN FunctionGroupDesc d ON d.FunctionGroupId = g.FunctionGroupId AND d.LanguageId = @LanguageId
  WHERE g.FunctionGroupParentId = @FunctionGroupParentId ORDER BY g.FunctionGroupId', 0, 2),
(1027, 'FuncGrp_GetAll',
 'SELECT g.FunctionGroupId, g.FunctionGroupParentId, d.StrValue FROM FunctionGroup g
    LEFT JOIN FunctionGroupDesc d ON d.FunctionGroupId = g.FunctionGroupId AND d.LanguageId = @LanguageId
  ORDER BY g.FunctionGroupId', 0, 1),
(1028, 'Job_IsRoleManagementAllowed',
 'SELECT coalesce((SELECT BusOptionValue FROM BusOption WHERE BusOptionSystemCode = ''RoleManagementAllowed''), ''T'') AS "RoleManagementAllowed"', 0, 0),
(1029, 'ExFunc_EmployeeFunctions',
 'SELECT EmployeeId, FunctionId FROM BoEmplFunctionExtra WHERE EmployeeId = @EmpId ORDER BY FunctionId', 0, 1),
-- Roles (StoreManApp.BusinessLayer BlRole, BlRoleFunc) and the language list (BlLanguages).
(1030, 'Role_GetRoles',
 'SELECT r.RoleId, d.StrValue FROM BoRole r
    LEFT JOIN BoRoleDesc d ON d.RoleId = r.RoleId AND d.LanguageId = @LanguageId
  WHERE r.IsDeleted = ''F'' ORDER BY r.RoleId', 0, 1),
(1031, 'Role_GetDescTalen',
 'SELECT @RoleId::integer AS "RoleId", l.LanguageId, @LanguageId::integer AS "TranslationLanguageId", l.Description AS "LanguageDesc",
    d.StrValue FROM Language l
    LEFT JOIN BoRoleDesc d ON d.LanguageId = l.LanguageId AND d.RoleId = @RoleId
  WHERE l.IsUILanguage = ''T'' OR d.RoleId IS NOT NULL
  ORDER BY l.LanguageId <> @LanguageId, l.LanguageId', 0, 2),
(1032, 'Role_GetDescs',
 'SELECT RoleId, LanguageId, StrValue FROM BoRoleDesc WHERE RoleId = @RoleId', 0, 1),
(1033, 'Role_GetIds', 'SELECT RoleId FROM BoRole ORDER BY RoleId;', 0, 0), -- ';': Mono appends " SET FMTONLY OFF" to a schema query
(1034, 'RoleFunc_GetRoleFunctions',
 'SELECT FunctionId, RoleId, IsDeleted FROM BoRoleFunction WHERE RoleId = @RoleId ORDER BY FunctionId', 0, 1),
(1035, 'Languages_GetList',
 'SELECT LanguageId, Description AS "LanguageDesc" FROM Language WHERE IsUILanguage = ''T''
  ORDER BY LanguageId <> @LanguageId, LanguageId', 0, 1),
-- CodeGenForm (LORROLIO.Support): the columns of a table, key columns marked, types in SQL Server's names.
(1114, 'CodeGen_TableColumns',
 'SELECT c.column_name AS "COLUMN_NAME", CASE WHEN k.column_name IS NULL THEN '''' ELSE ''KEY'' END AS "PRIMKEY",
         CASE c.data_type WHEN ''integer'' THEN ''int'' WHEN ''character varying'' THEN ''varchar'' WHEN ''character'' THEN ''char''
           WHEN ''timestamp without time zone'' THEN ''datetime'' WHEN ''numeric'' THEN ''decimal'' WHEN ''boolean'' THEN ''bit''
           WHEN ''bytea'' THEN ''image'' WHEN ''double precision'' THEN ''float'' ELSE c.data_type END AS "DATA_TYPE"
  FROM information_schema.columns c
    LEFT JOIN (SELECT u.column_name FROM information_schema.table_constraints t
                 JOIN information_schema.key_column_usage u ON u.constraint_name = t.constraint_name AND u.table_name = t.table_name
               WHERE t.constraint_type = ''PRIMARY KEY'' AND t.table_name = lower(@tablename)) k ON k.column_name = c.column_name
  WHERE c.table_name = lower(@tablename) AND c.table_schema = current_schema()
  ORDER BY c.ordinal_position', 0, 1),
-- Licences for an application code (none are stored: see 10_fendelor_schema.sql).
(1196, 'Licenses_ForApplication',
 'SELECT LicenceKey, ApplicationCode, ModuleCode, ComputerSID, StoreIdReserved, StoreId, Info, OesiRowVersion,
         ComputerName, OesiIsCompleted, OesiParentCompleted, IsDeleted, KeyId
  FROM SI_Licenses WHERE ApplicationCode = @ApplicationCode AND IsDeleted = ''F''', 0, 1),
(1313, 'Security_UpdateUser',
 'UPDATE BoEmployee SET MsgLangId = @MsgLangId, LastName = @LastName, FirstName = @FirstName,
         LogName = @LogName, Password = @PassWord
  WHERE EmployeeId = @EmployeeId', 0, 7),
-- Window state.
(1400, 'Form_LoadById', 'SELECT FormId, FormName, FormSubName FROM Form WHERE FormId = @FormId', 0, 1),
(1401, 'Form_LoadByName',
 'SELECT FormId, FormName, FormSubName FROM Form WHERE FormName = @FormName AND FormSubName = coalesce(@FormSubName, '''')', 0, 2),
(1402, 'FormGrid_LoadById', 'SELECT FormGridId, FormId, FormGridName FROM FormGrid WHERE FormGridId = @FormGridId', 0, 1),
(1403, 'FormGrid_LoadByFormGrid',
 'SELECT FormGridId, FormId, FormGridName FROM FormGrid WHERE FormId = @FormId AND FormGridName = @FormGridName', 0, 2),
(1404, 'FormGridColumn_LoadById',
 'SELECT FormGridColumnId, FormGridId, FormColumnName FROM FormGridColumn WHERE FormGridColumnId = @FormGridColumnId', 0, 1),
(1405, 'FormGridColumn_LoadByName',
 'SELECT FormGridColumnId, FormGridId, FormColumnName FROM FormGridColumn
  WHERE FormGridId = @FormGridId AND FormColumnName = @FormColumnName', 0, 2),
(1406, 'FormState_LoadById',
 'SELECT FormId, FormEmployeeId, FormPropertyName, FormPropertyValue FROM FormState
  WHERE FormId = @FormId AND FormEmployeeId = @EmployeeId AND FormPropertyName = @FormPropertyName', 0, 3),
(1407, 'FormState_Store',
 'INSERT INTO FormState (FormId, FormEmployeeId, FormPropertyName, FormPropertyValue)
  VALUES (@FormId, @EmployeeId, @FormPropertyName, @FormPropertyValue)
  ON CONFLICT (FormId, FormEmployeeId, FormPropertyName) DO UPDATE SET FormPropertyValue = EXCLUDED.FormPropertyValue', 0, 4),
(1408, 'FormState_StoreByName',
 'INSERT INTO Form (FormName, FormSubName) VALUES (@FormName, coalesce(@FormSubName, '''')) ON CONFLICT DO NOTHING;
  INSERT INTO FormState (FormId, FormEmployeeId, FormPropertyName, FormPropertyValue)
  SELECT FormId, @EmployeeId, @FormPropertyName, @FormPropertyValue FROM Form
  WHERE FormName = @FormName AND FormSubName = coalesce(@FormSubName, '''')
  ON CONFLICT (FormId, FormEmployeeId, FormPropertyName) DO UPDATE SET FormPropertyValue = EXCLUDED.FormPropertyValue', 0, 5),
(1409, 'FormState_ResetFormForEmployee',
 'DELETE FROM FormState WHERE FormId = @FormId AND FormEmployeeId = @EmployeeId;
  DELETE FROM FormGridState WHERE FormGridEmployeeId = @EmployeeId
    AND FormGridId IN (SELECT FormGridId FROM FormGrid WHERE FormId = @FormId);
  DELETE FROM FormGridColumnState WHERE FormGridColumnEmployeeId = @EmployeeId
    AND FormGridColumnId IN (SELECT c.FormGridColumnId FROM FormGridColumn c JOIN FormGrid g ON g.FormGridId = c.FormGridId WHERE g.FormId = @FormId)', 0, 2),
(1410, 'FormGridColumnState_LoadById',
 'SELECT FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName, FormGridColumnPropertyValue FROM FormGridColumnState
  WHERE FormGridColumnId = @FormGridColumnId AND FormGridColumnEmployeeId = @EmployeeId AND FormGridColumnPropertyName = @FormPropertyName', 0, 3),
(1411, 'FormGridColumnState_ForColumn',
 'SELECT FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName, FormGridColumnPropertyValue FROM FormGridColumnState
  WHERE FormGridColumnId = @FormGridColumnId AND FormGridColumnEmployeeId = @EmployeeId', 0, 2),
(1412, 'FormState_ResetAllFormsForEmployee',
 'DELETE FROM FormState WHERE FormEmployeeId = @EmployeeId;
  DELETE FROM FormGridState WHERE FormGridEmployeeId = @EmployeeId;
  DELETE FROM FormGridColumnState WHERE FormGridColumnEmployeeId = @EmployeeId', 0, 1),
(1413, 'FormState_ResetAll',
 'DELETE FROM FormState; DELETE FROM FormGridState; DELETE FROM FormGridColumnState', 0, 0),
(1414, 'FormGridState_LoadByName',
 'SELECT g.FormGridId, s.FormGridPropertyValue FROM Form f
    JOIN FormGrid g ON g.FormId = f.FormId
    JOIN FormGridState s ON s.FormGridId = g.FormGridId
  WHERE f.FormName = @FormName AND f.FormSubName = coalesce(@FormSubName, '''') AND g.FormGridName = @FormGridName
    AND s.FormGridEmployeeId = @EmployeeId AND s.FormGridPropertyName = @FormPropertyName', 0, 5),
(1415, 'FormGridState_Store',
 'INSERT INTO Form (FormName, FormSubName) VALUES (@FormName, coalesce(@FormSubName, '''')) ON CONFLICT DO NOTHING;
  INSERT INTO FormGrid (FormId, FormGridName)
  SELECT FormId, @FormGridName FROM Form WHERE FormName = @FormName AND FormSubName = coalesce(@FormSubName, '''')
  ON CONFLICT DO NOTHING;
  INSERT INTO FormGridState (FormGridId, FormGridEmployeeId, FormGridPropertyName, FormGridPropertyValue)
  SELECT g.FormGridId, @EmployeeId, @FormPropertyName, @FormPropertyValue FROM Form f JOIN FormGrid g ON g.FormId = f.FormId
  WHERE f.FormName = @FormName AND f.FormSubName = coalesce(@FormSubName, '''') AND g.FormGridName = @FormGridName
  ON CONFLICT (FormGridId, FormGridEmployeeId, FormGridPropertyName) DO UPDATE SET FormGridPropertyValue = EXCLUDED.FormGridPropertyValue', 0, 6),
(1416, 'FormGridColumnState_Store',
 'INSERT INTO FormGridColumnState (FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName, FormGridColumnPropertyValue)
  VALUES (@FormGridColumnId, @EmployeeId, @FormPropertyName, @FormPropertyValue)
  ON CONFLICT (FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName)
  DO UPDATE SET FormGridColumnPropertyValue = EXCLUDED.FormGridColumnPropertyValue', 0, 4),
(1417, 'FormGridColumnState_StoreByName',
 'INSERT INTO Form (FormName, FormSubName) VALUES (@FormName, coalesce(@FormSubName, '''')) ON CONFLICT DO NOTHING;
  INSERT INTO FormGrid (FormId, FormGridName)
  SELECT FormId, @FormGridName FROM Form WHERE FormName = @FormName AND FormSubName = coalesce(@FormSubName, '''')
  ON CONFLICT DO NOTHING;
  INSERT INTO FormGridColumn (FormGridId, FormColumnName)
  SELECT g.FormGridId, @FormGridColumnName FROM Form f JOIN FormGrid g ON g.FormId = f.FormId
  WHERE f.FormName = @FormName AND f.FormSubName = coalesce(@FormSubName, '''') AND g.FormGridName = @FormGridName
  ON CONFLICT DO NOTHING;
  INSERT INTO FormGridColumnState (FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName, FormGridColumnPropertyValue)
  SELECT c.FormGridColumnId, @EmployeeId, @FormPropertyName, @FormPropertyValue
  FROM Form f JOIN FormGrid g ON g.FormId = f.FormId JOIN FormGridColumn c ON c.FormGridId = g.FormGridId
  WHERE f.FormName = @FormName AND f.FormSubName = coalesce(@FormSubName, '''') AND g.FormGridName = @FormGridName
    AND c.FormColumnName = @FormGridColumnName
  ON CONFLICT (FormGridColumnId, FormGridColumnEmployeeId, FormGridColumnPropertyName)
  DO UPDATE SET FormGridColumnPropertyValue = EXCLUDED.FormGridColumnPropertyValue', 0, 7),
-- Parameters (OESI_Param).
(1504, 'OesiParam_UpdValue',
 'UPDATE OESI_Param SET ParamValue = @ParamValue, LastChanged = LOCALTIMESTAMP WHERE ParamName = @ParamName', 0, 2),
(1505, 'OesiParam_LoadById',
 'SELECT ParamName, DataType, IsSystem, DefaultValue, ParamValue, PossibleValues, OesiParamDesc, LastChanged
  FROM OESI_Param WHERE ParamName = @ParamName', 0, 1),
-- Business options.
(1509, 'BusOption_LoadById',
 'SELECT BusOptionId, BusOptionSystemCode, BusOptionValue, BusValueType, NULL::varchar AS "BusOptionDescr", BusOptionDefaultValue, IsDeleted
  FROM BusOption WHERE BusOptionId = @BusOptionId', 0, 1),
(1510, 'BusOption_LoadByIdWithDescr',
 'SELECT b.BusOptionId, b.BusOptionSystemCode, b.BusOptionValue, b.BusValueType, d.BusOptionDescr, b.BusOptionDefaultValue, b.IsDeleted
  FROM BusOption b LEFT JOIN BusOptionDesc d ON d.BusOptionId = b.BusOptionId AND d.LanguageId = @LanguageId
  WHERE b.BusOptionId = @BusOptionId', 0, 2),
(1511, 'BusOption_LoadBySystemCode',
 'SELECT BusOptionId, BusOptionSystemCode, BusOptionValue, BusValueType, NULL::varchar AS "BusOptionDescr", BusOptionDefaultValue, IsDeleted
  FROM BusOption WHERE BusOptionSystemCode = @BusOptionSystemCode', 0, 1),
(1512, 'BusOption_LoadBySystemCodeWithDescr',
 'SELECT b.BusOptionId, b.BusOptionSystemCode, b.BusOptionValue, b.BusValueType, d.BusOptionDescr, b.BusOptionDefaultValue, b.IsDeleted
  FROM BusOption b LEFT JOIN BusOptionDesc d ON d.BusOptionId = b.BusOptionId AND d.LanguageId = @LanguageId
  WHERE b.BusOptionSystemCode = @BusOptionSystemCode', 0, 2),
(1513, 'BusOption_LoadAllWithDescr',
 'SELECT b.BusOptionId, b.BusOptionSystemCode, b.BusValueType, coalesce(d.BusOptionDescr, b.BusOptionSystemCode) AS "BusOptionDescr",
         b.BusOptionValue, b.Indent, b.Sequence
  FROM BusOption b LEFT JOIN BusOptionDesc d ON d.BusOptionId = b.BusOptionId AND d.LanguageId = @LanguageId
  WHERE b.IsDeleted = ''F'' ORDER BY b.Sequence', 0, 1),
(1515, 'BusOption_UpdateValueById',
 'UPDATE BusOption SET BusOptionValue = @BusOptionValue WHERE BusOptionId = @BusOptionId', 0, 2),
-- Stores and the current store.
(6101, 'Store_LoadById',
 'SELECT StoreId, StoreNumber, StoreName, StoreEmailAddress, IsDeleted, BlockedForShipment FROM Store WHERE StoreId = @StoreId', 0, 1),
(6102, 'Store_LoadByNumber',
 'SELECT StoreId, StoreNumber, StoreName, StoreEmailAddress, IsDeleted, BlockedForShipment FROM Store
  WHERE StoreNumber = @StoreNumber AND (IsDeleted = ''F'' OR @IncludeDeleteds = ''T'')', 0, 2),
(6103, 'Store_Filialen',
 'SELECT StoreId, StoreNumber, StoreName, IsDeleted FROM Store
  WHERE IsDeleted = ''F'' OR @IncludeDeleteds = ''T'' ORDER BY StoreNumber', 0, 1),
(6104, 'Store_GetCurrentStoreIdFromParam', 'GetCurrentStoreIdFromParam', 2, 1),
(6112, 'BusOptionDesc_LoadById',
 'SELECT BusOptionId, LanguageId, BusOptionDescr, BusOptionDescId, IsDeleted FROM BusOptionDesc
  WHERE BusOptionId = @BusOptionId AND LanguageId = @LanguageId', 0, 2);
