/*
 * Extends the shared Model with one report object per check, and keeps all of them out of JSON.
 */
using STF101.Interop.Reports.Standard;
using System.Resources;

namespace STF101.Interop
{
    /// <summary>
    /// Main model class
    /// </summary>
    public class ExcelModel : STF101.Models.Model
    {


        /// <summary>
        /// JsonIgnore keeps each report out of Newtonsoft.Json serialization, so a model rebuilt
        /// from JSON has these as null until they are assigned again.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ReportBase BurstReport { get; set; }
        

        [Newtonsoft.Json.JsonIgnore]
        public ReportBase CpbReport { get; set; }
        

        [Newtonsoft.Json.JsonIgnore]
        public ReportBase DccReport { get; set; }
        

        [Newtonsoft.Json.JsonIgnore]
        public ReportBase LccReport { get; set; }
       


    
    }
}
