/*
 * Starts the platform runtime and the connection cache, and blocks loading of other runtime
 * versions. It checks out a license feature and can run under another Windows identity given on
 * the command line. It then runs the main form with a BlueFusionEdit helper and, once the form
 * closes, tears everything down in reverse order.
 */
using System;
using FendeVel.Unity.DotNetBaseCpp;
using FendeVel.Unity.DotNetCurVer;
using FendeVel.Unity.DataAccess;
using FendeVel.Platform;
using System.Windows.Forms;

namespace FendeVel.ParseTool
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			string errMsg;
			if (!DFCurVer.StartupApplication(false, out errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			DFConnCacheSingleton.Startup();

			// disallow loading DotNetBase versions other than the current version
			DFCurVer.DisableCompatibleVersionLoading();

			Licensing licensing = new Licensing();
			licensing.Initialize();

			if (!licensing.CheckLicense(Features.DataNormCluster, ref errMsg))
			{
				MessageBox.Show(errMsg, ParseTool.Properties.Resources.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			bool asUser = false;
			bool asPassword = false;
			bool asWindowsIdentity = false;
			String userName = "";
			String password = "";

			// parse args
			foreach (String arg in args)
			{
				// Each -ASUSER or -ASPWD flag, matched without case, marks the next argument as
				// its value, which is passed through DfUtil.DecryptString. Other arguments are
				// ignored.
				if (asUser)
				{
					userName = DfUtil.DecryptString(arg);
					asUser = false;
				}
				else if (asPassword)
				{
					password = DfUtil.DecryptString(arg);
					asPassword = false;
				}
				else if (String.Compare(arg, "-ASUSER", true) == 0)
				{
					asUser = true;
				}
				else if (String.Compare(arg, "-ASPWD", true) == 0)
				{
					asPassword = true;
				}
			}

			// The identity is switched only when a user name was given. Any exception leaves the
			// tool running as the current user, and asWindowsIdentity records whether
			// ReleaseIdentity is needed.
			if (!String.IsNullOrEmpty(userName))
			{
				try
				{
					String invIdent = null;
					asWindowsIdentity = PlatformIdentity.EstablishIdentity(userName, password, ref invIdent);
				}
				catch (Exception)
				{
					// do no harm
				}
			}

			ParseToolForm mainForm = new ParseToolForm();
			BlueFusionEdit bfHelper = new BlueFusionEdit();
			mainForm.BlueFusion = bfHelper;
			Application.Run(mainForm);
			// The helper is closed after the form exits and before the license is released.
			bfHelper.Close();

			licensing.FreeLicense(Features.DataNormCluster);
			licensing.ShutDown();

			if (asWindowsIdentity)
			{
				try
				{
					PlatformIdentity.ReleaseIdentity();
				}
				catch (Exception)
				{
					// do no harm
				}
			}

			DFConnCacheSingleton.Shutdown();
			DFCurVer.ShutdownApplication();
		}
	}
}
