using System;

namespace Xceed.Reporting.Paper
{
	/// <summary>Instructs the generator that an <c>Expression</c> class should
	/// contain an additional method to autoassign the result of the user's event handler.</summary>	
	[AttributeUsage( AttributeTargets.Event, Inherited = true, AllowMultiple = false )]
	internal class ExpressionEvaluationEventAttribute : Attribute
	{
		private Type m_eventArgsType;

		public ExpressionEvaluationEventAttribute( Type eventArgsType )
			: base()
		{
			this.m_eventArgsType = eventArgsType;
		}//ctor

		public Type EventArgsType
		{
			set
			{
				this.m_eventArgsType = value;
			}
			get
			{
				return ( this.m_eventArgsType );
			}
		}
	}
}
