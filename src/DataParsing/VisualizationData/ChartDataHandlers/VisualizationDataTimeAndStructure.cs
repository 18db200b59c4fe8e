/*
 * Collects up to four inherited series (previousYear, actual, forecast, target) into the inherited
 * segments list and then saves them under the given id.
 */
using System.Collections.Generic;
using RalteTra.DataParsing.VisualizationData.ProgramDataHandlers;

namespace RalteTra.DataParsing.VisualizationData.ChartDataHandlers
{
    class VisualizationDataTimeAndStructure : VisualizationData
    {
        public VisualizationDataTimeAndStructure(int columnsPerChart, VisualizationDataOrganizer.CategoriesLocation orientation, bool dateCategories)
            :base(columnsPerChart, orientation, dateCategories)
        {			
		}
  
        public VisualizationDataTimeAndStructure(Dictionary<string,string> properties)
            :base(properties)
        {			
        }

        /// <summary>
        /// Segments are appended in a fixed order and null ones are skipped, so with only actual
        /// and target set, segments gets two entries: actual, then target.
        /// </summary>
        public override void SetData(int id)
        {
            if (previousYear != null) 
            {
			    segments.Add(previousYear);
            }
            if(actual != null)
            {
			    segments.Add(actual);
            }
            if(forecast != null)
            {
                segments.Add(forecast);
            }
            if(target != null)
            {
                segments.Add(target);
            }

            // SaveData is called even when all four series are null.
            SaveData(id);
        }
    }
}
