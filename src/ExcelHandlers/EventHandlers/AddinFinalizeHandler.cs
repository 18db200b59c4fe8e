/*
 * Disposes the license object held by the running add-in module instance.
 */
using System.ComponentModel;
using RalteTra.Licensing;

namespace RalteTra.src.ExcelHandlers.EventHandlers
{
    internal class AddinFinalizeHandler
    {
        public static void Handle()
        {         
            License license = AddinModule.CurrentInstance.license;
            license.Dispose();
        }
    }
}
