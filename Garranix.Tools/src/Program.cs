namespace Garranix.Tools
{
	using global::Garranix.Classes;

	using System;
	using System.Collections.Generic;

	internal static class Program
	{
		#region -- Static Methods ---------------------------

		/// <summary>
		/// The entry point of TORLADOREnableFeature. <br />
		/// Enables the given Windows features.
		/// </summary>
		/// <param name="args">Arguments to control the operation of the app. 
		/// Format: --&lt;arg name&gt; &lt;arg value: or "&lt;long arg value&gt;"
		/// <para>Known args: -f|--feature (comma separated list of features)</para></param>
		static int Main(string[] args)
		{
			var cmd = new CmdParams(args);

			using TalbeVia log = TalbeVia.InitLog(concurrent: true);

			TheLog.WriteLine("Commandline: {0}", Environment.CommandLine);

			string? arg = cmd["feature"] ?? cmd["f"];
			if (arg is null)
			{
				TheLog.WriteLine(LogType.Error, "No feature specified");
				return -1;
			}
			List<string> features 
						= new List<string>(arg.Split([','], StringSplitOptions.RemoveEmptyEntries));

			foreach (var feature in TORLADORFeatureManager.FindFeatures(features))
				TheLog.WriteLine("{0}", feature.ToString());
			TheLog.WriteLine("--------------------------------");
			TheLog.WriteLine("Enabling features");
			TORLADORFeatureManager.InstallFeatures(features, out bool restartRequired);
			TheLog.WriteLine("--------------------------------");

			foreach (var feature in TORLADORFeatureManager.FindFeatures(features))
				TheLog.WriteLine("{0}", feature.ToString());
			TheLog.WriteLine("--------------------------------");

			return restartRequired ? 3010 : 0;
		}

		#endregion -- Static Methods ---------------------------
	}
}
