using System.Collections.Generic;
using RalteTra.Helpers;

namespace RalteTra.Reporting
{
    /// <summary>
    /// Charts that keep their place on the sheet but share one scale. While one of them is
    /// clicked, the charts are put in an Excel group named "RE&lt;id&gt;" so they are selected and
    /// moved together; the group is undone when the selection leaves them, so each chart can be
    /// clicked again.
    /// </summary>
    public class ScaleGroup : Report
    {
        /// <summary>
        /// False while a settings window asks the user for a value, so the group is not undone
        /// in the meantime.
        /// </summary>
        public bool AllowUngroup { get; set; } = true;

        public override ReportType ReportType => ReportType.ScaleGroup;

        public ScaleGroup(int id, IEnumerable<int> chartIds) : base(id, chartIds)
        {
        }

        public override bool ShouldDisplaySettingsForm()
        {
            return false;
        }

        /// <summary>
        /// True while the charts are not in their Excel group.
        /// </summary>
        public bool ShouldGroup()
        {
            var group = ReportHelpers.GetReportShape(id);
            Helpers.Helpers.ReleaseComObject(group);
            return group == null;
        }

        public void GroupTheCharts()
        {
            Helpers.Helpers.ReleaseComObject(GroupCharts(chartIds));
        }

        public void UngroupTheCharts()
        {
            if (!AllowUngroup)
            {
                return;
            }
            var group = ReportHelpers.GetReportShape(id);
            if (group != null)
            {
                Helpers.Helpers.ReleaseComObject(group.Ungroup());
                Helpers.Helpers.ReleaseComObject(group);
            }
        }

        public override void Ungroup()
        {
            AllowUngroup = true;
            UngroupTheCharts();
            base.Ungroup();
        }
    }
}
