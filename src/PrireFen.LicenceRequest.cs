using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using System.Threading;
using System.Reflection;
using System.Net.Cache;
using Newtonsoft.Json;
using System.Management;
using System.Globalization;
using Microsoft.Win32;

namespace PrireFen
{
	/// <summary>
	/// The PrireFen add-in allows to send SMS between Outlook and mobile phones.
	/// </summary>
	public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
	{
	/// <summary>
	/// TimerCallback that initiates the request to the licence API to validate the licence status
	/// </summary>
	/// <param name="obj">Object that can be passed through the timer's callback to perform additional actions after the request is done</param>
	public void cbTimerLicenceRequest(Object obj)
	{
		//Stop the Timer
		DebugWrite("MP-LicenceRequest start (async)");
		fTimerLicenceRequest.Change(Timeout.Infinite, Timeout.Infinite);
		try
		{
			//Initialise URL and DATA
			APIResponse mpResponse = execAPICall(apiLicenseURL, null, new { id = fLicenceData.LocKey, app = "Message-People-Outlook-Plugin (Outlook)", sub_app = fLicenceData.LocGUID,
																			version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
																			platform = "SMS.MP", hwid = getHWFingerPrint(),
																			client_info = JsonConvert.SerializeObject(new { os = String.Format("{0:G}", System.Environment.OSVersion.Platform),
																															os_version = System.Environment.OSVersion.ToString(),
																															addon_version = Application.Version,
																															locale = fCurrentCultureInfo.EnglishName, 
																															telemetry_startup = TelemetryStartUpCount, 
																															telemetry_send = TelemetrySendSMSCount})}, false, true, "POST");
			if (mpResponse.StatusCode == 200)
			{
				//License valid. Save information.
				fLicenceData.ID = ""; fLicenceData.Key = ""; fLicenceData.TTL = 30; fLicenceData.TerminationDate = fLicenceData.InstallDate;
				fLicenceData.RefreshDate = fLicenceData.InstallDate; fLicenceData.ValidationDate = ""; fLicenceData.GUID = ""; fLicenceData.HWID = "";
				fLicenceData.FailCount = 0; fLicenceData.LastResponseMessage = "";
				if (mpResponse.existsDataField("licenced") && Convert.ToBoolean(mpResponse.getDataField("licenced", null)))
				{
					if (mpResponse.existsDataField("id")) fLicenceData.ID = Convert.ToString(mpResponse.getDataField("id", null));
					if (mpResponse.existsDataField("key")) fLicenceData.Key = Convert.ToString(mpResponse.getDataField("key", null));
					if (mpResponse.existsDataField("ttl")) fLicenceData.TTL = Convert.ToInt32(mpResponse.getDataField("ttl", null));
					fLicenceData.TerminationDate = DateTime.Now.AddDays(fLicenceData.TTL).ToString("yyyyMMdd");
					fLicenceData.GUID = fLicenceData.LocGUID; fLicenceData.HWID = fLicenceData.LocHWID;

					//Optional fields based on plan: ttt
					if (mpResponse.existsDataField("ttt"))
					{
						DateTime ioDateTime = new DateTime();
						string[] formats = { "yyyyMMdd" };
						try
						{
							if(DateTime.TryParseExact(Convert.ToString(mpResponse.getDataField("ttt", null)), formats, new CultureInfo("en-US"), DateTimeStyles.None, out ioDateTime))
							{
								fLicenceData.TerminationDate = ioDateTime.ToString("yyyyMMdd");
								DateTime dtA = ioDateTime.AddDays(-fLicenceData.TTL);
								DateTime dtB = ioDateTime.AddDays(-5);
								if (dtB < dtA)
									fLicenceData.RefreshDate = dtB.ToString("yyyyMMdd");
								else if (dtA > DateTime.Today)
								{
									fLicenceData.RefreshDate = dtA.ToString("yyyyMMdd");
								}
								else
								{
									//At today is used up, refresh asap
									fLicenceData.RefreshDate = DateTime.Today.AddDays(1).ToString("yyyyMMdd");
								}
							}
						}
						catch (Exception)
						{ }
					}

					fLicenceData.isInvalidated = false; fLicenceData.ValidationDate = DateTime.Today.ToString("yyyyMMdd");
					fLicenceData.LastResponseCode = 0; fLicenceData.LastResponseMessage = "Licenced";

					Version updateVersion = null;
					if (mpResponse.existsDataField("update_version") && Version.TryParse(Convert.ToString(mpResponse.getDataField("update_version", null)), out updateVersion)
						&& (System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.CompareTo(updateVersion) == -1)) fUpdateAvailable = true; else fUpdateAvailable = false;
				}
				else
				{
					//Licence invalidated.
					fLicenceData.isInvalidated = true; fLicenceData.FailCount++; fLicenceData.LastResponseCode = 2; fLicenceData.LastResponseMessage = "Rejected";
				}
			}
			else
			{
				//Error in API call
				DebugWrite("MP-LicenceRequest : call failed (" + mpResponse.ErrorMessage + ")");
				fLicenceData.FailCount++; fLicenceData.LastResponseCode = 3; fLicenceData.LastResponseMessage = mpResponse.ErrorMessage;
			}


		}
		catch (Exception ee)
		{
			DebugWrite("MP-LicenceRequest : call failed (" + ee.Message + ")");
			fLicenceData.FailCount++; fLicenceData.LastResponseCode = 4; fLicenceData.LastResponseMessage = "Request failed: " + ee.Message;
		}
		saveMPLicenceData();
		checkMPLicence();
		fTimerLicenceRequestActive = false;

		//Refresh markers on the composition forms, this is required as the API call is asynchronous, but should be invoked in the same thread
		//Therefore each component that can be opened should be registered globally so that the thread can trigger the refreshes.
		foreach (FormRegionSMSComposer frSMSComposer in fSMSComposerList)
		{
							frSMSComposer.refreshInfoMarker();
		}

		//Callback sepecific to composer that triggered the request
		if((obj != null) && obj is FormRegionSMSComposer)
		{
			((FormRegionSMSComposer)obj).showLicenceMessage(fLicenceData.LastResponseCode, fLicenceData.LastResponseMessage);
		}

		//Refresh license info in settings form if any
		if((obj != null) && obj is FormSMSSettings ) ((FormSMSSettings)obj).refreshLicenceInfo();

	}
	}
}
