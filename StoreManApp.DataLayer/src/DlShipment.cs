/*
 * Reads and writes shipment data in SQL Server for a Windows Forms application: headers, rows,
 * trackable serials, status history and matrix amounts. Each query method gets a numbered
 * statement from QueryManager and adds typed SqlParameters to its command. It then runs the
 * command by filling a DataSet, draining a reader or calling ExecuteNonQuery, reads any output
 * parameters, and calls QueryManager.Dispose on its normal path. The object holds state in only
 * three fields: LoadById fills them and IsIsTrackableShipped overwrites the UI number. Every other
 * method works only from its arguments, and several map sentinel values such as -1, "*" or null to
 * DBNull.
 */
namespace StoreManApp.DataLayer
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using LORROLIO.Support.DataLayer;
	using LORROLIO.Support;
	using static LORROLIO.Support.DataLayer.QueryManager.XQueryManager;

	/// <summary>
	/// Single data-access object for shipments; apart from LoadById and IsIsTrackableShipped, its
	/// methods can be called on any instance, because they take everything they need as arguments.
	/// </summary>
	public class DlShipment : DataObjectBaseForms
	{
		/// <summary>
		/// Key used by LoadById as its input and overwritten by it; -1 means no shipment is loaded.
		/// </summary>
		private int shipmentId;
		/// <summary>
		/// Numeric shipment number from the loaded row; -1 when not loaded or when the column is
		/// NULL.
		/// </summary>
		private int shipmentNr;
		/// <summary>
		/// Display form of the shipment number; null when not loaded or NULL, and also replaced by
		/// the result of IsIsTrackableShipped.
		/// </summary>
		private string sUIShipmentNr;
	
		/// <summary>
		/// Starts in the same empty state that LoadById restores when no row is found, so
		/// -1/-1/null always means "nothing loaded".
		/// </summary>
		public DlShipment()
		{
			shipmentId = -1;
			shipmentNr = -1;
			sUIShipmentNr = null;
		}


		public int ShipmentId
		{
			get
			{
				return shipmentId;
			}
			set
			{
				shipmentId = value;
			}
		}

		public int ShipmentNr
		{
			get
			{
				return shipmentNr;
			}
			set
			{
				shipmentNr = value;
			}
		}

		/// <summary>
		/// Besides LoadById, IsIsTrackableShipped writes this property, so its value depends on
		/// whichever of the two ran last.
		/// </summary>
		public string UIShipmentNr
		{
			get
			{
				return sUIShipmentNr;
			}
			set
			{
				sUIShipmentNr = value;
			}
		}

		/// <summary>
		/// Loads the shipment whose id is in the shipmentId field and returns true if a row came
		/// back. On false, all three fields are reset to their empty values, so a failed load never
		/// leaves stale data from an earlier one.
		/// </summary>
		public bool LoadById()
		{
			bool blnResult = true;
			
			// The adapter-free pattern used here creates parameters on the statement's own
			// command, so they must be added before ExecuteReader runs.
			XQueryStatement myStatement = QueryManager.GetStatement(6708);

			SqlParameter prmShipmentId = myStatement.m_XQueryCommand.CreateParameter();
			prmShipmentId.ParameterName = "@ShipmentId";
			prmShipmentId.SqlDbType = SqlDbType.Int;
			prmShipmentId.Value = shipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prmShipmentId);

			// Only the first row is read; any further rows the statement returns are ignored.
			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			if (myReader.Read())
			{
				// Each column is checked for DBNull before the cast, because casting DBNull to int
				// or string would throw; NULL columns map to the same sentinels the constructor
				// uses.
				if (myReader.IsDBNull(myReader.GetOrdinal("ShipmentId")))
				{
					shipmentId = -1;
				}
				else
				{
					shipmentId = (int) myReader["ShipmentId"];
				}
				if (myReader.IsDBNull(myReader.GetOrdinal("ShipmentNr")))
				{
					shipmentNr = -1;
				}
				else
				{
					shipmentNr = (int) myReader["ShipmentNr"];
				}
				if (myReader.IsDBNull(myReader.GetOrdinal("UIShipmentNr")))
				{
					sUIShipmentNr = null;
				}
				else
				{
					sUIShipmentNr = (string) myReader["UIShipmentNr"];
				}
				blnResult = true;
			}
			else
			{
				// No matching row: the fields go back to the constructor's sentinels, including
				// shipmentId, so a second LoadById call would query with -1.
				shipmentId = -1;
				shipmentNr = -1;
				sUIShipmentNr = null;
				blnResult = false;
			}
			// The reader is closed before QueryManager.Dispose so the command's connection is no
			// longer in use by an open reader.
			myReader.Close();
			QueryManager.Dispose();
			return blnResult;
		}

		public DataSet GetShipmentNrs(string InternExtern)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1238);
			DataSet myDataSet;
			// The adapter keeps a reference to this command object, so parameters added after it
			// is built are still part of the query that Fill runs.
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter prmIntExt = myStatement.m_XQueryCommand.CreateParameter();
			prmIntExt.ParameterName = "@IntExt";
			prmIntExt.SqlDbType = SqlDbType.VarChar;
			prmIntExt.Value = InternExtern;
			myStatement.m_XQueryCommand.Parameters.Add(prmIntExt);

			// The builder attaches itself to the adapter to generate insert, update and delete
			// commands; its instance is not kept.
			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			// Callers find the result through this table name, so renaming it changes what they
			// must look up.
			myDataSet.DataSetName = "ShipmentNrs";
			myAdapter.Fill(myDataSet, "ShipmentNrs");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Same shape as GetShipmentNrs but with another statement; the result table is named
		/// "IntOrderNrs" rather than "ShipmentNrs".
		/// </summary>
		public DataSet GetInternalNrs(string InternExtern)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1239);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter prmIntExt = myStatement.m_XQueryCommand.CreateParameter();
			prmIntExt.ParameterName = "@IntExt";
			prmIntExt.SqlDbType = SqlDbType.VarChar;
			prmIntExt.Value = InternExtern;
			myStatement.m_XQueryCommand.Parameters.Add(prmIntExt);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "IntOrderNrs";
			myAdapter.Fill(myDataSet, "IntOrderNrs");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}


		/// <summary>
		/// Searches internal shipments by criteria. It shares its statement with
		/// GetIntShipmentByShipmentId; the two differ only in which parameters carry values, so
		/// both must send the same set of parameter names.
		/// </summary>
		public DataSet GetIntShipmentsByCriteria(DlShipmentCrit crits)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1237);
			DataSet myDataSet;
			SqlDataAdapter myAdapter;

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			// DBNull here means "no id filter"; GetIntShipmentByShipmentId does the reverse,
			// sending an id and nulling every criterion.
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			// Criteria parameters are appended after @ShipmentId, giving the same order as in
			// GetIntShipmentByShipmentId.
			this.VulCriteriaParms(myStatement, crits);

			// Here the adapter is built only after all parameters exist; either order works
			// because the adapter shares the command object.
			myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "IntShipment";
			myAdapter.Fill(myDataSet, "IntShipment");
			myAdapter.Dispose();

			QueryManager.Dispose();
			return myDataSet;
		}

		/// <summary>
		/// Adds the seven criteria parameters from a DlShipmentCrit, turning each field's "no
		/// filter" sentinel into DBNull. Its parameter names must stay in step with VulNullParms,
		/// since both feed the same statement.
		/// </summary>
		private void VulCriteriaParms(XQueryStatement myStatement, DlShipmentCrit crits)
		{
			SqlParameter prm;

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@StatusGroupCode";
			prm.SqlDbType = SqlDbType.VarChar;
			// StatusGroupCode, FromDate and ToDate have no sentinel and are sent exactly as the
			// criteria object holds them.
			prm.Value = crits.StatusGroupCode;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@FromDate";
			prm.SqlDbType = SqlDbType.DateTime;
			prm.Value = crits.FromDate;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ToDate";
			prm.SqlDbType = SqlDbType.DateTime;
			prm.Value = crits.ToDate;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InternalNr";
			prm.SqlDbType = SqlDbType.VarChar;
			// "*" means any internal number, e.g. InternalNr "*", EmployeeId 42 and
			// TargetStoreCode "A1" send DBNull, 42 and "A1".
			if (crits.InternalNr == "*")
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = crits.InternalNr;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@EmployeeId";
			prm.SqlDbType = SqlDbType.Int;
			// -1 is the "any employee" sentinel for the int field, matching the -1 convention used
			// elsewhere in this class.
			if (crits.EmployeeId == -1)
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = crits.EmployeeId;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@TargetStoreCode";
			prm.SqlDbType = SqlDbType.VarChar;
			// Same "*" wildcard convention as @InternalNr; only an exact "*" is treated as
			// wildcard, so "" is sent as a real value.
			if (crits.TargetStoreCode == "*")
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = crits.TargetStoreCode;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ReceivingStoreCode";
			prm.SqlDbType = SqlDbType.VarChar;
			// Same "*" wildcard convention as the target store code.
			if (crits.ReceivingStoreCode == "*")
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = crits.ReceivingStoreCode;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@StatusSystemCode";
			prm.SqlDbType = SqlDbType.VarChar;
			// Unlike the store codes, this criterion uses null rather than "*" as its "no filter"
			// value.
			if (crits.StatusSystemCode == null)
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = crits.StatusSystemCode;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);
		}

		/// <summary>
		/// Fetches one internal shipment by id through the criteria search statement, with every
		/// criterion set to DBNull so only the id restricts the result.
		/// </summary>
		public DataSet GetIntShipmentByShipmentId(int ShipmentId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1237);
			DataSet myDataSet;
			// Built before the parameters are added; this works because the adapter shares the
			// command object.
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter prmShipmentId = myStatement.m_XQueryCommand.CreateParameter();
			prmShipmentId.ParameterName = "@ShipmentId";
			prmShipmentId.SqlDbType = SqlDbType.Int;
			prmShipmentId.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prmShipmentId);

			// Must follow the @ShipmentId parameter so the parameter list matches the one
			// GetIntShipmentsByCriteria builds.
			this.VulNullParms(myStatement);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "IntShipment";
			myAdapter.Fill(myDataSet, "IntShipment");
			myAdapter.Dispose();
			QueryManager.Dispose();
			return myDataSet;
		}

		/// <summary>
		/// Adds the same seven criteria parameters as VulCriteriaParms, all as DBNull. If a
		/// criterion is added to one method, it has to be added here too, or this statement call no
		/// longer gets the parameter set it takes.
		/// </summary>
		private void VulNullParms(XQueryStatement myStatement)
		{
			SqlParameter prm;

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@StatusGroupCode";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@FromDate";
			prm.SqlDbType = SqlDbType.DateTime;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ToDate";
			prm.SqlDbType = SqlDbType.DateTime;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InternalNr";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@EmployeeId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@TargetStoreCode";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ReceivingStoreCode";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@StatusSystemCode";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = System.DBNull.Value;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
		}

		public DataSet GetShipmentStatusList(int ShipmentId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1241);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@EntityId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@EntityTypeSystemCode";
			prm.SqlDbType = SqlDbType.VarChar;
			// The entity type is fixed, so this method can only query shipment statuses even
			// though the parameters are generic.
			prm.Value = "Shipment";
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "StatusList";
			myAdapter.Fill(myDataSet, "StatusList");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}	


		/// <summary>
		/// Status history for a shipment order, keyed by order id instead of the entity pair
		/// GetShipmentStatusList uses.
		/// </summary>
		public DataSet GetShipmentOrderStatusList(int ShipmentOrderId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1293);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentOrderId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentOrderId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			// Uses the same DataSet and table name as GetShipmentStatusList, so callers can treat
			// both results alike.
			myDataSet.DataSetName = "StatusList";
			myAdapter.Fill(myDataSet, "StatusList");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}	
		
		/// <summary>
		/// Changes an internal shipment's header fields. Only ShipmentOrderId has a sentinel; the
		/// other values, including a null InternalNr, go to the database unchanged.
		/// </summary>
		public void ChgIntShipment(int ShipmentId, int ShipmentOrderId, string InternalNr, DateTime ShipmentDate, int TargetStoreId, int ReceivingStoreId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1244);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentOrderId";
			prm.SqlDbType = SqlDbType.Int;
			// -1 means the shipment is not linked to an order and is sent as DBNull.
			if (ShipmentOrderId == -1)
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = ShipmentOrderId;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InternalNr";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = InternalNr;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentDate";
			prm.SqlDbType = SqlDbType.DateTime;
			prm.Value = ShipmentDate;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@TargetStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = TargetStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ReceivingStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ReceivingStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			// The statement is run through a reader whose single Read result is discarded; this
			// pattern recurs in every write method except CompleteShipment.
			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Sets a shipment's status by passing its system code as given; nothing is returned to the
		/// caller.
		/// </summary>
		public void ChgShipmentStatus(int ShipmentId, string StatusSystemCode)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1294);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@StatusSystemCode";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = StatusSystemCode;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		public int AddIntShipment(int ShipmentNr, string InternalNr, int SourceStoreId, DateTime ShipmentDate, int TargetStoreId, int ReceivingStoreId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1246);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentNr";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentNr;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InternalNr";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = InternalNr;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SourceStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = SourceStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentDate";
			prm.SqlDbType = SqlDbType.DateTime;
			prm.Value = ShipmentDate;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@TargetStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = TargetStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ReceivingStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ReceivingStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);			
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			// Output parameter with no value set; the statement fills it and it is read after the
			// reader closes.
			prm.Direction = ParameterDirection.Output;

			myStatement.m_XQueryCommand.Parameters.Add(prm);

			// SqlClient makes output parameter values available only after the reader is closed,
			// so the Close call must come before the value is read.
			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			// Converts through ToString and int.Parse; a DBNull output would turn into an empty
			// string, which int.Parse cannot convert.
			return int.Parse(prm.Value.ToString());
		}

		/// <summary>
		/// Deletes a single shipment row by its id.
		/// </summary>
		public void DelShipmentRow(int ShipmentRowId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1248);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Removes the rows of one item within one shipment; both ids are needed to select them.
		/// </summary>
		public void DelShipmentItemRows(int ShipmentId, int ItemId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1249);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ItemId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ItemId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		public int AddShipmentRow(int ShipmentId, string SkuNumber, int AmtShipped, int AmtCorrected, int SourceId, string Note, string Remark, int TargetStoreId, int ReceivingStoreId, out int UnknownSkuId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1253);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuNumber";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = SkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtShipped";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = AmtShipped;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtCorrected";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = AmtCorrected;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SourceId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = SourceId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Note";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Note;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Remark";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@TargetStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = TargetStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ReceivingStoreId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ReceivingStoreId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);			
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Direction = ParameterDirection.Output;

			myStatement.m_XQueryCommand.Parameters.Add(prm);

			// Kept in its own variable, separate from prm, because prm is reused for
			// @ShipmentRowId and both outputs must stay reachable after execution.
			SqlParameter prm2 = myStatement.m_XQueryCommand.CreateParameter();
			prm2.ParameterName = "@UnknownSkuId";
			prm2.SqlDbType = SqlDbType.Int;
			prm2.Direction = ParameterDirection.Output;

			myStatement.m_XQueryCommand.Parameters.Add(prm2);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			// DBNull is mapped to -1, the class's "none" sentinel, so callers can test the out
			// value without handling DBNull.
			if (prm2.Value == System.DBNull.Value)
			{
				UnknownSkuId = -1;
			}
			else
			{
				UnknownSkuId = int.Parse(prm2.Value.ToString());
			}

			// Unlike @UnknownSkuId, the row id output has no DBNull handling; int.Parse succeeds
			// only when the statement sets it.
			return int.Parse(prm.Value.ToString());
		}

		/// <summary>
		/// Updates the amounts, note, source and remark of an existing row; the row id is not
		/// changed and no value is returned.
		/// </summary>
		public void UpdShipmentRow(int ShipmentRowId, int AmtShipped, int AmtCorrected, string Note, int SourceId, string Remark)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1254);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtShipped";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = AmtShipped;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtCorrected";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = AmtCorrected;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Note";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Note;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SourceId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = SourceId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Remark";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Sets a row's SKU number, trackable flag and note; the flag is a string and is sent
		/// unchanged.
		/// </summary>
		public void UpdShipmentRowSkuNr(int ShipmentRowId, string SkuNumber, string IsTrackable, string Note)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1277);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuNumber";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = SkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@IsTrackable";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = IsTrackable;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Note";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Note;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Merges two shipment rows identified by their ids, passing a source id and trackable
		/// flag; which row survives is decided by the statement.
		/// </summary>
		public void ShipmentRowMerge(int ShipmentRowId1, int ShipmentRowId2, int SourceId, string IsTrackable)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1278);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId1";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId1;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId2";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId2;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SourceId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = SourceId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@IsTrackable";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = IsTrackable;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Adds a trackable SKU number with a remark to an existing shipment row.
		/// </summary>
		public void ShipmentRowAddTrackable(int ShipmentRowId, string SkuNumber, string Remark)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1279);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuNumber";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = SkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Remark";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}	
	
		/// <summary>
		/// Cancels a shipment, recording the employee log name and remark given; the outcome is not
		/// reported back.
		/// </summary>
		public void CancelShipment(int ShipmentId, string EmployeeLogName, string Remark)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1258);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@EmployeeLogName";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Remark";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}	
	
		public string CompleteShipment(int ShipmentId, string EmployeeLogName, string Remark)
		{
			string retValue = "";
			XQueryStatement myStatement = QueryManager.GetStatement(1257);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@EmployeeLogName";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = EmployeeLogName;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Remark";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlParameter prm2 = myStatement.m_XQueryCommand.CreateParameter();
			prm2.ParameterName = "@StatusSystemCode";
			prm2.SqlDbType = SqlDbType.VarChar;
			// SqlClient requires a size for variable-length output parameters; a returned code
			// longer than 40 characters would be truncated.
			prm2.Size = 40;
			prm2.Direction = ParameterDirection.Output;

			myStatement.m_XQueryCommand.Parameters.Add(prm2);

			// ExecuteNonQuery runs the statement without opening a reader, so the output value can
			// be read straight afterwards.
			myStatement.m_XQueryCommand.ExecuteNonQuery();
			// The direct cast succeeds only when the output holds a string; a DBNull output would
			// make it throw.
			retValue = (string) prm2.Value;

			QueryManager.Dispose();
			return retValue;
		}

		/// <summary>
		/// Reserves a new shipment number for the given in/out kind, returning the number and
		/// passing back its display form through the out argument.
		/// </summary>
		public int MakeShipmentNr(string InExt, out string UIShipmentNr)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1245);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InExt";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = InExt;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentNr";
			prm.SqlDbType = SqlDbType.Int;
			prm.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			SqlParameter prm2 = myStatement.m_XQueryCommand.CreateParameter();
			prm2.ParameterName = "@UIShipmentNr";
			prm2.SqlDbType = SqlDbType.VarChar;
			// Sets the room for the display number; values longer than 20 characters come back
			// truncated.
			prm2.Size = 20;
			prm2.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(prm2);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			// The int cast needs a value in @ShipmentNr, while the display number goes through
			// ToString, which turns DBNull into an empty string.
			int retValue = (int) prm.Value;
			UIShipmentNr = prm2.Value.ToString();
			
			return retValue;
		}

		public int MakeCorrectionShipment(string InternalNr)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1291);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InternalNr";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = InternalNr;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			// A direct cast, so the output must hold an int; DBNull would throw.
			return (int) prm.Value;
		}

		/// <summary>
		/// Links a shipment to a shipment order; both ids are sent as given, with no -1 handling as
		/// in ChgIntShipment.
		/// </summary>
		public void InsShipmentDetail(int ShipmentId, int ShipmentOrderId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1251);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentOrderId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentOrderId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Deletes a shipment by id; any dependent rows are left to the statement.
		/// </summary>
		public void DeleteShipment(int ShipmentId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1292);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}
		/// <summary>
		/// Returns the rows of one item in a shipment as a matrix. It is fixed to one tab
		/// characteristic type and value, with another characteristic type for the horizontal axis,
		/// and the result comes in a table named "ShipmentRows".
		/// </summary>
		public DataSet GetShipmentRowsPerMatrix(int ItemId, int ShipmentId, int CharTypeIdTab, string CharValueTab, int CharTypeIdHorz)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1262);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ItemId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ItemId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharTypeIdTab";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = CharTypeIdTab;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharValueTab";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = CharValueTab;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharTypeIdHorz";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = CharTypeIdHorz;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "ShipmentRows";
			// Only this fill is wrapped, so a SQL error here cleans up before the exception leaves
			// the method.
			try 
			{
				myAdapter.Fill(myDataSet, "ShipmentRows");
			}
			catch (SqlException ex)
			{
				// The adapter and QueryManager are released before rethrowing, because the normal
				// cleanup below is skipped once the exception propagates.
				myAdapter.Dispose();
				QueryManager.Dispose();
				// The SqlException is wrapped in the application's data-logic exception, keeping
				// the original as the inner exception; other exception types pass through
				// unwrapped.
				throw new LORROLIODataLogicException(ex.Message, ex);
			}
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Returns all rows of a shipment grouped per item; Met0Regels decides whether rows it
		/// flags are included.
		/// </summary>
		public DataSet GetShipmentRowsPerItem(int ShipmentId, bool Met0Regels)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1243);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Met0Regels";
			prm.SqlDbType = SqlDbType.VarChar;
			// The bool goes to the statement as a one-letter string: true sends "T" and false
			// sends "F".
			if (Met0Regels)
			{
				prm.Value = "T";
			}
			else
			{
				prm.Value = "F";
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "ShipmentRows";
			myAdapter.Fill(myDataSet, "ShipmentRows");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Returns a shipment's rows per article, passing the language id for the text columns.
		/// </summary>
		public DataSet GetShipmentRowsPerArticle(int ShipmentId, int LanguageId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1250);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@LanguageId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = LanguageId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "ShipmentRows";
			myAdapter.Fill(myDataSet, "ShipmentRows");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Looks up the display shipment number under which a trackable SKU number was shipped,
		/// returning an empty string when the output comes back NULL.
		/// </summary>
		public string IsIsTrackableShipped(string SkuNumber)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1274);
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuNumber";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = SkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlParameter prm2 = myStatement.m_XQueryCommand.CreateParameter();
			prm2.ParameterName = "@UIShipmentNr";
			prm2.SqlDbType = SqlDbType.VarChar;
			prm2.Size = 20;
			prm2.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(prm2);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			// Stores the result in UIShipmentNr as well as returning it, replacing any value
			// LoadById put there.
			UIShipmentNr = prm2.Value.ToString();
			return UIShipmentNr;
		}

		/// <summary>
		/// Lists the trackable serials shipped on one shipment row, in a table named
		/// "ShipmentRows".
		/// </summary>
		public DataSet GetShippedTrackables(int ShipmentRowId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1280);
			DataSet myDataSet;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			new SqlCommandBuilder(myAdapter);
			myDataSet = new DataSet();
			myDataSet.DataSetName = "ShipmentRows";
			myAdapter.Fill(myDataSet, "ShipmentRows");
			myAdapter.Dispose();
			QueryManager.Dispose();

			return myDataSet;
		}

		/// <summary>
		/// Sets the remark on one shipped trackable, identified by its row id and SKU serial id.
		/// </summary>
		public void UpdShippedTrackable(int ShipmentRowId, int SkuSerialId, string Remark)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1281);

			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuSerialId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = SkuSerialId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Remark";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = Remark;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}	
	
		/// <summary>
		/// Removes one trackable serial from a shipment row; both ids are needed to identify it.
		/// </summary>
		public void DelShipmentRowTrackable(int ShipmentRowId, int SkuSerialId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1282);

			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuSerialId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = SkuSerialId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		public int GetShipmentMatrixTabOrderAmt(int ItemId, int ShipmentId, int CharTypeId, int CharRefValueId)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1297);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ItemId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ItemId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharTypeId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = CharTypeId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharRefValueId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = CharRefValueId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtOrdered";
			prm.SqlDbType = SqlDbType.Int;
			prm.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			// Parsed through ToString, so a NULL output would make int.Parse throw rather than
			// return zero.
			return int.Parse(prm.Value.ToString());
		}

		public int CountOpenShipments(string InExt)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1306);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@InExt";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = InExt;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Count";
			prm.SqlDbType = SqlDbType.Int;
			prm.Direction = ParameterDirection.Output;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();

			return int.Parse(prm.Value.ToString());
		}

		/// <summary>
		/// Clears the amounts of one item in a shipment, limited to one tab characteristic; passing
		/// null for CharValueTab sends DBNull.
		/// </summary>
		public void ShipmentDeleteAmounts(int ShipmentId, int ItemId, int CharTypeId, string CharValueTab)
		{
			XQueryStatement myStatement = QueryManager.GetStatement(1298);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ItemId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = ItemId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			// The method's CharTypeId argument is bound to the statement's @CharTypeIdTab name;
			// SqlClient matches parameters by name, so that name must stay as is.
			prm.ParameterName = "@CharTypeIdTab";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = CharTypeId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharValueTab";
			prm.SqlDbType = SqlDbType.VarChar;
			// null becomes DBNull so the statement receives an explicit NULL.
			if (CharValueTab == null)
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = CharValueTab;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
			myReader.Read();
			myReader.Close();
			QueryManager.Dispose();
		}

		/// <summary>
		/// Saves one matrix cell. The statement returns a result row whose Type column reports
		/// success or error: an error becomes a LORROLIODataLogicException, and success passes back
		/// the new row and unknown-SKU ids through the out arguments.
		/// </summary>
		public bool MatrixUpdate(int mtxItemId, int mtxShipmentId, int mtxSkuId, int mtxUnknownSkuId, int mtxShipmentRowId, 
								int mtxAmountShipped, int mtxAmountCorrected, string mtxNote, string mtxSkuNumber, 
								string mtxCharTypeStr, string mtxCharValueStr, out int mtxNewShipmentRowId, out int mtxNewUnknownSkuId)
		{
			bool bResult = true;

			XQueryStatement myStatement = QueryManager.GetStatement(1263);
			
			SqlParameter prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Itemid";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxItemId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxShipmentId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxSkuId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@UnknownSkuId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxUnknownSkuId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@ShipmentRowId";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxShipmentRowId;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtShipped";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxAmountShipped;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@AmtCorrected";
			prm.SqlDbType = SqlDbType.Int;
			prm.Value = mtxAmountCorrected;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@Note";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = mtxNote;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@SkuNumber";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = mtxSkuNumber;
			myStatement.m_XQueryCommand.Parameters.Add(prm);

			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharTypeStr";
			prm.SqlDbType = SqlDbType.VarChar;
			// Only the characteristic type string maps null to DBNull; the value string next to it
			// is sent unchanged.
			if (mtxCharTypeStr == null)
			{
				prm.Value = System.DBNull.Value;
			}
			else
			{
				prm.Value = mtxCharTypeStr;
			}
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			prm = myStatement.m_XQueryCommand.CreateParameter();
			prm.ParameterName = "@CharValueStr";
			prm.SqlDbType = SqlDbType.VarChar;
			prm.Value = mtxCharValueStr;
			myStatement.m_XQueryCommand.Parameters.Add(prm);
			
			SqlDataReader myReader = null;
			// Only execution is guarded; failures while reading the result row are not caught
			// here.
			try
			{
				myReader = myStatement.m_XQueryCommand.ExecuteReader();
			}
			catch (Exception ex)
			{
				// The error is shown to the user in a message box and then rethrown unchanged, so
				// callers still see the original exception.
				System.Windows.Forms.MessageBox.Show(ex.Message);
				QueryManager.Dispose();
				throw;
			}
			// The statement must return at least one row; with none, reading the Type column would
			// throw.
			myReader.Read();
			if (myReader["Type"].ToString() == "Error")
			{
				bResult = false;
				// For example, Code "17" and Message "Row locked" give the exception text "17 Row
				// locked".
				string sError = myReader["Code"].ToString() + " " + myReader["Message"].ToString();
				myReader.Close();
				QueryManager.Dispose();
				throw new LORROLIODataLogicException(sError);
			}
			// Direct casts, so both columns must hold ints on a success row; the out arguments are
			// assigned only on this path.
			mtxNewShipmentRowId = (int) myReader["NewShipmentRowId"];
			mtxNewUnknownSkuId = (int) myReader["NewUnknownSkuId"];
			myReader.Close();

			QueryManager.Dispose();
			QueryManager.Dispose();
			
			// Always true when the method returns normally; an error row always ends in an
			// exception rather than a false result.
			return bResult;
		}
	}
}
