using System;

namespace Xceed.Reporting.Paper
{
	/// <summary>Exceptions related to the expressions, will have an extra
	/// type that shows the expected type.</summary>	
	internal class ExpressionException : Exception
	{
		public System.Type ExceptionType;

		public ExpressionException( System.Type exceptionType ) : base()
		{
			this.ExceptionType = exceptionType;
		}//ctor

		public ExpressionException( System.Type exceptionType, string message )
			: base( message )
		{
			this.ExceptionType = exceptionType;
		}
	}
}
