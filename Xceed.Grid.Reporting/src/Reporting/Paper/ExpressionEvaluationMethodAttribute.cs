using System;

namespace Xceed.Reporting.Paper
{
	/// <summary>Methods with this attribute are to be generated automatically.</summary>	
	[AttributeUsage( AttributeTargets.Method, Inherited = true, AllowMultiple = false )]
	internal class ExpressionEvaluationMethodAttribute : Attribute
	{
		public ExpressionEvaluationMethodAttribute()
			: base()
		{
		}//ctor
	}
}
