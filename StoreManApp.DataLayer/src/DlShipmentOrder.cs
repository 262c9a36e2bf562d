/*
 * Wraps stored statements for shipment orders. It loads one order's header into this object's
 * fields, checks whether an order may be closed and closes it, and reads counts and status codes
 * through output parameters. It also returns order lists and rows as DataSets. Each query method
 * fetches a statement from the inherited QueryManager by a QueryManagerDefaultType value and adds
 * SqlParameters to its command. It then runs the command by reader, adapter or ExecuteNonQuery and
 * calls base.QueryManager.Dispose. Only GetShipmentOrder and CanShipmentOrderBeClosed write
 * instance fields, and DlShipmentOrderCrit carries search filters where -1 or null means no
 * filter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORROLIO.Support;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.DataLayer.QueryManager;

namespace StoreManApp.DataLayer 
{
    public class DlShipmentOrder : DataObjectBaseForms
    {
        /// <summary>
        /// Set from the order number passed to GetShipmentOrder or CanShipmentOrderBeClosed, not
        /// from a result column. Both methods reset it to null when no row comes back.
        /// </summary>
        private string intOrderNr;
        /// <summary>
        /// -1 means no order is loaded. Only the constructor and GetShipmentOrder assign it, and
        /// the ShipmentOrderId property has no setter.
        /// </summary>
        private int shipmentOrderId;
        /// <summary>
        /// Filled from a string column where only "F" gives false. NULL also gives false, and any
        /// other text gives true.
        /// </summary>
        private Boolean isE_Order;
        /// <summary>
        /// This counter and the next three fall back to 0 when their column is NULL or when
        /// GetShipmentOrder finds no row.
        /// </summary>
        private int toShip;
        private int countedShipments;
        private int amtShipped;
        private int amtCorrected;
        /// <summary>
        /// Both status strings stay null when their column is NULL or no row is found.
        /// </summary>
        private string statusSystemCode;
        private string statusDesc;

        /// <summary>
        /// These defaults match the values GetShipmentOrder writes when the order is not found, so
        /// a failed load leaves the object as if new.
        /// </summary>
        public DlShipmentOrder()
        {
            intOrderNr = null;
            shipmentOrderId = -1;
            isE_Order = false;
            toShip = 0;
            countedShipments = 0;
            amtShipped = 0;
            amtCorrected = 0;
            statusSystemCode = null;
            statusDesc = null;
        }

        public string IntOrderNr
        {
            get{ return intOrderNr; }
            set{ intOrderNr = value; }
        }
        public int ShipmentOrderId
        {
            get { return shipmentOrderId; }
        }
        public Boolean IsE_Order
        {
            get { return isE_Order; }
            set { isE_Order = value; }
        }
        public int ToShip
        {
            get { return toShip; }
            set { toShip = value; }
        }
        public int CountedShipments
        {
            get
            {
                return countedShipments;
            }
            set
            {
                countedShipments = value;
            }
        }
        public int AmtShipped
        {
            get { return amtShipped; }
            set { amtShipped = value; }
        }
        public int AmtCorrected
        {
            get { return amtCorrected; }
            set { amtCorrected = value; }
        }
        public string StatusSystemCode
        {
            get { return statusSystemCode; }
            set { statusSystemCode = value; }
        }
        public string StatusDesc
        {
            get { return statusDesc; }
            set { statusDesc = value; }
        }

        public Boolean GetShipmentOrder(string pIntOrderNr, int LanguageId)
        {
            Boolean ok = true;
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetShipmentOrder);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@InternalNr";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = pIntOrderNr;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // The variable is reused, but CreateParameter returns a new object each time, so the
            // @InternalNr parameter already added is not changed.
            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@LanguageId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = LanguageId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // Only the first row is read; any further rows are ignored here.
            SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
            if (myReader.Read())
            {
                // The stored order number is the caller's argument, not a value read back from the
                // row.
                intOrderNr = pIntOrderNr;
                if ( myReader.IsDBNull(myReader.GetOrdinal("IsE_Order")) )
                {
                    isE_Order = false;
                }
                else
                {
                    // The cast needs a character column. Values such as "T" or "Y" both map to
                    // true, because only "F" is tested.
                    if ((string)myReader["IsE_Order"] == "F")
                    {
                        isE_Order = false;
                    }
                    else
                    {
                        isE_Order = true;
                    }
                }
                if ( myReader.IsDBNull(myReader.GetOrdinal("ShipmentOrderId")) )
                {
                    shipmentOrderId = -1;
                }
                else
                {
                    shipmentOrderId = (int)myReader["ShipmentOrderId"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("ToShip")))
                {
                    toShip = 0;
                }
                else
                {
                    toShip = (int)myReader["ToShip"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("countedShipments")))
                {
                    countedShipments = 0;
                }
                else
                {
                    countedShipments = (int)myReader["countedShipments"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("amtShipped")))
                {
                    amtShipped = 0;
                }
                else
                {
                    amtShipped = (int)myReader["amtShipped"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("amtCorrected")))
                {
                    amtCorrected = 0;
                }
                else
                {
                    amtCorrected = (int)myReader["amtCorrected"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("StatusSystemCode")))
                {
                    statusSystemCode = null;
                }
                else
                {
                    statusSystemCode = (string)myReader["StatusSystemCode"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("statusDesc")))
                {
                    statusDesc = null;
                }
                else
                {
                    statusDesc = (string)myReader["statusDesc"];
                }

                ok = true;
            }
            else
            {
                // The reset mirrors the constructor, so values from an earlier successful load
                // cannot survive a lookup that finds nothing.
                intOrderNr = null;
                shipmentOrderId = -1;
                isE_Order = false;
                toShip = 0;
                countedShipments = 0;
                amtShipped = 0;
                amtCorrected = 0;
                statusSystemCode = null;
                statusDesc = null;
                ok = false;
            }
            myReader.Close();
            base.QueryManager.Dispose();
            return ok;
        }

        /// <summary>
        /// Returns a DataSet and a table, both named IntOrderNrs, for the given status code and
        /// target store.
        /// </summary>
        public DataSet GetOpenShipmentOrderList(int TargetStoreId, string StatusSystemCode)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetOpenShipmentOrderList);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@StatusSystemCode";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = StatusSystemCode;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@TargetStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = TargetStoreId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);
            
            // The adapter holds this command as its select command, so both parameters added above
            // take part in Fill.
            SqlDataAdapter adapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
            SqlCommandBuilder cb = new SqlCommandBuilder(adapter);
            DataSet myDataSet = new DataSet();
            myDataSet.DataSetName = "IntOrderNrs";

            
            adapter.Fill(myDataSet, "IntOrderNrs");
			
            //Clean Up
            adapter.Dispose();
            base.QueryManager.Dispose();
            return myDataSet;
        }

        /// <summary>
        /// Returns true only when a row comes back, its OpenShipmentNr is NULL or empty, and its
        /// ShipmentAmtOk column is "T". The out values are always assigned: empty strings and false
        /// when there is no row or the column is NULL. Example: OpenShipmentNr "S12" with
        /// ShipmentAmtOk "T" returns false.
        /// </summary>
        public Boolean CanShipmentOrderBeClosed(string pIntOrderNr, out string OpenShipmentNr, out string OpenShipmentStatus, out Boolean ShipmentAmtOk)
        {
            Boolean ok = true;
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.CanShipmentOrderBeClosed);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@InternalNr";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = pIntOrderNr;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // Variable-length output parameters need a Size so SqlClient knows how much to read
            // back, here one character.
            SqlParameter parameter2 = myStatement.m_XQueryCommand.CreateParameter();
            parameter2.ParameterName = "@OrderOk";
            parameter2.SqlDbType = SqlDbType.VarChar;
            parameter2.Size = 1;
            parameter2.Direction = ParameterDirection.Output;
            myStatement.m_XQueryCommand.Parameters.Add(parameter2);

            SqlParameter parameter3 = myStatement.m_XQueryCommand.CreateParameter();
            parameter3.ParameterName = "@ShipmentAmtOk";
            parameter3.SqlDbType = SqlDbType.VarChar;
            parameter3.Size = 1;
            parameter3.Direction = ParameterDirection.Output;
            myStatement.m_XQueryCommand.Parameters.Add(parameter3);

            // As in GetShipmentOrder, only the first row is used.
            SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
            if (myReader.Read())
            {
                // This overwrites the stored order number but leaves every other field as it was.
                intOrderNr = pIntOrderNr;
                if (myReader.IsDBNull(myReader.GetOrdinal("OpenShipmentNr")))
                {
                    OpenShipmentNr = "";
                }
                else
                {
                    OpenShipmentNr = (string)myReader["OpenShipmentNr"];
                }
                if (myReader.IsDBNull(myReader.GetOrdinal("OpenShipmentStatus")))
                {
                    OpenShipmentStatus = "";
                }
                else
                {
                    OpenShipmentStatus = (string)myReader["OpenShipmentStatus"];
                }
                // Only an exact "T" counts as true here. This is the opposite test to IsE_Order,
                // where only "F" counts as false.
                if (myReader.IsDBNull(myReader.GetOrdinal("ShipmentAmtOk")))
                {
                    ShipmentAmtOk = false;
                }
                else
                {
                    if ((string)myReader["ShipmentAmtOk"] == "T")
                    {
                        ShipmentAmtOk = true;
                    }
                    else
                    {
                        ShipmentAmtOk = false;
                    }
                }
                ok = true;
            }
            else
            {
                intOrderNr = null;
                OpenShipmentNr = "";
                OpenShipmentStatus = "";
                ShipmentAmtOk = false;
                ok = false;
            }
            // Runs after both branches, so it can only turn ok from true to false. An empty
            // OpenShipmentNr means no open shipment was reported.
            if (OpenShipmentNr != "" || ShipmentAmtOk == false)
            {
                ok = false; // Do not allow shipment order qty to mismatch
            }
            myReader.Close();
            base.QueryManager.Dispose();
            return ok;
        }

        public void CloseShipmentOrder(string pIntOrderNr, Boolean ShipmentStatusOk, Boolean ShipmentAmtOk)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.CloseShipmentOrder);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@InternalNr";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = pIntOrderNr;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ShipmentStatusOk";
            parameter.SqlDbType = SqlDbType.Char;
            // The parameter is typed Char, so the .NET char 'T' or 'F' is sent as a one-character
            // value.
            if (ShipmentStatusOk)
            {
                parameter.Value = 'T';
            }
            else
            {
                parameter.Value = 'F';
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ShipmentAmtOk";
            parameter.SqlDbType = SqlDbType.Char;
            if (ShipmentAmtOk)
            {
                parameter.Value = 'T';
            }
            else
            {
                parameter.Value = 'F';
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);


            // Opening the reader runs the statement; one Read and a Close follow, with no column
            // read.
            SqlDataReader myReader = myStatement.m_XQueryCommand.ExecuteReader();
            myReader.Read();
            myReader.Close();
            base.QueryManager.Dispose();
        }

        public int CanUseE_ShipmentOrder(int ShipmentOrderId)
        {
            int shipmentOrderStatus = 0;
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.CanUseE_ShipmentOrder);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ShipmentOrderId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = ShipmentOrderId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@StatusError";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Direction = ParameterDirection.Output;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // ExecuteNonQuery fills output parameters by the time it returns, so @StatusError can
            // be read only after this call.
            myStatement.m_XQueryCommand.ExecuteNonQuery();
            // parameter now refers to @StatusError because it was reassigned above. The cast needs
            // the statement to set a non-NULL int, since DBNull cannot be unboxed to int.
            shipmentOrderStatus = (int)parameter.Value;
            base.QueryManager.Dispose();
            return shipmentOrderStatus;
        }

        public Boolean ExistShipmentOrders()
        {
            int fl_count = 0;
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.CountShipmentOrder);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@Count";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Direction = ParameterDirection.Output;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            myStatement.m_XQueryCommand.ExecuteNonQuery();
            fl_count = (int)parameter.Value;
            base.QueryManager.Dispose();
            if (fl_count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Fills a DataSet named InternalOrder from the order number and language. It returns the
        /// first row of the first table, or null when that table has no rows, so callers must check
        /// for null.
        /// </summary>
        public DataRow GetShipmentOrderInfo(string InternalNr, int LanguageId)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetShipmentOrderInfoByInternalOrder);
            SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@InternalNr";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = InternalNr;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@LanguageId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = LanguageId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            SqlCommandBuilder cb = new SqlCommandBuilder(objDataAdapter);
            DataSet objDataSet = new DataSet();
            objDataSet.DataSetName = "InternalOrder";
            
            objDataAdapter.Fill(objDataSet, "InternalOrder");
			
            //Clean Up
            objDataAdapter.Dispose();
            base.QueryManager.Dispose();
            // The returned DataRow still belongs to its table, which stays reachable through the
            // row's Table property.
            if (objDataSet.Tables[0].Rows.Count > 0)
            {
                return objDataSet.Tables[0].Rows[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns every row the statement yields for the order number, in a DataSet and a table
        /// both named ShipmentOrderRows.
        /// </summary>
        public DataSet GetShipmentOrderRowsByInternalOrder(string InternalNr)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetShipmentOrderRowsByInternalOrder);
            SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@InternalNr";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = InternalNr;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            SqlCommandBuilder cb = new SqlCommandBuilder(objDataAdapter);
            DataSet objDataSet = new DataSet();
            objDataSet.DataSetName = "ShipmentOrderRows";
            
            objDataAdapter.Fill(objDataSet, "ShipmentOrderRows");
			
            //Clean Up
            objDataAdapter.Dispose();
            base.QueryManager.Dispose();
            return objDataSet;
        }

        public DataSet GetShipmentOrderOrderNrs(string IntExt)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetShipmentOrderOrderNrs);
            SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@IntExt";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = IntExt;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            SqlCommandBuilder cb = new SqlCommandBuilder(objDataAdapter);
            DataSet objDataSet = new DataSet();
            objDataSet.DataSetName = "ShipmentOrderNrs";
            
            objDataAdapter.Fill(objDataSet, "ShipmentOrderNrs");
			
            //Clean Up
            objDataAdapter.Dispose();
            base.QueryManager.Dispose();
            return objDataSet;
        }

        public DataSet FIFOShipment(int ShipmentId, int GeleverdDoorId, int TargetStoreId, string IntExt)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.FIFOShipment);
            SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ShipmentId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = ShipmentId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ThirdPartyId";
            parameter.SqlDbType = SqlDbType.Int;
            if (IntExt == "E" && GeleverdDoorId != -1)
            {
                parameter.Value = GeleverdDoorId;
            }
            else
            {
                parameter.Value = DBNull.Value;
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@TargetStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = TargetStoreId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@SourceStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            if (IntExt == "I" && GeleverdDoorId != -1)
            {
                parameter.Value = GeleverdDoorId;
            }
            else
            {
                parameter.Value = DBNull.Value;
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // IntExt is also sent unchanged as @InternExtern, whatever its value.
            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@InternExtern";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = IntExt;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            SqlCommandBuilder cb = new SqlCommandBuilder(objDataAdapter);
            DataSet objDataSet = new DataSet();
            objDataSet.DataSetName = "NewShipments";

            objDataAdapter.Fill(objDataSet, "NewShipments");

            //Clean Up
            objDataAdapter.Dispose();
            base.QueryManager.Dispose();
            return objDataSet;
        }

        public DataSet GetIntShipmentOrdersByCriteria(DlShipmentOrderCrit crits)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetIntShipmentOrder);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ShipmentOrderId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@TargetStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            if (crits.TargetStoreId == -1)
            {
                parameter.Value = DBNull.Value;
            }
            else
            {
                parameter.Value = crits.TargetStoreId;
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // Adds the five remaining filters. Together with the two above they form the same
            // seven names that GetIntShipmentOrderById sends to this statement.
            VulCriteriaParms(myStatement, crits);

            // Here the adapter is created after the parameters are added. Either order works,
            // because the adapter holds the same command object.
            SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);
            SqlCommandBuilder cb = new SqlCommandBuilder(objDataAdapter);

            DataSet objDataSet = new DataSet();
            objDataSet.DataSetName = "Orders";

            objDataAdapter.Fill(objDataSet, "Orders");

            //Clean Up
            objDataAdapter.Dispose();
            base.QueryManager.Dispose();
            return objDataSet;
        }

        private void VulCriteriaParms(XQueryManager.XQueryStatement myStatement, DlShipmentOrderCrit crits)
        {
            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@StatusGroupCode";
            parameter.SqlDbType = SqlDbType.VarChar;
            if (crits.StatusGroupCode == null)
            {
                parameter.Value = DBNull.Value;
            }
            else
            {
                parameter.Value = crits.StatusGroupCode;
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@FromDate";
            parameter.SqlDbType = SqlDbType.DateTime;
            // With a default crits, this is the fixed start date set in the DlShipmentOrderCrit
            // constructor.
            parameter.Value = crits.FromDate;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ToDate";
            parameter.SqlDbType = SqlDbType.DateTime;
            parameter.Value = crits.ToDate;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ReceivingStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            if (crits.ReceivingStoreId == -1)
            {
                parameter.Value = DBNull.Value;
            }
            else
            {
                parameter.Value = crits.ReceivingStoreId;
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@StatusSystemCode";
            parameter.SqlDbType = SqlDbType.VarChar;
            if (crits.StatusSystemCode == null)
            {
                parameter.Value = DBNull.Value;
            }
            else
            {
                parameter.Value = crits.StatusSystemCode;
            }
            myStatement.m_XQueryCommand.Parameters.Add(parameter);
        }

        /// <summary>
        /// Fetches one order by id through the same GetIntShipmentOrder statement as the criteria
        /// search, with every other filter NULL. Returns a DataSet and a table both named
        /// IntShipmentOrder.
        /// </summary>
        public DataSet GetIntShipmentOrderById(int ShipmentOrderId)
        {
            XQueryManager.XQueryStatement myStatement = base.QueryManager.GetStatement((int)QueryManagerDefaultType.GetIntShipmentOrder);
            SqlDataAdapter objDataAdapter = new SqlDataAdapter(myStatement.m_XQueryCommand);

            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ShipmentOrderId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = ShipmentOrderId;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@TargetStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            // Supplies the same five parameter names and types as VulCriteriaParms, all NULL, so
            // both searches send the statement one parameter list.
            VulNullParms(myStatement);

            SqlCommandBuilder cb = new SqlCommandBuilder(objDataAdapter);
            DataSet objDataSet = new DataSet();
            objDataSet.DataSetName = "IntShipmentOrder";

            objDataAdapter.Fill(objDataSet, "IntShipmentOrder");

            //Clean Up
            objDataAdapter.Dispose();
            base.QueryManager.Dispose();
            return objDataSet;
        }

        /// <summary>
        /// Adds the five filter parameters with DBNull.Value. Keeping its names and types equal to
        /// those in VulCriteriaParms keeps both callers sending the same list.
        /// </summary>
        private void VulNullParms(XQueryManager.XQueryStatement myStatement)
        {
            SqlParameter parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@StatusGroupCode";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@FromDate";
            parameter.SqlDbType = SqlDbType.DateTime;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ToDate";
            parameter.SqlDbType = SqlDbType.DateTime;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@ReceivingStoreId";
            parameter.SqlDbType = SqlDbType.Int;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

            parameter = myStatement.m_XQueryCommand.CreateParameter();
            parameter.ParameterName = "@StatusSystemCode";
            parameter.SqlDbType = SqlDbType.VarChar;
            parameter.Value = DBNull.Value;
            myStatement.m_XQueryCommand.Parameters.Add(parameter);

        }
    }
    /// <summary>
    /// Holds the search filters for GetIntShipmentOrdersByCriteria. A store id of -1 or a null code
    /// means no filter and is sent as NULL.
    /// </summary>
    public class DlShipmentOrderCrit
    {
        /// <summary>
        /// Not set by the constructor, so it starts at 0 rather than -1.
        /// </summary>
        public int ShipmentOrderId;
        public string StatusGroupCode;
        public string StatusSystemCode;
        public DateTime FromDate;
        public DateTime ToDate;
        public int TargetStoreId;
        public int ReceivingStoreId;

        /// <summary>
        /// These defaults give an open search: no store or status filter, and a date range from a
        /// fixed start date up to the current day.
        /// </summary>
        public DlShipmentOrderCrit()
        {
            StatusGroupCode = null;
            StatusSystemCode = null;
            FromDate = new DateTime(2000, 1, 1);
            // DateTime.Today has a zero time of day and is taken when the object is built, not
            // when the search runs.
            ToDate = DateTime.Today;
            TargetStoreId = -1;
            ReceivingStoreId = -1;
        }
    }
}
