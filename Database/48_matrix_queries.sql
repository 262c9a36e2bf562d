-- The size x colour matrix (EnterByMatrix, EnterByMatrixWithTab, GrdReceiptViaModelMatrix; used
-- by receipts, shipments and transfer requests): the char type of an item at a Sequence
-- (1 = size, the matrix columns; 2 = colour, the tabs), and the item's char types in Sequence
-- order with their texts (EnterByMatrix skips the first, the size, and titles its fixed columns
-- with the others).

INSERT INTO XQueryMap (XQueryId, XQueryName, XQueryStatement, XQueryStatementType, XQueryNumParam) VALUES
(1122, 'ItemCharType_GetCharTypeOfSequence',
 'SELECT c.ItemId, c.CharTypeId, c.Sequence, c.IsDeleted FROM ItemCharType c
  WHERE c.ItemId = @ItemId AND c.Sequence = @Sequence AND c.IsDeleted = ''F''', 0, 2),
(1123, 'ItemCharType_GetItemCharTypesByItemLanguage',
 'SELECT c.ItemId, c.CharTypeId, c.Sequence, coalesce(CharTypeText(c.CharTypeId, @LanguageId), '''') AS CharTypeDesc
  FROM ItemCharType c WHERE c.ItemId = @ItemId AND c.IsDeleted = ''F'' ORDER BY c.Sequence', 0, 2);
