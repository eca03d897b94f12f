/*
 * Holds the Storage sheet names; Names() yields only CASETABLE, because SHNAME is static readonly.
 */
namespace STF101.Interop.Constants;

public class STORAGESHEET : IExcelNameContainer
{
    public static readonly string SHNAME = "Storage";
    public const string CASETABLE = "Global_CaseTable";
}
