// Stands in for LogicNP.CryptoLicensing.LicenseStorageMode (CryptoLicensing): where a licence code is kept.
namespace LogicNP.CryptoLicensing
{
    public enum LicenseStorageMode
    {
        ToFile,
        ToRegistry
    }
}
