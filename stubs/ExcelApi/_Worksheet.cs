// Stand-in for NetOffice 1.6's ExcelApi.dll, which no registry here serves: only the type Metrics names.
namespace NetOffice.ExcelApi
{
    /// <summary>
    /// Empty here, unlike NetOffice's interface.
    /// </summary>
    public interface _Worksheet
    {
    }
}
