using System.Data;
using StoreManApp.DataLayer;
using LORROLIO.Support.DataLayer;
using LORROLIO.Support.BusinessLayer;

namespace StoreManApp.BusinessLayer
{
	/// <summary>
	/// Summary description for BlShipmentOrder.
	/// </summary>
	public class BlShipmentOrder: BusinessObjectBase
	{
		#region Fields
			private string intOrderNr;
			private int shipmentOrderId;
			private bool isE_Order;
			private int toShip;
			private int countedShipments;
			private int amtShipped;
			private int amtCorrected;
			private string statusSystemCode;
			private string statusDesc;
		#endregion

		#region Constructor
			public BlShipmentOrder()
			{
				this.intOrderNr=null;
				this.shipmentOrderId=-1;
				this.isE_Order=false;
				this.toShip=0;
				this.countedShipments=0;
				this.amtShipped=0;
				this.amtCorrected=0;
				this.statusSystemCode=null;
				this.statusDesc=null;
			}
		#endregion

		#region Properties
			public string IntOrderNr
			{
				get{return this.intOrderNr;}
				set{this.intOrderNr=value;}
			}	
			public bool IsE_Order
			{
				get {return this.isE_Order;}
				set {this.isE_Order = value;}
			}
			public int ShipmentOrderId
			{
				get{return this.shipmentOrderId;}
			}
			public int ToShip
			{
				get{return this.toShip;}
				set{this.toShip=value;}
			}
			public int CountedShipments
			{
				get{return this.countedShipments;}
				set{this.countedShipments=value;}
			}
			public int AmtShipped
			{
				get{return this.amtShipped;}
				set{this.amtShipped=value;}
			}
			public int AmtCorrected
			{
				get{return this.amtCorrected;}
				set{this.amtCorrected=value;}
			}
			public string StatusSystemCode
			{
				get{return this.statusSystemCode;}
				set{this.statusSystemCode=value;}
			}
			public string StatusDesc
			{
				get{return this.statusDesc;}
				set{this.statusDesc=value;}
			}
		#endregion
		#region Methods
			/// <summary>
			/// Retrieve shipment order properties
			/// </summary>
			/// <param name="pIntOrderNr">internal order number of the shipment order that has to be used in the retrieve</param>  
			/// <param name="LanguageId">LanguageId</param>  
			///<returns>succeeded</returns>
			public bool GetShipmentOrder(string pIntOrderNr,
										 int LanguageId)
			{
				bool _rvalue=false;
				DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
				if(shipmentOrderDl.GetShipmentOrder(pIntOrderNr, LanguageId )){
					this.intOrderNr=pIntOrderNr;
					_rvalue=true;
				}else{
					this.intOrderNr=null;
					_rvalue=false;
				}
				this.isE_Order=shipmentOrderDl.IsE_Order;
				this.shipmentOrderId=shipmentOrderDl.ShipmentOrderId;
				this.toShip=shipmentOrderDl.ToShip;
				this.countedShipments=shipmentOrderDl.CountedShipments;
				this.amtShipped=shipmentOrderDl.AmtShipped;
				this.amtCorrected=shipmentOrderDl.AmtCorrected;
				this.statusSystemCode=shipmentOrderDl.StatusSystemCode;
				this.statusDesc=shipmentOrderDl.StatusDesc;
				return _rvalue;
			}
			/// <summary>
			/// Retrieve open shipment orders to a target store
			/// </summary>
			/// <param name="TargetStoreId">The ID of the target store</param>
			/// <param name="StatusSystemCode">Shipment order status</param>
			/// <returns>Open shipment orders as set of [ShipmentOrderId,IntOrderNr] </returns>
			public static DataSet GetOpenShipmentOrderList(int TargetStoreId, string StatusSystemCode)
			{
				DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
				return shipmentOrderDl.GetOpenShipmentOrderList(TargetStoreId, StatusSystemCode);
			}
			/// <summary>
			/// Check if a shipment order can be closed 
			/// </summary>
			public static bool CanShipmentOrderBeClosed(string pIntOrderNr,
														out string OpenShipmentNr, 
														out string OpenShipmentStatus, 
														out bool ShipmentAmtOk)
			{
				DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
				if(shipmentOrderDl.CanShipmentOrderBeClosed(pIntOrderNr, out OpenShipmentNr, out OpenShipmentStatus, out ShipmentAmtOk)){
					return true;
				}
				return false;
			}

			/// <summary>
			/// Change status of shipment order and usage amounts and status of sku-devices 
			/// </summary>
			public static void CloseShipmentOrder(string pIntOrderNr, 
												  bool ShipmentStatusOk, 
												  bool ShipmentAmtOk)
			{
				DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
				shipmentOrderDl.CloseShipmentOrder(pIntOrderNr, ShipmentStatusOk, ShipmentAmtOk);
			}
		
		/// <summary>
		/// Check whether an E_shipment order can be used by an shipment 
		/// The shipment order can be used when no open shipments exist other than the calling shipment and 
		/// no skus on order exist.
		/// </summary>
		/// <returns>Result code of the check</returns>
		public static int CanUseE_ShipmentOrder(int ShipmentOrderId)
		{
			DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
			return shipmentOrderDl.CanUseE_ShipmentOrder(ShipmentOrderId);
		}

		/// <summary>
		/// Check whether shipment orders exist
		/// </summary>
		/// <returns>true when shipment orders exist</returns>
		public static bool ExistShipmentOrders()
		{
			DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
			return shipmentOrderDl.ExistShipmentOrders();
		}

		/// <summary>
		/// Retrieves Distinct OrderNr's of of Shipment Orders of type "I" (Internal/non E-orders)
		/// </summary>
		/// <returns>Dataset containing a Field InternalOrder</returns>
		public static DataSet GetIntShipmentOrderNrs()
		{
			DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
			return shipmentOrderDl.GetShipmentOrderOrderNrs("I");
		}

		/// <summary>
		/// Retrieves the Shipment Order general information
		/// </summary>
		/// <param name="InternalNr">Shipment Order InternalOrder Number</param>
		/// <returns>DataRow containing:
		/// ShipmentOrderId int,
		/// StatusDesc int,
		/// StoreId in,
		/// ToShip int,
		/// CustomerOrderNr nvarchar(10),
		/// InternalOrderNr nvarchar(20)</returns>
		public static DataRow GetShipmentOrderInfo(string InternalNr, int LanguageId)
		{
			DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
			return shipmentOrderDl.GetShipmentOrderInfo(InternalNr, LanguageId);
		}

		/// <summary>
		/// Retrieves rows of the ShipmentOrder
		/// </summary>
		/// <param name="InternalNr">Shipment Order InternalOrder Number</param>
		/// <returns>Dataset containing fields:
		/// OrderRowId int
		/// ShipmentOrderId int 
		/// SkuId int 
		/// AmtOrdered int 
		/// ArticleNr int 
		/// ArticleDesc int 
		/// Description nvarchar(40)
		/// ArticleDescId int
		/// MDSENr nvarchar(15)</returns>
		public static DataSet GetShipmentOrderRowsByInternalOrder(string InternalNr)
		{
			DlShipmentOrder shipmentOrderDl=new DlShipmentOrder();
			return shipmentOrderDl.GetShipmentOrderRowsByInternalOrder(InternalNr);
		}
		/// <summary>
		/// Execute a FIFO shipment for an External Shipment
		/// </summary>
		/// <param name="ShipmentId">ShipmentId of the shipment</param>
		/// <param name="ThirdPartyId">Id of the supplying third party</param>
		/// <param name="TargetStoreId">StoreId of the store requesting the stock</param>
		/// <returns>The shipment/shipmentrows performed shipment as set of tables Shipment, ShipmentRow</returns>
		public static DataSet FIFOExtShipment(int ShipmentId,
												int ThirdPartyId,
												int TargetStoreId)
		{
			DlShipmentOrder objDa = new DlShipmentOrder();
			return objDa.FIFOShipment(ShipmentId, ThirdPartyId , TargetStoreId, "E");
		}
		/// <summary>
		/// Execute a FIFO shipment for internal shipments
		/// </summary>
		/// <param name="ShipmentId">ShipmentId of the shipment</param>
		/// <param name="SourceStoreId">StoreId of the supplier</param>
		public static DataSet FIFOIntShipment(int ShipmentId,
												int SourceStoreId,
												int TargetStoreId)
		{
			DlShipmentOrder objDa=new DlShipmentOrder();
			return objDa.FIFOShipment(ShipmentId, SourceStoreId, TargetStoreId, "I");
		}
		/// <summary>
		/// Gets a Dataset  with ShipmentOrders of type I
		/// </summary>
		/// <param name="crits">Instance of BlShipmentOrderCrit</param>
		/// <returns>Dataset table ShipmentOrder with fields:
		/// IntOrderNr
		/// ShipmentOrderId
		/// ToShip
		/// StatusSystemCode</returns>
		public static DataSet GetIntShipmentOrdersByCriteria(BlShipmentOrderCrit crits)
		{
			DlShipmentOrder objDa=new DlShipmentOrder();
			return objDa.GetIntShipmentOrdersByCriteria(crits);
		}
		/// <summary>
		/// Gets a Dataset  with ShipmentOrders of type I
		/// </summary>
		/// <param name="ShipmentOrderId">ShipmentOrderId</param>
		/// <returns>Dataset table ShipmentOrder with fields:
		/// IntOrderNr,
		/// ShipmentOrderId,
		/// ToShip,
		/// StatusSystemCode</returns>
		public static DataSet GetIntShipmentOrderById(int ShipmentOrderId)
		{
			DlShipmentOrder objDa=new DlShipmentOrder();
			return objDa.GetIntShipmentOrderById(ShipmentOrderId);
		}
		#endregion

    }
}
