// Stands in for LogicNP.CryptoLicensing.CryptoLicense (CryptoLicensing): a licence code, its storage and its validation.
// The stand-in stores, loads and removes the code in the chosen storage, but it cannot validate a code:
// Status is never Valid, so the add-in's licence check stays in force.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace LogicNP.CryptoLicensing
{
    /// <summary>Stand-in for a licence: keeps the code in a file (ToFile: the given path; ToRegistry: a per-user file standing in for the registry).</summary>
    public class CryptoLicense : System.ComponentModel.License
    {
        private readonly string storagePath;

        public CryptoLicense(LicenseStorageMode storageMode, string path, string validationKey)
        {
            storagePath = storageMode == LicenseStorageMode.ToFile ? path : RegistryStandInPath(validationKey);
        }

        public CryptoLicense(LicenseStorageMode storageMode, string validationKey)
            : this(storageMode, null, validationKey)
        {
        }

        public string LicenseCode { get; set; }

        public override string LicenseKey
        {
            get { return LicenseCode; }
        }

        /// <summary>The stand-in cannot check a code's signature, so no code is ever valid.</summary>
        public LicenseStatus Status
        {
            get { return LicenseStatus.InValid; }
        }

        /// <summary>Nothing is known about a code that cannot be validated: no expiry date.</summary>
        public bool HasDateExpires
        {
            get { return false; }
        }

        public DateTime DateExpires
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>Nothing is known about a code that cannot be validated: no usage-day limit.</summary>
        public bool HasMaxUsageDays
        {
            get { return false; }
        }

        public int RemainingUsageDays
        {
            get { return 0; }
        }

        /// <summary>Writes the licence code to the storage.</summary>
        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(storagePath)));
            File.WriteAllText(storagePath, LicenseCode ?? string.Empty);
        }

        /// <summary>Reads the licence code from the storage; false when none is stored.</summary>
        public bool Load()
        {
            if (!File.Exists(storagePath))
            {
                return false;
            }
            LicenseCode = File.ReadAllText(storagePath);
            return true;
        }

        /// <summary>Removes the licence code from the storage.</summary>
        public void Remove()
        {
            if (File.Exists(storagePath))
            {
                File.Delete(storagePath);
            }
        }

        public override void Dispose()
        {
        }

        private static string RegistryStandInPath(string validationKey)
        {
            string name;
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(validationKey ?? string.Empty));
                name = BitConverter.ToString(hash, 0, 8).Replace("-", string.Empty);
            }
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CryptoLicensing", name + ".lic");
        }
    }
}
