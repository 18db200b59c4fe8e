// Stands in for LogicNP.CryptoLicensing.LicenseStatus (CryptoLicensing): the result of validating a licence code.
namespace LogicNP.CryptoLicensing
{
    public enum LicenseStatus
    {
        Valid,
        InValid,
        Expired,
        UsageDaysExceeded,
        EvaluationExpired,
        EvaluationTampered
    }
}
