/*
 * Runs a short console walk-through of MeldaZa and exits with 1 when either of the first two steps
 * fails. It first needs settings, from GlobalSession.reload or else OpenGenesisSettings, and then
 * a Login that returns LoginStatus.Success. After sign-in it prints the store found for the
 * session's CO and BRANCH, a document number from GenerateDocNo and the first result value of
 * CreateTrigger. It then calls TriggerUtil.RunTriggers and reads back the row with the highest
 * RECID in appDevicesTriggers to print its STATUS, RES_CODE and RES_MSG.
 */
using System;
using System.Collections.Generic;
using MeldaZa.Controls;
using MeldaZa.Enums;
using MeldaZa.Models;

namespace MeldaZaExample
{
    /// <summary>
    /// Does the host program's part for MeldaZa: loads the settings (or asks for them), signs a
    /// user in, then prints a look-up, a document number and a queued trigger's result.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main()
        {
            // The || short-circuits, so OpenGenesisSettings is called only when reload returns
            // false.
            if (!GlobalSession.reload() && !GlobalSession.OpenGenesisSettings(null, false))
            {
                Console.WriteLine("No complete System settings in torbetec_service.ini.");
                return 1;
            }
            if (GlobalSession.Login(null, "SYS", 0) != LoginStatus.Success)
            {
                Console.WriteLine("Sign-in cancelled.");
                return 1;
            }
            Console.WriteLine("Signed in: " + GlobalSession.USER.USERCODE + " (" + GlobalSession.USER.USERNAME + ")");

            genVIPSTORE store = DBUTILITY.GetStore(GlobalSession.CO, GlobalSession.BRANCH);
            Console.WriteLine(store == null ? "Store: not found" : "Store: " + store.CO + "/" + store.BRANCH + " " + store.CONAME + ", " + store.BRNAME);

            Console.WriteLine("Document number: " + DBUTILITY.GenerateDocNo(GlobalSession.CO, GlobalSession.BRANCH, "SYS", "DOC"));

            genAppTrigger trigger = new genAppTrigger { APPID = GlobalSession.AppID, DEVICE_ID = "DEVICE-1", ACTION = "PUSH", ACTION_TYPE = "LOCAL", PARAM9 = "Hello", DETAILS = "From the MeldaZa example" };
            Console.WriteLine("Trigger queued: " + DBUTILITY.CreateTrigger(trigger).Dictionary_Value(1));
            Dictionary<int, string> run = new TriggerUtil().RunTriggers();
            Console.WriteLine("Triggers run: " + run.Dictionary_Value(1));
            int recid = Convert.ToInt32(GlobalSession.DBSQL.ExecuteScalar("SELECT MAX([RECID]) FROM [appDevicesTriggers]"));
            genAppTrigger back = DBUTILITY.GetAppDeviceTrigger(recid);
            Console.WriteLine("Trigger " + recid + ": STATUS " + back.STATUS + ", RES_CODE " + back.RES_CODE + ", RES_MSG " + back.RES_MSG);
            return 0;
        }
    }
}
