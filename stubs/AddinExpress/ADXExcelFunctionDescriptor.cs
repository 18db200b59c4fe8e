// Stands in for AddinExpress.MSO.ADXExcelFunctionDescriptor (Add-in Express): describes one worksheet function of an XLL module.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a worksheet function descriptor.</summary>
    public class ADXExcelFunctionDescriptor : Component
    {
        public ADXExcelFunctionDescriptor()
        {
        }

        public ADXExcelFunctionDescriptor(IContainer container)
        {
            container?.Add(this);
        }

        public string FunctionName { get; set; }
        public string Description { get; set; }
    }
}
