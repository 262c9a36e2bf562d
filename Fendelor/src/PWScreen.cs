/*
 * Turns an encoded password into what a screen may show of it: nothing for a password that is not
 * active, and a fixed mask otherwise, so that neither the length nor the code is shown.
 */
namespace StoreManApp
{
	public class PWScreen
	{
		private const string Mask = "********";

		/// <summary>
		/// The stored value of a user without an active password.
		/// </summary>
		public string PwNietActief
		{
			get { return string.Empty; }
		}

		public string PwToScreen(string encodedPassword)
		{
			if (encodedPassword == null || encodedPassword == PwNietActief)
			{
				return string.Empty;
			}
			return Mask;
		}
	}
}
