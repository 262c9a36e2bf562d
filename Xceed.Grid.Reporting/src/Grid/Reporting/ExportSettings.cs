/*
 * Holds optional page and document settings for an export: landscape orientation, paper size,
 * margins, title, author, description, keywords and a page range. Each value comes with an
 * IsXDefined property and a ResetX method so callers can tell an explicitly set value from one
 * left at its default. Reference-typed values count as defined when not null, while the boolean
 * and integer values keep a separate flag because false and 0 are valid settings.
 */
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Xceed.Grid.Reporting
{
	public class ExportSettings
	{
		public ExportSettings()
		{
		}

		#region Landscape Public Properties

		public bool Landscape
		{
			get
			{
				return m_landscape;
			}
			set
			{
				// Setting marks the value defined even when it is false, so Landscape = false
				// differs from never setting it.
				m_landscape = value;
				m_isLandscapeDefined = true;
			}
		}

		public bool IsLandscapeDefined
		{
			get
			{
				return m_isLandscapeDefined;
			}
		}

		public void ResetLandscape()
		{
			// Reset restores false and clears the flag.
			m_landscape = false;
			m_isLandscapeDefined = false;
		}

		#endregion

		#region PaperSize Public Properties

		public PaperSize PaperSize
		{
			get
			{
				return m_paperSize;
			}
			set
			{
				// Assigning null makes the paper size undefined again; no separate flag is kept.
				m_paperSize = value;
			}
		}

		public bool IsPaperSizeDefined
		{
			get
			{
				return ( m_paperSize != null );
			}
		}

		public void ResetPaperSize()
		{
			m_paperSize = null;
		}

		#endregion

		#region Margins Public Properties

		public Margins Margins
		{
			get
			{
				return m_margins;
			}
			set
			{
				// As with the paper size, null here means the margins are not defined.
				m_margins = value;
			}
		}

		public bool IsMarginsDefined
		{
			get
			{
				return ( m_margins != null );
			}
		}

		public void ResetMargins()
		{
			m_margins = null;
		}

		#endregion

		#region Title Public Property

		public string Title
		{
			get
			{
				return m_title;
			}
			set
			{
				m_title = value;
			}
		}

		public bool IsTitleDefined
		{
			get
			{
				return ( m_title != null );
			}
		}

		public void ResetTitle()
		{
			m_title = null;
		}

		#endregion Title Public Property

		#region Author Public Property

		public string Author
		{
			get
			{
				return m_author;
			}
			set
			{
				m_author = value;
			}
		}

		public bool IsAuthorDefined
		{
			get
			{
				return ( m_author != null );
			}
		}

		public void ResetAuthor()
		{
			m_author = null;
		}

		#endregion

		#region Description Public Property

		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}

		public bool IsDescriptionDefined
		{
			get
			{
				return ( m_description != null );
			}
		}

		public void ResetDescription()
		{
			m_description = null;
		}

		#endregion Description Public Property

		#region Keywords Public Property

		public string Keywords
		{
			get
			{
				return m_keywords;
			}
			set
			{
				m_keywords = value;
			}
		}

		public bool IsKeywordsDefined
		{
			get
			{
				return ( m_keywords != null );
			}
		}

		public void ResetKeywords()
		{
			m_keywords = null;
		}

		#endregion Keywords Public Property

		#region FromPage Public Properties

		public int FromPage
		{
			get
			{
				return m_fromPage;
			}
			set
			{
				// Any value, including 0 or a negative number, marks the start page defined; no
				// range check is made.
				m_fromPage = value;
				m_isFromPageDefined = true;
			}
		}

		public bool IsFromPageDefined
		{
			get
			{
				return m_isFromPageDefined;
			}
		}

		public void ResetFromPage()
		{
			// Reset returns the value to 0 and clears the flag.
			m_fromPage = 0;
			m_isFromPageDefined = false;
		}

		#endregion FromPage Public Properties

		#region ToPage Public Properties

		public int ToPage
		{
			get
			{
				return m_toPage;
			}
			set
			{
				// ToPage is not compared with FromPage here, so an inverted range is stored as
				// given.
				m_toPage = value;
				m_isToPageDefined = true;
			}
		}

		public bool IsToPageDefined
		{
			get
			{
				return m_isToPageDefined;
			}
		}

		public void ResetToPage()
		{
			m_toPage = 0;
			m_isToPageDefined = false;
		}

		#endregion ToPage Public Properties

		#region Private Members

		private bool m_landscape;
		private bool m_isLandscapeDefined;
		/// <summary>
		/// Null means not defined for this field and the following reference-typed ones.
		/// </summary>
		private System.Drawing.Printing.PaperSize m_paperSize;
		private System.Drawing.Printing.Margins m_margins;
		private string m_title;
		private string m_author;
		private string m_description;
		private string m_keywords;
		private int m_fromPage;
		private bool m_isFromPageDefined;
		private int m_toPage;
		private bool m_isToPageDefined;

		#endregion Private Members
	}
}
