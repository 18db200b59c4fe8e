// Stands in for Microsoft.Office.Interop.Excel.CustomProperty (Excel object model): one custom property of a worksheet.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a worksheet custom property; Value is dynamic as with embedded interop types.</summary>
    public interface CustomProperty
    {
        string Name { get; set; }
        dynamic Value { get; set; }
        void Delete();
    }

    /// <summary>The in-memory custom property.</summary>
    public class CustomPropertyClass : CustomProperty
    {
        private readonly CustomPropertiesClass owner;

        public CustomPropertyClass(CustomPropertiesClass owner, string name, object value)
        {
            this.owner = owner;
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public dynamic Value { get; set; }

        public void Delete()
        {
            owner.items.Remove(this);
        }
    }
}
