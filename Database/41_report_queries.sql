-- Report centre (Fendelor ReportCenterForm, StoreManApp.PresentationLayer AutoReport*/FormLinePrintPreview): report groups,
-- reports, their selection criteria and parameters. Tables: 40_screens_schema.sql.
-- A text is taken in the asked language, else in Dutch (1043), else in any language.

CREATE FUNCTION RepGroupText(p_GroupId integer, p_LangId integer) RETURNS varchar AS $$
    SELECT StrValue FROM BoRepGroupDesc WHERE GroupId = p_GroupId
    ORDER BY (MsgLangId = p_LangId) DESC, (MsgLangId = 1043) DESC, MsgLangId LIMIT 1
$$ LANGUAGE sql STABLE;

CREATE FUNCTION RepDefText(p_ReportId integer, p_LangId integer, OUT StrValue varchar, OUT DescLong varchar) AS $$
    SELECT StrValue, DescLong FROM BoRepDefDesc WHERE ReportId = p_ReportId
    ORDER BY (MsgLangId = p_LangId) DESC, (MsgLangId = 1043) DESC, MsgLangId LIMIT 1
$$ LANGUAGE sql STABLE;

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1104, 'Report_LoadById',
 'SELECT r.ReportCode, r.ReportId, r.ReportFileName, r.ReportFunctionId, r.GroupId, r.ReportSelCritModule, r.ReportSelCritOptie,
         r.ReportSelCritCode, r.ReportDisplaySeq, t.StrValue, t.DescLong, r.RepTypeCode
  FROM BoRepDef r LEFT JOIN LATERAL RepDefText(r.ReportId, @MsgLangId) t ON true
  WHERE r.ReportId = @ReportId', 0, 2),
(1105, 'Report_LoadReportsOfGroup',
 'SELECT r.ReportId, r.ReportCode, r.ReportFileName, r.ReportFunctionId, r.GroupId, r.ReportSelCritModule, r.ReportSelCritOptie,
         r.ReportSelCritCode, r.ReportDisplaySeq, t.StrValue, t.DescLong, r.RepTypeCode
  FROM BoRepDef r LEFT JOIN LATERAL RepDefText(r.ReportId, @MsgLangId) t ON true
  WHERE r.IsDeleted = ''F'' AND r.GroupId IS NOT DISTINCT FROM @GroupId::integer
  ORDER BY r.ReportDisplaySeq, r.ReportId', 0, 2),
(1106, 'Report_LoadSelCrit',
 'SELECT ReportId, SelCritSequence, SelCritStrPart FROM BoRepSelCrit WHERE ReportId = @ReportId ORDER BY SelCritSequence', 0, 1),
(1107, 'Report_LoadRepParam',
 'SELECT ReportId, ParamSequence, ParamName, ParamValue FROM BoRepParam WHERE ReportId = @ReportId ORDER BY ParamSequence', 0, 1),
(1157, 'Report_LoadByCode',
 'SELECT r.ReportCode, r.ReportId, r.ReportFileName, r.ReportFunctionId, r.GroupId, r.ReportSelCritModule, r.ReportSelCritOptie,
         r.ReportSelCritCode, r.ReportDisplaySeq, t.StrValue, t.DescLong, r.RepTypeCode
  FROM BoRepDef r LEFT JOIN LATERAL RepDefText(r.ReportId, @MsgLangId) t ON true
  WHERE r.ReportCode = @ReportCode AND r.IsDeleted = ''F''', 0, 2),
-- DlRepGroup (FDlQuery.LoadById / LoadChildrenOf; @GroupId NULL = the top groups).
(6651, 'RepGroup_LoadById',
 'SELECT g.GroupId, g.ScreenCode, g.FunctionId, g.ParentGroupId, @LanguageId::integer AS MsgLangId,
         RepGroupText(g.GroupId, @LanguageId) AS StrValue
  FROM BoRepGroup g WHERE g.GroupId = @GroupId', 0, 2),
(6652, 'RepGroup_LoadChildrenOf',
 'SELECT g.GroupId, g.ScreenCode, g.FunctionId, g.ParentGroupId, @LanguageId::integer AS MsgLangId,
         RepGroupText(g.GroupId, @LanguageId) AS StrValue
  FROM BoRepGroup g
  WHERE g.IsDeleted = ''F'' AND g.ParentGroupId IS NOT DISTINCT FROM @GroupId::integer
  ORDER BY g.DisplaySeq, g.GroupId', 0, 2);

-- Line-printer reports (RepTypeCode 'LP'): BoRepDef.ReportFileName holds one of these ids; each
-- row's first column is one printed line. Ids 8000-8099.
INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
-- LPEmployees (report centre, no parameters): the users.
(8001, 'LP_Employees',
 'SELECT line FROM (
    SELECT 0 AS k, rpad(''Nr'', 6) || rpad(''Aanmeldnaam'', 16) || ''Naam'' AS line
    UNION ALL SELECT 1, repeat(''-'', 50)
    UNION ALL SELECT 2 + EmployeeId, rpad(EmployeeId::text, 6) || rpad(LogName, 16) || trim(coalesce(FirstName, '''') || '' '' || coalesce(LastName, ''''))
    FROM BoEmployee WHERE IsDeleted = ''F'') x ORDER BY k', 0, 0);
