/*
 * Loads a custom cursor once, from a resource embedded in this assembly, in the static constructor
 * and hands it out through ContextMenuCursor.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace LORROLIO.Support.PresentationLayer
{
	public class LORROLIOCursors
	{
		static private Cursor	theCursor;

		static LORROLIOCursors()
		{
			string			cursorResourceName = "VelriNix.DefWithPopup.cur";
			Stream			cursorResourceStream = null;
			Assembly		myAssembly = Assembly.GetAssembly(typeof(LORROLIOCursors));
		
			try
			{
				cursorResourceStream = myAssembly.GetManifestResourceStream(cursorResourceName);
				theCursor = new Cursor(cursorResourceStream);
			}
			catch( Exception e)
			{
				// If loading fails, the message is shown and theCursor stays null, so
				// ContextMenuCursor returns null.
				MessageBox.Show( e.Message.ToString());
			}
			finally
			{
				if ( cursorResourceStream != null ) cursorResourceStream.Close();
			}
		
		}	
	
		static public Cursor ContextMenuCursor
		{
			get{ return theCursor;}
		}
	}
}
