/*
 * Polls delivery reports for sent SMS mails each time TimerDLRPull fires. It searches Sent Items
 * for mails whose SMSHandleDLRRequest property is true, skips those whose next request time lies
 * ahead, and for the rest schedules the next attempt with a growing delay. For each sent part
 * still lacking a final state it calls fetchDLR and stores the report history and a state code in
 * numbered user properties on the mail. A mail with no part left pending has its flag cleared, and
 * when no flagged mail remains active the timer is stopped. All state lives in the mail's user
 * properties, so a later run resumes where the last one stopped.
 */
using System;
using System.IO.IsolatedStorage;
using System.Threading;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Outlook;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;

namespace PrireFen
{
    public sealed partial class PrireFen : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        #region DLR-Pull

        public void cbTimerDLRPull(object obj)
        {
            try
            {
                // Filtering Sent Items on SMSHandleDLRRequest relies on that user property being
                // defined for the folder.
                Outlook.MAPIFolder pfSentFolder = this.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);
                // FindNext continues the Find of the same Items object; each read of Folder.Items gives a new one
                Outlook.Items pfSentItems = pfSentFolder.Items;

                object DLRRequestObj = null;

                try
                {
                    // Find throws if the folder does not know the property yet; the handler then
                    // adds it as a yes/no field and repeats the search.
                    DLRRequestObj = pfSentItems.Find("[SMSHandleDLRRequest] = True");
                }
                // Create sample field if not exist
                catch (Exception)
                {
                    try
                    {
                        pfSentFolder.UserDefinedProperties.Add("SMSHandleDLRRequest", Outlook.OlUserPropertyType.olYesNo);
                        DLRRequestObj = pfSentItems.Find("[SMSHandleDLRRequest] = True");
                    }
                    catch (Exception UserPropEx)
                    {
                        if (DebugEnabled)
                        {
                            DebugWrite("Check DLR - find first item failed : " + UserPropEx.Message);
                        }
                        // If even defining the field fails, this run ends without changing the
                        // timer, so it keeps firing on its current schedule.
                        return;
                    }
                }

                // Counts mails still flagged after this run; zero stops the timer at the end.
                int NumActiveItems = 0;
                // One reference time is used for all due and timeout checks, so mails are judged
                // alike even if the run takes a while.
                DateTime currentDate = DateTime.Now;

                while (DLRRequestObj != null)
                {
                    if (DLRRequestObj is Outlook.MailItem)
                    {
                        Outlook.MailItem DLRRequestMail = DLRRequestObj as Outlook.MailItem;

                        // A mail whose next request time is still ahead is counted as active and
                        // left untouched. A missing value defaults to the current time, which is
                        // read after currentDate and so normally counts as not yet due.
                        if (readUserPropertyDef(DLRRequestMail, "SMSNextDLRRequest", DateTime.Now) > currentDate)
                        {
                            NumActiveItems++;
                            DLRRequestObj = pfSentItems.FindNext();
                            continue;
                        }
                        else
                        {
                            if (DebugEnabled)
                            {
                                DebugWrite("Run DLR-Request for Message #" + DLRRequestMail.EntryID);
                            }
                        }

                        // isAborted is set once three days have passed since SMSSendDate; for a
                        // mail sent at 10:00 on day one, that is from 10:00 on day four. A missing
                        // send date defaults to now and never aborts.
                        bool isAborted = false;

                        /*
                         * timeout three days after the send date
                         */

                        if (readUserPropertyDef(DLRRequestMail, "SMSSendDate", DateTime.Now).AddDays(3) <= currentDate)
                        {
                            isAborted = true;

                            if (DebugEnabled)
                            {
                                DebugWrite("DLR-Timeout reached for Message #" + DLRRequestMail.EntryID + " (" + DLRRequestMail.UserProperties["SMSSendDate"].Value + ")");
                            }
                        }
                        else
                        {
                            int nextRetryMinutes;
                            // Delay before the next attempt by request count: 0 or 1 gives 1
                            // minute, 2 gives 5, and from 3 on count × 15, so 3 gives 45 and 10
                            // gives 150 minutes.
                            int requestCount = Convert.ToInt32(readUserPropertyDef(DLRRequestMail, "SMSDLRRequestCount", 0));

                            if (requestCount <= 1)
                            {
                                nextRetryMinutes = 1;
                            }
                            else if (requestCount < 3)
                            {
                                nextRetryMinutes = 5;
                            }
                            else
                            {
                                nextRetryMinutes = requestCount * 15;
                            }

                            // The schedule is written before any report is fetched, so the delay
                            // applies even when every fetch in this run fails; an aborted mail
                            // keeps its old schedule.
                            setUserProperty(DLRRequestMail, "SMSLastDLRRequest", currentDate, Outlook.OlUserPropertyType.olDateTime);

                            setUserProperty(DLRRequestMail, "SMSNextDLRRequest", currentDate.AddMinutes(nextRetryMinutes), Outlook.OlUserPropertyType.olDateTime);

                            setUserProperty(DLRRequestMail, "SMSDLRRequestCount", requestCount + 1, Outlook.OlUserPropertyType.olInteger);
                        }

                        bool isPending = false;

                        // SMSCount is read again on each pass, and the index becomes the property
                        // suffix, so part 0 uses SMSID0, SMSSendState0, SMSDLRState0 and so on.
                        for (int i = 0; Convert.ToInt32(readUserPropertyDef(DLRRequestMail, "SMSCount", 0)) > i; i++)
                        {
                            String SMSEntry = Convert.ToString(i);

                            String SMScliMsgID = Convert.ToString(readUserPropertyDef(DLRRequestMail, "SMSID" + SMSEntry, ""));

                            if (!String.IsNullOrEmpty(SMScliMsgID))
                            {
                                // Parts not marked as sent are skipped and do not count as
                                // pending.
                                if (readUserPropertyDef(DLRRequestMail, "SMSSendState" + SMSEntry, false))
                                {
                                    int SMSProcessState = Convert.ToInt32(readUserPropertyDef(DLRRequestMail, "SMSDLRState" + SMSEntry, (int)0));

                                    switch (SMSProcessState)
                                    {
                                        // States 2 (delivered), 4 (failed), 5 (timeout reported)
                                        // and 6 (given up without report) are final, so continue
                                        // moves on to the next part; 0 and 3 are polled again.
                                        case 2:
                                        case 4:
                                        case 5:
                                        case 6:
                                            /*
                                             *  Do nothing : Status reached
                                             */
                                            continue;

                                        default:
                                            break;
                                    }

                                    if (DebugEnabled)
                                    {
                                        DebugWrite("Fetch DLR's for SMS \"" + SMScliMsgID + "\" in Message #" + DLRRequestMail.EntryID);
                                    }

                                    DLRData newMessageData;

                                    if (fetchDLR(SMScliMsgID, out newMessageData))
                                    {
                                        // Initialized false means the gateway answered without a
                                        // report, which is handled below like a failed fetch.
                                        if (newMessageData.Initialized)
                                        {
                                            // SMSDLRCount numbers the reports kept per part. For
                                            // example, the second report for part 0 is stored
                                            // under SMSDLRData0EC1, SMSDLRData0RC1, SMSDLRData0ER1
                                            // and SMSDLRData0TS1.
                                            int SMSDLRCnt = readUserPropertyDef(DLRRequestMail, "SMSDLRCount" + SMSEntry, 0);

                                            String SMSDLRCntStr = Convert.ToString(SMSDLRCnt);

                                            setUserProperty(DLRRequestMail, "SMSDLRCount" + SMSEntry, SMSDLRCnt + 1, Outlook.OlUserPropertyType.olInteger);

                                            setUserProperty(DLRRequestMail, "SMSDLRData" + SMSEntry + "EC" + SMSDLRCntStr, newMessageData.DNEC, Outlook.OlUserPropertyType.olText);
                                            setUserProperty(DLRRequestMail, "SMSDLRData" + SMSEntry + "RC" + SMSDLRCntStr, newMessageData.DNRC, Outlook.OlUserPropertyType.olText);
                                            setUserProperty(DLRRequestMail, "SMSDLRData" + SMSEntry + "ER" + SMSDLRCntStr, newMessageData.ERROR, Outlook.OlUserPropertyType.olText);
                                            setUserProperty(DLRRequestMail, "SMSDLRData" + SMSEntry + "TS" + SMSDLRCntStr, newMessageData.SCTS, Outlook.OlUserPropertyType.olText);

                                            // DNEC picks the state: 0 stores 2, 1 stores 3 and
                                            // stays pending, 2 stores 4, 3 stores 5. A value
                                            // Convert.ToInt32 cannot read throws and ends the
                                            // whole run in the outer handler.
                                            switch (Convert.ToInt32(newMessageData.DNEC))
                                            {
                                                case 0:
                                                    if (DebugEnabled)
                                                    {
                                                        DebugWrite("Success-DLR found for Message \"" + SMScliMsgID + "\" (" + newMessageData.SCTS.ToString() + ")");
                                                    }
                                                    setUserProperty(DLRRequestMail, "SMSDLRState" + SMSEntry, 2, Outlook.OlUserPropertyType.olInteger);
                                                    break;

                                                case 1:
                                                    if (DebugEnabled)
                                                    {
                                                        DebugWrite("Delay-DLR found for Message \"" + SMScliMsgID + "\" (" + newMessageData.DNRC.ToString() + " - " + newMessageData.SCTS.ToString() + ")");
                                                    }
                                                    setUserProperty(DLRRequestMail, "SMSDLRState" + SMSEntry, 3, Outlook.OlUserPropertyType.olInteger);
                                                    // The reason text is looked up as
                                                    // "Core_DeliveryReasonCode_" plus DNRC, then as the
                                                    // default reason resource, then the literal text.
                                                    setUserProperty(DLRRequestMail, "SMSDLRStateRCStr" + SMSEntry, getRessourceString("DeliveryReasonCode_" + newMessageData.DNRC, getRessourceString("DeliveryReasonCode_Default", "unknown reason code")), Outlook.OlUserPropertyType.olText);
                                                    isPending = true;
                                                    break;

                                                case 2:
                                                    if (DebugEnabled)
                                                    {
                                                        DebugWrite("Fail-DLR found for Message \"" + SMScliMsgID + "\" (" + newMessageData.DNRC.ToString() + " - " + newMessageData.ERROR.ToString() + " - " + newMessageData.SCTS.ToString() + ")");
                                                    }
                                                    setUserProperty(DLRRequestMail, "SMSDLRState" + SMSEntry, 4, Outlook.OlUserPropertyType.olInteger);
                                                    setUserProperty(DLRRequestMail, "SMSDLRStateRCStr" + SMSEntry, getRessourceString("DeliveryReasonCode_" + newMessageData.DNRC, getRessourceString("DeliveryReasonCode_Default", "unknown reason code")), Outlook.OlUserPropertyType.olText);
                                                    break;

                                                case 3:
                                                    if (DebugEnabled)
                                                    {
                                                        DebugWrite("Timeout-DLR found for Message \"" + SMScliMsgID + "\" (" + newMessageData.DNRC.ToString() + " - " + newMessageData.ERROR.ToString() + " - " + newMessageData.SCTS.ToString() + ")");
                                                    }
                                                    setUserProperty(DLRRequestMail, "SMSDLRState" + SMSEntry, 5, Outlook.OlUserPropertyType.olInteger);
                                                    break;

                                                // An unknown code keeps the part pending and leaves
                                                // its stored state unchanged, so it is polled again
                                                // on the next run.
                                                default:
                                                    if (DebugEnabled)
                                                    {
                                                        DebugWrite("Unknown-DLR found for Message \"" + SMScliMsgID + "\" (" + newMessageData.DNEC.ToString() + ")");
                                                    }
                                                    isPending = true;
                                                    break;
                                            }


                                            // The time of the latest report is recorded for every
                                            // recognized or unknown code.
                                            setUserProperty(DLRRequestMail, "SMSDLRDate" + SMSEntry, DateTime.Now, Outlook.OlUserPropertyType.olDateTime);
                                        }
                                        else
                                        {
                                            if (DebugEnabled)
                                            {
                                                DebugWrite("No DLR found for Message \"" + SMScliMsgID + "\" in Message #" + DLRRequestMail.EntryID);
                                            }

                                            // Once the three-day limit has passed, a part still
                                            // without a report is closed with state 6 so it stops
                                            // being polled.
                                            if (isAborted)
                                            {
                                                if (DebugEnabled)
                                                {
                                                    DebugWrite("DLR-Timeout reached for Message \"" + SMScliMsgID + "\"");
                                                }

                                                setUserProperty(DLRRequestMail, "SMSDLRState" + SMSEntry, 6, Outlook.OlUserPropertyType.olInteger);
                                                setUserProperty(DLRRequestMail, "SMSDLRDate" + SMSEntry, DateTime.Now, Outlook.OlUserPropertyType.olDateTime);
                                            }
                                            else
                                            {
                                                isPending = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (DebugEnabled)
                                        {
                                            DebugWrite("Fetch DLR failed  for SMS \"" + SMScliMsgID + "\" in Message #" + DLRRequestMail.EntryID);
                                        }

                                        // after the timeout the item is given up as without a report, as above
                                        if (isAborted)
                                        {
                                            setUserProperty(DLRRequestMail, "SMSDLRState" + SMSEntry, 6, Outlook.OlUserPropertyType.olInteger);
                                            setUserProperty(DLRRequestMail, "SMSDLRDate" + SMSEntry, DateTime.Now, Outlook.OlUserPropertyType.olDateTime);
                                        }
                                        else
                                        {
                                            isPending = true;
                                        }
                                    }
                                }
                            }
                        }

                        // disable dlr requests
                        if (!isPending)
                        {
                            // With nothing pending, including when SMSCount is 0 or every part was
                            // already final, the flag is cleared so Find no longer matches this
                            // mail.
                            setUserProperty(DLRRequestMail, "SMSHandleDLRRequest", false, Outlook.OlUserPropertyType.olYesNo);

                            if (DebugEnabled)
                            {
                                DebugWrite("Disable DLR-RequestHandler for Message #" + DLRRequestMail.EntryID);
                            }
                        }

                        // Save runs only when properties changed, so mails that were merely read
                        // are not rewritten.
                        if (!DLRRequestMail.Saved)
                        {
                            DLRRequestMail.Save();
                        }

                        // The flag is read back after saving, so a mail counts as active only if
                        // it will be searched again.
                        if (readUserPropertyDef(DLRRequestMail, "SMSHandleDLRRequest", false))
                        {
                            NumActiveItems++;
                        }
                    }

                    // FindNext continues the same search from the current mail.
                    DLRRequestObj = pfSentItems.FindNext();
                }

                if (NumActiveItems == 0)
                {
                    if (DebugEnabled)
                    {
                        DebugWrite("Disable DLR-Pull-Thread (no aktiv item) - Delay : Infinite Intervall : Infinite");
                    }

                    // The timer stays stopped until Change is called on it again.
                    TimerDLRPull.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                }
            }
            catch (Exception unhandledEx)
            {
                // This message is written whether or not DebugEnabled is set, and the timer's
                // schedule is not changed here.
                DebugWrite("Disable DLR-Pull-Thread"
                    + " (Unhandled Exception occurred) - Delay : Infinite"
                    + " Intervall : Infinite" + Environment.NewLine
                    + unhandledEx.Message + Environment.NewLine
                    + unhandledEx.Source + Environment.NewLine
                    + unhandledEx.StackTrace);
            }
        }

        #endregion
    }
}
