namespace PsidWebApplication {
    
    
    public partial class ChartAuditSummary {
        
        /// <summary>
        /// chAuditSummary control.
        /// </summary>
        protected global::System.Web.UI.DataVisualization.Charting.Chart chAuditSummary;
    }
}
