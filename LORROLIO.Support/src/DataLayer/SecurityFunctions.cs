/*
 * Loads the function ids linked to one employee id from query statement 1013 and returns them as
 * boxed ints, in the order the reader delivers them. The rows must arrive in ascending order; an
 * id lower than the one before it aborts with LORROLIODataLogicException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using LORROLIO.Support.DataLayer.QueryManager;

namespace LORROLIO.Support.DataLayer
{
	public class SecurityFunctions : DataObjectBaseForms
	{
		public SecurityFunctions()
		{
		}

		/// <summary>
		/// returns the sorted (do not change order to enhance performance) ArrayList with FunctionId fields as items.
		/// </summary>
		/// <param name="nEmployeeId"></param>
		/// <returns></returns>
		public System.Collections.ArrayList LoadFunctionsForEmployee(int nEmployeeId) 
		{
			XQueryManager.XQueryStatement tmpCommand = QueryManager.GetStatement(1013);

			SqlParameter param = tmpCommand.m_XQueryCommand.CreateParameter();
			param.ParameterName = "@EmployeeId";
			param.SqlDbType = SqlDbType.Int;
			param.Value = nEmployeeId;
			tmpCommand.m_XQueryCommand.Parameters.Add(param);

			SqlDataReader tmpDataReader = tmpCommand.m_XQueryCommand.ExecuteReader();
			const int iCapacityIncrement = 100;
			// Set initial capacity to n items
			ArrayList lFunctionIds = new ArrayList(iCapacityIncrement);

			int niFilling = 0;
			int niCap = iCapacityIncrement;
			
			int nFuncId;
			// Starting at -1 lets any first id of -1 or higher pass, and equal neighbours also
			// pass, so duplicates are kept.
			int nFuncPreviousId = -1;
			while(tmpDataReader.Read()) 
			{
				// Capacity grows in steps of 100: the 101st row raises it from 100 to 200, and the
				// 201st raises it to 300.
				if (niFilling > niCap - 1) 
				{
				 	lFunctionIds.Capacity += iCapacityIncrement;
					niCap += iCapacityIncrement;
				}
				nFuncId = Convert.ToInt32(tmpDataReader["FunctionId"]);
				if (nFuncId < nFuncPreviousId) throw new LORROLIODataLogicException("FunctionId data must be sorted when delivered to SecurityFunctions object.");

				nFuncPreviousId = nFuncId;
				lFunctionIds.Add(nFuncId);
			}
			
			tmpDataReader.Close();
			QueryManager.Dispose();

			return lFunctionIds;
		}
	}
}
