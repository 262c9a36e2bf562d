using System;
using LORROLIO.Support.Tools;
using LORROLIO.Support.BusinessLayer;


namespace LORROLIO.Support.Tools
{
	/// <summary>
	/// Encryption engine used to encrypt user data even when user data is in the viewstate.
	/// </summary>
	public class UserEncryption
	{
		#region Data Members

		protected int[] s;
		protected int[] kep;
		protected string path;
		private bool bEngineInited;

		#endregion // Data Members

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public UserEncryption()
		{
			s   = new int [256] ;
			kep = new int [256] ;
			bEngineInited = false;
		}

		#endregion // Constructors

		#region Operations

		/// <summary>
		/// Initializes the encryption engine with a password.
		/// </summary>
		/// <param name="pwd"></param>
		public void EngineIni(string pwd)
		{
			pwd = pwd.ToLower();
			int i, j=0;
			bEngineInited = true;
			for (i=0; i<=255; i++)
			{
				if (j >= pwd.Length)
				{
					j = 0;
				}
				kep[i] = System.Convert.ToInt16 (pwd.Substring (j, 1)[0]);
				j ++;
			}

			for (i=0; i<=255; i++)
			{
				s[i] = i ;
			}
			j = 0;

			for (i=0; i<=255; i++)
			{
				j = (j + s[i] + kep[i]) % 256 ;
				int t = s[i] ;
				s[i] = s[j] ;
				s[j] = t ;
			}

		}

		/// <summary>
		/// Decrypts data encrypted earlier with the encrypt method. The encryption must contain the number representation of each character in hex.
		/// </summary>
		/// <param name="plaintxt"></param>
		/// <returns></returns>
		public string Decrypt(string plaintxt)
		{
			int i, j, k, t;
			int cipher;
			string cipherText="";
			if (!bEngineInited)
			{
				throw new LORROLIOBusinessLogicException( "Engine not initialized with a password." );
			}

			int i1 = 0, j1 = 0;
		
			// Decrypt each hex encoded byte of the string 
			for (int N = 0; N < plaintxt.Length/2; N++) 
			{
				i1 = (i1+1) % 256;
				j1 = (j1+s[i1]) % 256;
				
				int tt = s[i1];
				s[i1] = s[j1];
				s[j1] = tt;
				
				k = s[(s[i1] + s[j1])% 256];
				
				// XOR with the next byte
				int codeChar = int.Parse((string)plaintxt.Substring(N*2, 2),
					System.Globalization.NumberStyles.HexNumber);
				int a = codeChar;
				int cipheredBytes = a ^ k;
				cipherText += System.Convert.ToChar(cipheredBytes);
			}
			return cipherText;
		}

		/// <summary>
		/// Used by the encrypt method.
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		private string MakeHex(int i)
		{
			return string.Format( "{0,2:X2}" , i );
		}

		/// <summary>
		/// Encrypts the specified text with the already specified password and returns a hex encoded number representation of each char.
		/// </summary>
		/// <param name="plaintxt"></param>
		/// <returns></returns>
		public string Encrypt(string plaintxt)
		{
			int i, j, k, t;
			int cipher;
			string cipherText="";
			int i1 = 0, j1 = 0;
			string hexCipherText="";

			if (!bEngineInited)
			{
				throw new LORROLIOBusinessLogicException( "Engine not initialized with a password." );
			}
			
			// Encrypt each byte of the plaintext message 
			for (int N = 0; N < plaintxt.Length; N++) 
			{
				i1 = (i1+1) % 256;
				j1 = (j1+s[i1]) % 256;
				
				int tt = s[i1];
				s[i1] = s[j1];
				s[j1] = tt;
				
				k = s[(s[i1] + s[j1])% 256];
				
				// XOR with the next byte
				int codeChar = (Convert.ToChar(plaintxt.Substring(N,1))) ^ k;
				string hexCodeChar = MakeHex(codeChar);
				hexCipherText += hexCodeChar;
				cipherText += System.Convert.ToChar(codeChar);
			}
			return hexCipherText;
		}

		/// <summary>
		/// Encrypt with the WWW standard.
		/// </summary>
		/// <param name="pwd"></param>
		/// <param name="plaintxt"></param>
		/// <returns></returns>
		public string WWWEncrypt (string pwd, string plaintxt)
		{
			if ( plaintxt == "" )
			{
				return "";
			}
			if ( pwd.Length < 5 )
			{
				pwd = pwd + "acaaca";
			}
			else if ( pwd.Length < 8 )
			{
				pwd = pwd + "mve";
			}
			this.EngineIni( pwd );
			plaintxt = plaintxt + "vanons";
			return this.Encrypt( plaintxt );
		}

		/// <summary>
		/// Decrypt with the WWW standard.
		/// </summary>
		/// <param name="pwd"></param>
		/// <param name="HexText"></param>
		/// <returns></returns>
		public string WWWDecrypt (string pwd, string HexText)
		{
			if ( HexText == "" )
			{
				return "";
			}
			if ( pwd.Length < 5 )
			{
				pwd = pwd + "acaaca";
			}
			else if ( pwd.Length < 8 )
			{
				pwd = pwd + "mve";
			}
			this.EngineIni( pwd );
			string result = this.Decrypt( HexText );
			if ( result.Length < 6 )
			{
				return "MVE131064" ;
			}
			else
			{
				return result.Substring( 0, result.Length - "vanons".Length );
			}
		}

		#endregion // Operations
	}
}
