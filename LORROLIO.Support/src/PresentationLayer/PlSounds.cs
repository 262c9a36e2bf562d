/*
 * Plays wave files for application events through one shared SoundPlayer. The public Play maps
 * each event to a file name and drops the optional ones unless the MultimediaEvents setting is
 * YES. It then prefixes the SoundDirectory setting and passes the path to the private Play, which
 * starts playback and ignores any exception. StopPlay halts whatever that shared player is
 * playing.
 */
using System;
using System.Runtime.InteropServices;
using System.Media;

namespace LORROLIO.Support.PresentationLayer
{	
	/// <summary>
	/// Summary description for PlSounds.
	/// </summary>
	public class PlSounds
	{
		public PlSounds()
		{
		}

		/// <summary>
		/// Every member has a case in Play; a new member without one is never played and makes Play
		/// return false.
		/// </summary>
		public enum LORROLIOSoundEvents
		{
			StartApplication = 1,
			StopApplication = 2,
			UserAttention = 3,
			UnknownSku = 4,
			Connecting = 5,
			AccessDenied = 6,
			Connected = 7,            
			LogonSuccess = 8,
			Warning = 9,
			Working = 10,
			EnterData = 11,
			TransferComplete = 12,
            Logon = 13,
            MobileXError = 14,
            MobileXOK = 15,
            ReadyToReceiveEntry = 16
		};

		/// <summary>
		/// The sound player.
		/// </summary>
		private static SoundPlayer myPlayer = new SoundPlayer();

		/// <summary>
		/// Play an event. The event is mapped to a soundfile that then is played.
		/// </summary>
		/// <param name="SoundName"></param>
		/// <returns></returns>
		private static bool Play(string SoundName)
		{
			// SoundPlayer.Play loads and plays the file asynchronously; a missing or unreadable
			// file throws, the exception is swallowed, and so this always returns true.
			myPlayer.SoundLocation = SoundName;
			try
			{
                myPlayer.Play();
			}
			catch (Exception)
			{
			}
			return true;
		}

		/// <summary>
		/// Play an event. The event is mapped to soundfile that is played.
		/// </summary>
		/// <param name="soundEvent"></param>
		/// <returns></returns>
		public static bool Play(LORROLIOSoundEvents soundEvent)
		{
			// Optional sounds (app specfic events)
			//  Start app
			//  Exit app
			//  User attention
			//  Connecting
			//  Access denied
			//  Logon Success
			//  Connected
			//  Enter data
			//  Transfer complete
			//  LogOn
            //  MobileXOK

			// Always played
			//  Warning
			//  Working
            //  Unknown Sku
            //  MobileXError
            //  ReadyToReceiveEntry

			string strSoundname = string.Empty;

			// Warning, Working, ReadyToReceiveEntry, MobileXError and UnknownSku always get a
			// file; every other event gets one only when OptionalSoundsEnabled is true, and that
			// setting is read afresh for each event.
			switch(soundEvent) 
			{
				case LORROLIOSoundEvents.StartApplication:
					if (OptionalSoundsEnabled) strSoundname = "StartApplication.wav";
					break;
				case LORROLIOSoundEvents.StopApplication:
					if (OptionalSoundsEnabled) strSoundname = "StopApplication.wav";
					break;
				case LORROLIOSoundEvents.UserAttention:
					if (OptionalSoundsEnabled) strSoundname = "UserAttention.wav";
					break;
                case LORROLIOSoundEvents.Connecting:
                    if (OptionalSoundsEnabled) strSoundname = "Accessing.wav";
                    break;
				case LORROLIOSoundEvents.AccessDenied:
					if (OptionalSoundsEnabled) strSoundname = "Access_denied.wav";
					break;
				case LORROLIOSoundEvents.LogonSuccess:
					if (OptionalSoundsEnabled) strSoundname = "Command_codes_verified.wav";
					break;
				case LORROLIOSoundEvents.Connected:
					if (OptionalSoundsEnabled) strSoundname = "Link_established.wav";
					break;
				case LORROLIOSoundEvents.Warning:
					strSoundname = "Warnig.wav";
					break;
				case LORROLIOSoundEvents.Working:
					strSoundname = "Working.wav";
					break;
				case LORROLIOSoundEvents.EnterData:
					if (OptionalSoundsEnabled) strSoundname = "Enter_when_ready.wav";
					break;
                case LORROLIOSoundEvents.ReadyToReceiveEntry:
                    strSoundname = "ReadyToReceiveEntry.wav";
                    break;
				case LORROLIOSoundEvents.TransferComplete:
					if (OptionalSoundsEnabled) strSoundname = "Transfer_complete.wav";
					break;
                case LORROLIOSoundEvents.MobileXError:
                    strSoundname = "MobileXError.wav";
                    break;
                case LORROLIOSoundEvents.MobileXOK:
                    if (OptionalSoundsEnabled) strSoundname = "MobileXOK.wav";
                    break;
				case LORROLIOSoundEvents.Logon:
					if (OptionalSoundsEnabled) strSoundname = "Please_input_command_codes.wav";
					break;
				case LORROLIOSoundEvents.UnknownSku:
					 strSoundname = "UnknownSku.wav";
					break;

			}
			
			// An empty name means the event is optional and disabled, or unmapped, so nothing
			// plays and false is returned; otherwise the result comes from the private Play, which
			// is always true.
			if (strSoundname!=String.Empty)
			{
				return Play(ExpandSoundName(strSoundname));
			}
			else
				return false;
		}

		/// <summary>
		/// Checks the application settings to see if additional sounds are to be played.
		/// This feature is useful in sound intensive environments, where certain sounds
		/// are usefull, others are not.
		/// </summary>
		public static bool OptionalSoundsEnabled
		{
			get
			{
				string sMultimediaEvents=LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("MultimediaEvents");
				// YES in any casing enables optional sounds; a missing setting or any other value
				// disables them.
				if (sMultimediaEvents!=null && sMultimediaEvents.ToUpper().Equals("YES"))
					return true;
				else
					return false;
			}
		}

		/// <summary>
		/// Get the correct configured sounddirectory and return a complete path and filename of the wav file.
		/// </summary>
		/// <param name="sSoundName"></param>
		/// <returns></returns>
		private static string ExpandSoundName(string sSoundName)
		{
			string sDir=LORROLIO.Support.Tools.GlobalSettings.GetAppSetting("SoundDirectory");

			// A missing or empty SoundDirectory leaves just a leading backslash, giving
			// "\Working.wav" relative to the current drive's root; with C:\Sounds the result is
			// C:\Sounds\Working.wav, and a directory ending in a backslash gets a doubled
			// separator.
			if (sDir==null || sDir==String.Empty)
				sDir=String.Empty;
			else if (!System.IO.Path.IsPathRooted(sDir))
				// A relative folder (the shipped "Sounds") is the program's own subfolder, wherever
				// the program is started from; Mono's SoundPlayer takes no relative location.
				sDir=System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sDir);

			return sDir+"\\"+sSoundName;
		}
		
		/// <summary>
		/// Stop playing of the current sound.
		/// This is usefull if a program is running late. Or if a message dialog is released.
		/// </summary>
		public static void StopPlay() 
		{
            // Stops only the shared player, which cuts off the sound the last Play started.
            myPlayer.Stop();
		}
		

	}
}
