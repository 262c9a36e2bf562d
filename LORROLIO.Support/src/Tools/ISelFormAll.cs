namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Provides unified capability to add an "all" entry.
	/// </summary>
	public interface ISelFormAll
	{
		#region Properties

		/// <summary>
		/// Gets or sets the property of the object that determines if the list is to include the "all" (empty) option
		/// </summary>
		bool IncludeAll
		{
			get;
			set;
		}
		#endregion // Properties

		#region Methods

		/// <summary>
		/// Attempts to reload the list taking the IncludeAll property into account.
		/// </summary>
		void ResetContent();

		#endregion // Methods
	}
}
