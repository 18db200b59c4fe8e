/*
 * Tests that user settings and getting-started progress persist to an XML file and fall back to
 * defaults when that file is damaged. They also test that number formats built from a scale, a
 * decimal count and a symbol can be parsed back into those three values. Each settings test works
 * in its own random temp folder.
 */
using System.IO;
using RalteTra.Exporting;
using RalteTra.Helpers;
using RalteTra.Settings;
using Xunit;

namespace RalteTra.Tests
{
    public class SharedTests
    {
        /// <summary>
        /// Only builds the path. The random folder is not created here, so UserSettings must create
        /// it when it writes.
        /// </summary>
        private static string TempFile(string name)
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            return Path.Combine(folder, name);
        }

        [Fact]
        public void SettingsComeBackAsTheyWereWritten()
        {
            var path = TempFile("UserSettings.xml");
            var settings = new UserSettings(path);
            settings.Language = "de-DE";
            settings.LastStyle = "Mine";
            settings.SlideSize = SlideSize.Widescreen;
            settings.NotifiedAboutExpiry = true;
            // No save is called after the setters, so the file must already hold every value
            // before the second instance reads it.
            settings.gettingStarted.CompleteWelcomeTutorial();

            var loaded = new UserSettings(path);

            Assert.Equal("de-DE", loaded.Language);
            Assert.Equal("Mine", loaded.LastStyle);
            Assert.Equal(SlideSize.Widescreen, loaded.SlideSize);
            Assert.True(loaded.NotifiedAboutExpiry);
            // DebugLogging was never set and keeps its default of false through the round trip.
            Assert.False(loaded.DebugLogging);
            Assert.False(loaded.gettingStarted.ShouldShowWelcomeTutorial());

            // The reset is checked through a third instance, so it has to be written to disk as
            // well.
            loaded.ResetGettingStarted();
            Assert.True(new UserSettings(path).gettingStarted.ShouldShowWelcomeTutorial());
        }

        [Fact]
        public void ADamagedSettingsFileGivesTheDefaults()
        {
            var path = TempFile("UserSettings.xml");
            new UserSettings(path).Language = "de-DE";
            // Cutting the written XML to its first 60 characters leaves it unparseable. Substring
            // throws if the file is shorter than that.
            File.WriteAllText(path, File.ReadAllText(path).Substring(0, 60));

            var loaded = new UserSettings(path);

            // Every value comes back at its default, including the language that was written
            // before the file was damaged.
            Assert.Equal("en-US", loaded.Language);
            Assert.False(loaded.NotifiedAboutExpiry);
            Assert.True(loaded.gettingStarted.ShouldShowWelcomeTutorial());
        }

        [Fact]
        public void FormatsAreBuiltFromTheControlsAndReadBack()
        {
            // Arguments are scale, decimal places, symbol and a flag. Each trailing comma in an
            // Excel format divides by a thousand, so scale 1 adds one comma and scale 2 adds two.
            var thousands = FormatHelpers.BuildFormat(1, 1, 0, true);
            var millionsInEuro = FormatHelpers.BuildFormat(2, 2, 6, true);

            Assert.Equal("#,##0.0,", thousands);
            Assert.Equal("#,##0.00,,\" EUR\"", millionsInEuro);
            // Scale 4 with the flag set gives Excel's percent format, which also multiplies the
            // value by 100.
            Assert.Equal("#,##0%", FormatHelpers.BuildFormat(4, 0, 0, true));
            // With the flag cleared, symbol 1 is written as a quoted "%" literal, which shows a
            // percent sign without scaling.
            Assert.Equal("#,##0.0\"%\"", FormatHelpers.BuildFormat(0, 1, 1, false));

            // Parsing reverses BuildFormat: the two commas give scale 2, the two zeros after the
            // point give 2 decimals, and the quoted suffix gives symbol 6.
            Assert.Equal(2, millionsInEuro.GetScaleFromFormat(true));
            Assert.Equal(2, millionsInEuro.GetDecimalPlacesFromFormat());
            Assert.Equal(6, millionsInEuro.GetSymbolFromFormat());
            // Only the quoted suffix is removed, and the scaling commas stay.
            Assert.Equal("#,##0.00,,", FormatHelpers.RemoveSymbols(millionsInEuro));
        }

        [Fact]
        public void DefaultFormatsAndPercentScaleAreRecognised()
        {
            // A bare % with the flag set reads as scale 4 and no symbol.
            Assert.Equal(4, "#,##0%".GetScaleFromFormat(true));
            Assert.Equal(0, "#,##0%".GetSymbolFromFormat());
            Assert.Equal(1, "0.0".GetDecimalPlacesFromFormat());
            Assert.Equal(0, "0.0".GetScaleFromFormat(false));
            // The difference label writes its own percent sign, so the symbol is left out.
            Assert.Equal("\"#,##0.0\"", FormatHelpers.GetDiffereceHighlightRelativeFormat("#,##0.0\"%\""));
        }
    }
}
