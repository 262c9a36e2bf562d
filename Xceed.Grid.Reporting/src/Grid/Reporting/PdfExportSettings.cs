using System;
namespace Xceed.Grid.Reporting
{
  public class PdfExportSettings : ExportSettings
  {
    public PdfExportSettings()
    {}

    private string m_encryptionPassword = String.Empty;

	/// <summary>
	/// Gets or sets an encryption password.
	/// </summary>
    public string EncryptionPassword
    {
      get
      {
        return m_encryptionPassword;
      }

      set
      {
        if (value == null)
          throw new ArgumentNullException("EncryptionPassword");
        m_encryptionPassword = value;
      }
    }

		/// <summary>
		/// Informs whether this property is specified,
		/// (i.e. it is not default value of this property).
		/// </summary>
    public bool IsEncryptionPasswordDefined
    {
      get
      {
        return m_encryptionPassword.Length > 0;
      }
    }

		/// <summary>
		/// Resets <see cref="PdfExportSettings.EncryptionPassword"/> to its
		/// default value.
		/// </summary>
    public void ResetEncryptionPassword()
    {
      m_encryptionPassword = String.Empty;
    }


		private bool m_useCompression;

    private bool m_isUseCompressionDefined;

		/// <summary>
		/// Gets or sets whether export uses compression.
		/// </summary>
    public bool UseCompression
    {
      get
      {
        return m_useCompression;
      }

      set
      {
        m_useCompression = value;
        m_isUseCompressionDefined = true;
      }
    }

		/// <summary>
		/// Informs whether this property is specified,
		/// (i.e. it is not default value of this property).
		/// </summary>
    public bool IsUseCompressionDefined
    {
      get
      {
        return m_isUseCompressionDefined;
      }
    }

		/// <summary>
		/// Resets <see cref="PdfExportSettings.UseCompression"/> to its
		/// default value.
		/// </summary>
    public void ResetUseCompression()
    {
      m_useCompression = false;
      m_isUseCompressionDefined = false;
    }
  }
}
