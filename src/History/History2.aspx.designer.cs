public partial class History_History2
{
    protected global::Stubs.ReportWindow c1rpt;
}
