using System;
using System.Collections.Generic;
using RalteTra.VisualizationLogic;

namespace RalteTra.Migration
{
    /// <summary>
    /// Reads chart settings that older versions of the add-in stored differently or not at all.
    /// </summary>
    public static class MigrationHelpers
    {
        /// <summary>
        /// The KPI meaning of a chart from its parsed custom properties. Charts saved before the
        /// setting existed have no "KpiMeaning" entry; they showed a positive variance as good.
        /// </summary>
        public static KpiMeaning MigrateKpiMeaning(Dictionary<string, string> properties)
        {
            string value;
            KpiMeaning kpiMeaning;
            if (properties.TryGetValue("KpiMeaning", out value) && Enum.TryParse(value, out kpiMeaning))
            {
                return kpiMeaning;
            }
            return KpiMeaning.PositiveIsGood;
        }
    }
}
