// Stands in for AddinExpress.MSO.ADXExcelFunctionCategory (Add-in Express): a category of worksheet functions in Excel's function wizard.
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for a worksheet function category.</summary>
    public class ADXExcelFunctionCategory : Component
    {
        public ADXExcelFunctionCategory()
        {
        }

        public ADXExcelFunctionCategory(IContainer container)
        {
            container?.Add(this);
        }

        public string CategoryName { get; set; }

        /// <summary>The functions of this category.</summary>
        public System.Collections.Generic.List<ADXExcelFunctionDescriptor> FunctionDescriptors { get; } = new System.Collections.Generic.List<ADXExcelFunctionDescriptor>();
    }
}
