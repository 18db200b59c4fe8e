// Stands in for Microsoft.Office.Interop.Excel.CustomProperties (Excel object model): a worksheet's custom properties (name/value pairs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Stand-in for a worksheet's custom properties.</summary>
    public interface CustomProperties : IEnumerable
    {
        int Count { get; }
        CustomProperty this[object Index] { get; }
        CustomProperty Add(string Name, object Value);
    }

    /// <summary>The in-memory custom properties.</summary>
    public class CustomPropertiesClass : CustomProperties
    {
        internal readonly List<CustomPropertyClass> items = new List<CustomPropertyClass>();

        public int Count => items.Count;

        public CustomProperty this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    return items.Find(p => p.Name == name);
                }
                return items[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>Adds a property; Excel allows several with the same name.</summary>
        public CustomProperty Add(string Name, object Value)
        {
            var property = new CustomPropertyClass(this, Name, Value);
            items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }
}
