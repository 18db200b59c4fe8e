/*
 * Snapshots a worksheet's custom properties into a dictionary, together with its id and name, at
 * construction; later changes to the sheet are not reflected.
 */
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.ExcelHandlers
{
    public class WorksheetCopyInfo
    {
        public readonly Dictionary<string, string> customProperties;
        public readonly string id;
        public readonly string name;

        public WorksheetCopyInfo(Worksheet worksheet)
        {
            customProperties = new Dictionary<string, string>();

            foreach (CustomProperty property in worksheet.CustomProperties)
            {
                // Dictionary.Add throws on a repeated key, so a duplicate property name aborts the
                // constructor.
                customProperties.Add(property.Name, property.Value);
            }

            LogHelper.Write(DebugLogger.LogOutput.CurrentDevelopment, "Custom properties count in worksheetinfo " + customProperties.Count);

            // The id stays null when no id object is returned for the sheet.
            id = WorksheetHelpers.GetWorksheetID(worksheet)?.Value;
            name = WorksheetHelpers.GetWorksheetName(worksheet);
        }
    }
}
