/*
 * Manages the add-in's license through the CryptoLicensing library: creating a trial, loading,
 * activating and checking the license. The license is stored in the registry or in a key file in
 * the install directory, as useLicenseKeyFile decides. GetLicense creates fresh license objects,
 * while the expiry and status queries read the license held on AddinModule.CurrentInstance, so
 * that license must be set before they are called. CheckLicenseStatus turns any status other than
 * Valid into a dialog and a call to DisableZebra, and uses the NotifiedAboutExpiry setting so that
 * the expiry dialogs appear only once.
 */
using System;
using System.Globalization;
using System.IO;
using LogicNP.CryptoLicensing;
using RalteTra.Forms.Licence;
using RalteTra.Forms;
using RalteTra.Helpers;
using RalteTra.Logging;

namespace RalteTra.Licensing
{
    class LicenseHandler
    {
        private const string validationKey = "<VALIDATION_KEY>";
        private const string LICENSE_FILE_NAME = "licence.key";

        /// <summary>
        /// Chooses file storage over registry storage. It must be set before any license is built,
        /// because GetLicense and StartTrial read it on every call.
        /// </summary>
        public static bool useLicenseKeyFile = false;

        public static bool IsFirstTimeRun()
        {
            var license = GetLicense();
            // Load returning false means no stored license could be loaded, and that is treated as
            // a first run.
            return !license.Load();
        }

        internal static void HandleFirstRun(bool isNormalRelease)
        {
            // When neither flag is set, the welcome screen is skipped.
            if (isNormalRelease || useLicenseKeyFile)
                new WelcomeScreenSwitcher().ShowDialog();
        }

        public static CryptoLicense StartTrial()
        {
            CryptoLicense license = null;
            if (useLicenseKeyFile)
            {
                //Set license local storage mode and location
                license = new CryptoLicense(LicenseStorageMode.ToFile, Path.Combine(FilesystemHelpers.GetInstallDirectoryPath(), LICENSE_FILE_NAME), validationKey)
                {
                    LicenseCode = "<TRIAL_LICENSE_CODE>",
                };
            }
            else
            {
                //Set license local storage mode and location
                license = new CryptoLicense(LicenseStorageMode.ToRegistry, validationKey)
                {
                    LicenseCode = "<TRIAL_LICENSE_CODE>",
                };
            }

            // Save writes the trial code to the chosen store, and Load then reads it back so the
            // returned object carries its loaded state.
            license.Save();
            license.Load();

            return license;
        }

        public static DateTime GetLicenseExpiration()
        {
            return AddinModule.CurrentInstance.license.DateExpires;
        }

        public static string GetTrialExpiration()
        {
            return AddinModule.CurrentInstance.license.RemainingUsageDays.ToString(CultureInfo.InvariantCulture);
        }

        public static bool IsTrialLicense()
        {
            return AddinModule.CurrentInstance.license.HasMaxUsageDays;
        }

        private static bool IsFullLicense()
        {
            return AddinModule.CurrentInstance.license.HasDateExpires;
        }

        public static CryptoLicense GetActiveLicense()
        {
            var license = GetLicense();
            license.Load();
            return license;
        }

        public static int RemainingDays()
        {
            // A license with an expiry date is counted by date; otherwise the library's remaining
            // usage days are returned.
            if (IsFullLicense())
            {
                var currentTime = DateTime.Now;
                // TimeSpan.Days truncates toward zero: with 2.9 days left this gives 2, and it
                // only turns negative once a full day has passed beyond the expiry.
                var remainingDays = (AddinModule.CurrentInstance.license.DateExpires - currentTime).Days;
                return remainingDays;
            }
            return AddinModule.CurrentInstance.license.RemainingUsageDays;
        }

        public static CryptoLicense Activate(string licenseString)
        {
            var license = GetLicense();
            license.LicenseCode = licenseString;

            // Only a valid code is saved and installed as the current license. The expiry flag is
            // then reset, so a later expiry of the new license shows its dialog again.
            if (IsValidLicense(license))
            {
                license.Save();
                AddinModule.CurrentInstance.license = license;
                AddinModule.CurrentInstance.userSettings.NotifiedAboutExpiry = false;
            }
            else
            {
                LogHelper.Write(DebugLogger.LogOutput.Licensing, "License activation failed.");
                LogHelper.Write(DebugLogger.LogOutput.Licensing, "License status: " + license.Status);
                // On failure the code is saved, loaded and then removed from the store. The
                // rejected object is still returned, so the caller can read its Status.
                license.Save();
                license.Load();
                license.Remove();
            }

            return license;
        }

        public static void CheckLicenseStatus()
        {
            switch (AddinModule.CurrentInstance.license.Status)
            {
                case LicenseStatus.Expired:
                    // The first time an expiry is seen, the dialog is shown and the flag is set.
                    // Later checks only call DisableZebra.
                    if (AddinModule.CurrentInstance.userSettings.NotifiedAboutExpiry == false)
                    {
                        // Passes false for a dated license's expiry, while the usage-day and
                        // evaluation cases below pass true.
                        new Expired(false) { Topmost = true }.ShowDialog();
                        AddinModule.CurrentInstance.userSettings.NotifiedAboutExpiry = true;
                        AddinModule.CurrentInstance.DisableZebra();
                    }
                    else
                        AddinModule.CurrentInstance.DisableZebra();
                    break;

                // Unlike expiry, a tampered evaluation shows its dialog on every check, because no
                // flag is kept for it.
                case LicenseStatus.EvaluationTampered:

                    var tt = new MessageBox("System time changed. RalteTra trial expired.", null);
                    tt.Topmost = true;
                    tt.ShowDialog();
                    AddinModule.CurrentInstance.DisableZebra();
                    break;

                case LicenseStatus.InValid:
                    var invalidLicense = new MessageBox("Invalid RalteTra license.", null);
                    invalidLicense.Topmost = true;
                    invalidLicense.ShowDialog();
                    AddinModule.CurrentInstance.DisableZebra();
                    break;

                case LicenseStatus.UsageDaysExceeded:
                case LicenseStatus.EvaluationExpired:
                    if (AddinModule.CurrentInstance.userSettings.NotifiedAboutExpiry == false)
                    {
                        new Expired(true) { Topmost = true }.ShowDialog();
                        AddinModule.CurrentInstance.userSettings.NotifiedAboutExpiry = true;
                        AddinModule.CurrentInstance.DisableZebra();
                    }
                    else
                        AddinModule.CurrentInstance.DisableZebra();
                    break;

                // Valid is the only status that leaves the add-in untouched and shows no dialog.
                case LicenseStatus.Valid:
                    break;

                // Any other status gets a generic dialog and is disabled in the same way.
                default:
                    var invalid = new MessageBox("RalteTra license invalid or expired.", null);
                    invalid.Topmost = true;
                    invalid.ShowDialog();
                    AddinModule.CurrentInstance.DisableZebra();
                    break;
            }
        }

        public static bool IsValidLicense(CryptoLicense license)
        {
            return license.Status == LicenseStatus.Valid;
        }

        /// <summary>
        /// Each call returns a new, unloaded object bound to the current storage choice, so callers
        /// must Load it or assign a LicenseCode themselves.
        /// </summary>
        private static CryptoLicense GetLicense()
        {
            if (useLicenseKeyFile)
            {
                return new CryptoLicense(LicenseStorageMode.ToFile, Path.Combine(FilesystemHelpers.GetInstallDirectoryPath(), LICENSE_FILE_NAME), validationKey);
            }
            return new CryptoLicense(LicenseStorageMode.ToRegistry, validationKey);
        }
    }
}
