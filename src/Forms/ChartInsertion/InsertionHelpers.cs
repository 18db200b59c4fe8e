/*
 * Computes screen pixel positions and sizes for the chart insertion forms, their ribbon icon
 * highlights and some ribbon icon margins. It uses the Excel window's position, the Excel version,
 * the add-in's startup language and the screen DPI. Each Get...InsertFormPosition method follows
 * the same path: convert the window's top-left corner from points to pixels, add a fixed ribbon
 * height and a per-button left offset, nudge left by a per-language, per-version constant, then
 * optionally rescale for DPI. The width and highlight helpers call those position methods with DPI
 * scaling turned off and derive their values from the unscaled results. Every value is read from
 * AddinModule.CurrentInstance on each call, so nothing here is cached and results follow the
 * window as it moves.
 */
using System;
using RalteTra.Helpers;

namespace RalteTra.Forms.ChartInsertion
{
    /// <summary>
    /// Stateless static helpers; every member reads the shared AddinModule.CurrentInstance, so none
    /// of them can be called before that instance and its ExcelApp exist.
    /// </summary>
    class InsertionHelpers
    {
        // Insert Chart functions

        public enum Language
        {
            /// <summary>
            /// GetLanguage maps the add-in's startup culture string onto these members, and English
            /// is the fallback for any string it does not recognise. The switch statements below
            /// key their per-language constants off these values.
            /// </summary>
            English,
            German,
            Slovenian,
            Spanish,
            Croatian,
            Portuguese,
            Russian,
            Polish,
            Chinese,
            Italian,
            French
        };

        /// <summary>
        /// Returns the Excel window's top edge in screen pixels, the vertical base that every
        /// insert form position builds on.
        /// </summary>
        public static int GetTopStartingPoint()
        {
            // Application.Top is in points (72 per inch); multiplying by 96/72 converts it to
            // pixels at the 96 DPI baseline. Example: Top = 30 points gives 30*96/72 = 40 pixels.
            var startingPoint = (int) Math.Round(AddinModule.CurrentInstance.ExcelApp.Application.Top*96.0/72);

            // The subtraction applies only to a normal (restored) window. For a maximized or
            // minimized window, the converted value is returned as is.
            if (AddinModule.CurrentInstance.ExcelApp.WindowState ==
                Microsoft.Office.Interop.Excel.XlWindowState.xlNormal)
            {
                // Excel 2013 and any version that is neither 2013 nor 2016 both lose 4 pixels, and
                // 2016 loses 7. With the 40 pixels above, Excel 2016 in a normal window returns
                // 33.
                if (RalteTra.Helpers.Helpers.IsExcel2013())
                {
                    startingPoint -= 4;
                }
                else if (RalteTra.Helpers.Helpers.IsExcel2016())
                {
                    startingPoint -= 7;
                }
                else
                {
                    startingPoint -= 4;
                }
            }

            return startingPoint;
        }

        /// <summary>
        /// Horizontal counterpart of GetTopStartingPoint: converts Application.Left from points to
        /// pixels the same way, 96/72.
        /// </summary>
        public static int GetLeftStartingPoint()
        {
            var startingPoint = (int) Math.Round(AddinModule.CurrentInstance.ExcelApp.Application.Left*96.0/72);
            // In a normal window only Excel 2013 and 2016 subtract 7 pixels; other versions, and
            // every non-normal window state, keep the converted value unchanged.
            if (AddinModule.CurrentInstance.ExcelApp.WindowState ==
                Microsoft.Office.Interop.Excel.XlWindowState.xlNormal)
            {
                if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                {
                    startingPoint -= 7;
                }
            }
            return startingPoint;
        }

        /// <summary>
        /// Returns a left pixel offset for the export icon, chosen per language. English keeps the
        /// 317 default, and Slovenian has no case, so it also gets 317.
        /// </summary>
        internal static int GetExportIconLeftPosition()
        {
            var iconLeft = 317;

            switch (GetLanguage())
            {
                case Language.German:
                    iconLeft = 380;
                    break;
                case Language.Spanish:
                    iconLeft = 342;
                    break;
                case Language.Croatian:
                    iconLeft = 339;
                    break;
                case Language.Portuguese:
                    iconLeft = 360;
                    break;
                case Language.Russian:
                    iconLeft = 360;
                    break;
                case Language.Polish:
                    iconLeft = 311;
                    break;
                case Language.Chinese:
                    iconLeft = 270;
                    break;
                case Language.Italian:
                    // Italian and French are the only languages whose value also depends on the
                    // version: one constant for Excel 2010 and another for every other version.
                    iconLeft = RalteTra.Helpers.Helpers.IsExcel2010() ? 377 : 387;
                    break;
                case Language.French:
                    iconLeft = RalteTra.Helpers.Helpers.IsExcel2010() ? 353 : 360;
                    break;
                case Language.English:
                    break;
            }

            // Only exactly 120 DPI gets the 15 pixel shift; 96 and every other DPI setting leave
            // the per-language value untouched. Example: German at 120 DPI gives 380 - 15 = 365.
            if (AddinModule.CurrentInstance.dpiX == 120)
            {
                iconLeft -= 15;
            }

            return iconLeft;
        }


        /// <summary>
        /// Returns the left margin for the scale icon per language, starting from 125. Unlike
        /// GetExportIconLeftPosition, no DPI correction is applied here.
        /// </summary>
        internal static int GetScaleIconLeftMargin()
        {
            var iconLeft = 125;

            switch (GetLanguage())
            {
                case Language.English:
                    iconLeft = 125;
                    break;
                case Language.German:
                    iconLeft = 121;
                    break;
                case Language.Slovenian:
                    iconLeft = 104;
                    break;
                case Language.Spanish:
                    iconLeft = 125;
                    break;
                case Language.Croatian:
                    iconLeft = 110;
                    break;
                case Language.Portuguese:
                    iconLeft = 145;
                    break;
                case Language.Russian:
                    iconLeft = 115;
                    break;
                case Language.Polish:
                    iconLeft = 95;
                    break;
                case Language.Chinese:
                    iconLeft = 95;
                    break;
                case Language.Italian:
                    iconLeft = RalteTra.Helpers.Helpers.IsExcel2010() ? 158 : 160;
                    break;
                case Language.French:
                    iconLeft = RalteTra.Helpers.Helpers.IsExcel2010() ? 135 : 137;
                    break;
            }
            return iconLeft;
        }

        /// <summary>
        /// Returns the export icon width by reusing one of the two measured ribbon widths below.
        /// German is a fixed 69; English and every language without a case (Slovenian, Portuguese,
        /// Chinese, French) get the Variance width. Spanish, Russian, Polish and Italian get the
        /// Time width, and Croatian gets the Time width minus 9.
        /// </summary>
        internal static int GetExportIconWidth()
        {
            // Computed before the switch, so the Variance and Contribution positions, and the
            // Excel calls they make, are evaluated even when the chosen language returns a
            // different value.
            var iconWidth = GetVarianceRibbonIconWidth();
            switch (InsertionHelpers.GetLanguage())
            {
                case Language.German:
                    return 69;
                case Language.English:
                    return iconWidth;
                case Language.Spanish:
                    return InsertionHelpers.GetTimeRibbonIconWidth();
                case InsertionHelpers.Language.Croatian:
                    return InsertionHelpers.GetTimeRibbonIconWidth() - 9;
                case InsertionHelpers.Language.Russian:
                    return InsertionHelpers.GetTimeRibbonIconWidth();
                case InsertionHelpers.Language.Polish:
                    return InsertionHelpers.GetTimeRibbonIconWidth();
                case InsertionHelpers.Language.Italian:
                    return InsertionHelpers.GetTimeRibbonIconWidth();
            }
            return iconWidth;
        }


        /// <summary>
        /// Adds a per-version ribbon height to a top coordinate so the form lands below the ribbon:
        /// +130 for Excel 2013, +145 for 2016 and +124 for any other version. Example: a top of 33
        /// on Excel 2016 becomes 178.
        /// </summary>
        public static int AddRibbonHeight(int top)
        {
            if (RalteTra.Helpers.Helpers.IsExcel2013())
            {
                top += 130;
            }
            else if (RalteTra.Helpers.Helpers.IsExcel2016())
            {
                top += 145;
            }
            else
            {
                top += 124;
            }

            return top;
        }

        /// <summary>
        /// Converts AddinModule.CurrentInstance.startupLanguage to a Language value by exact,
        /// case-sensitive string comparison.
        /// </summary>
        public static Language GetLanguage()
        {
            var language = Language.English;
            // Some cases are full culture names ("de-DE") and others are bare language codes
            // ("pt", "ru", "zh"), so a regional variant such as "pt-BR" matches nothing. A null or
            // unmatched string hits no case and leaves English.
            switch (AddinModule.CurrentInstance.startupLanguage)
            {
                case "de-DE":
                    language = Language.German;
                    break;
                case "sl-SI":
                    language = Language.Slovenian;
                    break;
                case "es-ES":
                    language = Language.Spanish;
                    break;
                case "hr-HR":
                    language = Language.Croatian;
                    break;
                case "pt":
                    language = Language.Portuguese;
                    break;
                case "ru":
                    language = Language.Russian;
                    break;
                case "pl-PL":
                    language = Language.Polish;
                    break;
                case "zh":
                    language = Language.Chinese;
                    break;
                case "it-IT":
                    language = Language.Italian;
                    break;
                case "fr-FR":
                    language = Language.French;
                    break;
            }
            return language;
        }

        /// <summary>
        /// DPI divided by the 96 baseline: 1.0 at 96 DPI, 1.25 at 120, 1.5 at 144. Any dpiX of zero
        /// would give a ratio of 0 and collapse the scaled left to zero.
        /// </summary>
        private static double GetDpiXRatio()
        {
            return AddinModule.CurrentInstance.dpiX / 96.0;
        }

        private static double GetDpiYRatio()
        {
            return AddinModule.CurrentInstance.dpiY / 96.0;
        }

        /// <summary>
        /// Scales an unscaled left coordinate to the current horizontal DPI, then pulls it back by
        /// a fraction of the button's base offset. The second argument is the per-button offset
        /// added before the language nudge, not the nudged left value.
        /// </summary>
        public static int AdjustLeftForDpi(int left, int buttonPositionFromLeft)
        {
            var ratio = GetDpiXRatio();
            // Excel 2013 and 2016 use a twentieth of the ratio and other versions a tenth. Example
            // at 120 DPI on Excel 2013 with left 500 and button offset 64: 500*1.25 - 0.0625*64 =
            // 625 - 4 = 621.
            var buttonLeftRatio = RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016()
                ? ratio/20
                : ratio/10;
            // The cast truncates toward zero, so fractional pixels are dropped rather than
            // rounded.
            return (int) (left*ratio - buttonLeftRatio*buttonPositionFromLeft);
        }

        /// <summary>
        /// Scales an unscaled top coordinate to the current vertical DPI after adding a small
        /// version- and window-state-dependent correction.
        /// </summary>
        public static int AdjustTopForDpi(int top)
        {
            var ratio = GetDpiYRatio();
            var excelWindowState = AddinModule.CurrentInstance.ExcelApp.WindowState;
            if (excelWindowState == Microsoft.Office.Interop.Excel.XlWindowState.xlNormal)
            {
                // The correction is multiplied by the ratio here and again, together with top, on
                // the next line, so it grows with the square of the ratio. Example: a normal
                // window on a version other than 2013 at 120 DPI gives 1.6*1.25 = 2.0, and top 200
                // becomes (202)*1.25 = 252.5, truncated to 252.
                double adjustMentForNormalDpi = (RalteTra.Helpers.Helpers.IsExcel2013() ? -4 : 1.6)*ratio;
                return (int)((top + adjustMentForNormalDpi) * ratio);
            }
            else
            {
                // Non-normal windows (maximized or minimized) use -3 for Excel 2013 and -2 for any
                // other version, scaled the same way. Example at 120 DPI, not 2013: top 200 gives
                // (200 - 2.5)*1.25 = 246.875, truncated to 246.
                double adjustMentForNormalDpi = (RalteTra.Helpers.Helpers.IsExcel2013() ? -3 : -2) *ratio;
                return (int)((top + adjustMentForNormalDpi) * ratio);         
            }
        }

        /// <summary>
        /// Returns the screen pixel position for the Time insert form. Pass false to get the 96 DPI
        /// baseline value, which the width and highlight helpers rely on so that their own DPI
        /// handling is not applied twice.
        /// </summary>
        public static Position GetTimeInsertFormPosition(bool shouldAdjustForDpi = true)
        {
            var top = GetTopStartingPoint();
            var left = GetLeftStartingPoint();

            // The ribbon height is added before any DPI scaling, so it is scaled along with the
            // window top when AdjustTopForDpi runs.
            top = AddRibbonHeight(top);

            // Horizontal distance of the Time button from the window's left edge at 96 DPI, kept
            // in its own variable so AdjustLeftForDpi later receives this base value and not the
            // language-adjusted left.
            var buttonPositionFromLeft = RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016()
                ? 64
                : 63;
            left += buttonPositionFromLeft;

            //adjust for laguage
            var language = GetLanguage();
            // Per-language nudges for label widths. English, Polish and French have no case and
            // keep the base offset. Slovenian and Croatian move only on versions other than 2013
            // and 2016, and Portuguese only on 2013 or 2016.
            switch (language)
            {
                case Language.German:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 6;
                    }
                    else
                    {
                        left -= 5;
                    }
                    break;
                case Language.Slovenian:
                    if (!RalteTra.Helpers.Helpers.IsExcel2016() && !RalteTra.Helpers.Helpers.IsExcel2013())
                    {
                        left++;
                    }
                    break;
                case Language.Spanish:
                    if (RalteTra.Helpers.Helpers.IsExcel2013())
                    {
                        left += 5;
                    }
                    else
                    {
                        left += 5;
                    }
                    break;
                case Language.Croatian:
                    if (!RalteTra.Helpers.Helpers.IsExcel2013() && !RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left++;
                    }
                    break;
                case Language.Portuguese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left-- ;
                    }
                    break;
                case Language.Russian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left+=8 ;
                    }
                    else
                    {
                        left+=6 ;
                    }

                    break;
                case Language.Chinese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left-=11;
                    }
                    else
                    {
                        left-=10;
                    }

                    break;
                case Language.Italian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -=2 ;
                    }
                    else
                    {
                        left -=1;
                    }

                    break;
            }


            // Scaling is gated on dpiX alone. When dpiX is 96, top is also left unscaled whatever
            // dpiY is. Example at 96 DPI on Excel 2016, maximized, with Top = Left = 0 and
            // English: top 0 + 145 = 145, left 0 + 64 = 64.
            if (shouldAdjustForDpi && AddinModule.CurrentInstance.dpiX != 96)
            {
                left = AdjustLeftForDpi(left, buttonPositionFromLeft);
                top = AdjustTopForDpi(top);
            }

            return new Position() {Top = top, Left = left};
        }

        /// <summary>
        /// Same pipeline as GetTimeInsertFormPosition, with the Part-to-Whole button offset of 106
        /// on Excel 2013/2016 and 105 otherwise. GetTimeRibbonIconWidth subtracts the Time position
        /// from this one.
        /// </summary>
        public static Position GetPartToWholeInsertFormPosition(bool shouldAdjustForDpi = true)
        {
            var top = GetTopStartingPoint();
            var left = GetLeftStartingPoint();

            top = AddRibbonHeight(top);

            var buttonPositionFromLeft = RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016()
                ? 106
                : 105;
            left += buttonPositionFromLeft;

            //adjust for laguage
            var language = GetLanguage();
            // English, Polish and French are unchanged here. Spanish and Croatian move more on
            // Excel 2013/2016 than in the Time form, so the Time icon width differs between those
            // languages.
            switch (language)
            {
                case Language.German:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 6;
                    }
                    else
                    {
                        left -= 5;
                    }
                    break;
                case Language.Slovenian:
                    if (!RalteTra.Helpers.Helpers.IsExcel2013() && !RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left++;
                    }
                    break;
                case Language.Spanish:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 9;
                    }
                    else
                    {
                        left += 5;
                    }
                    break;
                case Language.Croatian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 3;
                    }
                    else
                    {
                        left += 2;
                    }
                    break;
                case Language.Portuguese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left-- ;
                    }
                    break;
                case Language.Russian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 8;
                    }
                    else
                    {
                        left += 6;
                    }

                    break;
                case Language.Chinese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 11;
                    }
                    else
                    {
                        left -= 10;
                    }

                    break;
                case Language.Italian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                          left -= 2;
                    }
                    else
                    {
                        left --;
                    }

                    break;
            }


            if (shouldAdjustForDpi && AddinModule.CurrentInstance.dpiX != 96)
            {
                left = AdjustLeftForDpi(left, buttonPositionFromLeft);
                top = AdjustTopForDpi(top);
            }

            return new Position() { Top = top, Left = left };
        }

        /// <summary>
        /// Same pipeline for the Variance insert form. The button offset differs by 20 pixels
        /// between Excel 2013/2016 (148) and other versions (168), unlike the one-pixel difference
        /// for Time and Part-to-Whole.
        /// </summary>
        public static Position GetVarianceInsertFormPosition(bool shouldAdjustForDpi = true)
        {
            var top = GetTopStartingPoint();
            var left = GetLeftStartingPoint();

            top = AddRibbonHeight(top);

            var buttonPositionFromLeft = RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016()
                ? 148
                : 168;
            left += buttonPositionFromLeft;

            //adjust for laguage
            var language = GetLanguage();
            // Portuguese, Russian and Chinese get large negative nudges only on versions other
            // than 2013 and 2016. French moves only on Excel 2010, and English and Polish have no
            // case.
            switch (language)
            {
                case Language.German:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 6;
                    }
                    else
                    {
                        left -= 5;
                    }
                    break;
                case Language.Slovenian:
                    if (!RalteTra.Helpers.Helpers.IsExcel2013() && !RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 3;
                    }
                    break;
                case Language.Spanish:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 9;
                    }
                    else
                    {
                        left += 3;
                    }
                    break;
                case Language.Croatian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 3;
                    }
                    else
                    {
                        left -= 1;
                    }
                    break;
                case Language.Portuguese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 4 ;
                    }
                    else
                    {
                        left -= 16;
                    }

                    break;
                case Language.Russian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 10 ;
                    }
                    else
                    {
                        left -= 14;
                    }

                    break;
                case Language.Chinese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 11;
                    }
                    else
                    {
                        left -= 31;
                    }

                    break;
                case Language.Italian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                       left -=2 ;
                    }
                    else
                    {
                        left += 2;
                    }

                    break;
                case Language.French:
                    if (RalteTra.Helpers.Helpers.IsExcel2010())
                    {
                        left += 5 ;
                    }
           

                    break;
            }


            // Same dpiX gate as the other form positions. Every highlight helper below calls this
            // method with false and so works from the unscaled result.
            if (shouldAdjustForDpi && AddinModule.CurrentInstance.dpiX != 96)
            {
                left = AdjustLeftForDpi(left, buttonPositionFromLeft);
                top = AdjustTopForDpi(top);
            }

            return new Position() {Top = top, Left = left};
        }

        /// <summary>
        /// Same pipeline for the Contribution insert form, offset 197 on Excel 2013/2016 and 217
        /// otherwise. Every language except English gets a case, but French changes only on Excel
        /// 2010.
        /// </summary>
        public static Position GetContributionInsertFormPosition(bool shouldAdjustForDpi = true)
        {
            var top = GetTopStartingPoint();
            var left = GetLeftStartingPoint();

            top = AddRibbonHeight(top);

            var buttonPositionFromLeft = RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016()
                ? 197
                : 217;
            left += buttonPositionFromLeft;

            //adjust for laguage
            var language = GetLanguage();
            switch (language)
            {
                case Language.German:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 17;
                    }
                    else
                    {
                        left += 16;
                    }
                    break;
                case Language.Slovenian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 5;
                    }
                    else
                    {
                        left -= 10;
                    }
                    break;
                case Language.Spanish:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 22;
                    }
                    else
                    {
                        left += 15;
                    }
                    break;
                case Language.Croatian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 20;
                    }
                    else
                    {
                        left += 16;
                    }
                    break;
                case Language.Portuguese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 3;
                    }
                    else
                    {
                        left -= 23;
                    }

                    break;
                case Language.Russian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 33;
                    }
                    else
                    {
                        left += 8;
                    }

                    break;
                case Language.Polish:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left += 15;
                    }
                    else
                    {
                        left += 8;
                    }

                    break;
                case Language.Chinese:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 18;
                    }
                    else
                    {
                        left -= 38;
                    }

                    break;
                case Language.Italian:
                    if (RalteTra.Helpers.Helpers.IsExcel2013() || RalteTra.Helpers.Helpers.IsExcel2016())
                    {
                        left -= 3;
                    }
                    else
                    {
                        left += 2;
                    }

                    break;
                case Language.French:
                    if (RalteTra.Helpers.Helpers.IsExcel2010())
                    {
                        left += 5 ;
                    }
     
                    break;
            }


            // Skipped when called with false, which GetVarianceRibbonIconWidth and the
            // Contribution highlight helpers do.
            if (shouldAdjustForDpi && AddinModule.CurrentInstance.dpiX != 96)
            {
                left = AdjustLeftForDpi(left, buttonPositionFromLeft);
                top = AdjustTopForDpi(top);
            }

            return new Position() {Top = top, Left = left};
        }

        /// <summary>
        /// Measures the Variance ribbon icon as the horizontal gap between the unscaled Variance
        /// and Contribution form positions, plus 10. Both share the same window starting point, so
        /// only the button offsets and language nudges matter. Example, English on Excel 2013: 197
        /// - 148 + 10 = 59; German on 2013: (197 + 17) - (148 - 6) + 10 = 82.
        /// </summary>
        public static int GetVarianceRibbonIconWidth()
        {
            var variancePosition = GetVarianceInsertFormPosition(false);
            var contributionPosition = GetContributionInsertFormPosition(false);

            var diff = contributionPosition.Left - variancePosition.Left;
            diff += 10;//add spacing

            return diff;
        }

        /// <summary>
        /// Measures the Time ribbon icon the same way, from the Time and Part-to-Whole positions.
        /// Example, English on Excel 2013: 106 - 64 + 10 = 52; Spanish on 2013: (106 + 9) - (64 +
        /// 5) + 10 = 56.
        /// </summary>
        public static int GetTimeRibbonIconWidth()
        {
            var timePosition = GetTimeInsertFormPosition(false);
            var partToWholePosition = GetPartToWholeInsertFormPosition(false);

            var diff = partToWholePosition.Left - timePosition.Left;
            diff += 10;//add spacing
            return diff;
        }
        /// <summary>
        /// Returns a fixed Contribution icon width per language rather than measuring it from
        /// positions. French has no case and takes the default of 80.
        /// </summary>
        public static int GetContrbutionRibbonIconWidth()
        {
            int iconWidth=80;
            switch (GetLanguage())
            {
                case Language.English:
                    iconWidth = 80;
                    break;
                case Language.German:
                    iconWidth = 50;
                    break;
                case Language.Slovenian:
                    iconWidth = 60;
                    break;
                case Language.Spanish:
                    iconWidth = 80;
                    break;
                case Language.Croatian:
                    iconWidth = 62;
                    break;
                case Language.Portuguese:
                    iconWidth = 80;
                    break;
                case Language.Russian:
                    iconWidth = 50;
                    break;
                case Language.Polish:
                    iconWidth = 50;
                    break;
                case Language.Chinese:
                    iconWidth = 53;
                    break;
                case Language.Italian:
                    iconWidth = 90;
                    break;
                default:
                    iconWidth = 80;
                    break;
            }

            return iconWidth;
        }

        /// <summary>
        /// Copies the unscaled Variance form position into a new Position with no offsets applied.
        /// </summary>
        public static Position GetVarianceIconHighlightPosition2()
        {
            var position = GetVarianceInsertFormPosition(false);
            var retVal = new Position();
            retVal.Top = position.Top;
            retVal.Left = position.Left ;
            return retVal;
        }

        /// <summary>
        /// Shifts the unscaled Variance form position by offsets chosen on dpiY: 96, exactly 120,
        /// or any other value. Example at 120 DPI: a form at (178, 216) gives a highlight at (176,
        /// 203).
        /// </summary>
        public static Position GetVarianceIconHighlightPosition()
        {
            var position = GetVarianceInsertFormPosition(false);
            var retVal = new Position();
            if (AddinModule.CurrentInstance.dpiY == 96)
            {
                retVal.Top = position.Top + 3;
                retVal.Left = position.Left - 5;
            }
            else if (AddinModule.CurrentInstance.dpiY == 120)
            {
                retVal.Top = position.Top - 2;
                retVal.Left = position.Left - 13;
            }
            else
            {
                retVal.Top = position.Top - 2;
                retVal.Left = position.Left - 15;
            }

            return retVal;
        }

        /// <summary>
        /// Combines the unscaled Variance form position with the ACT columns button location. The
        /// location is multiplied by 96/DPI on each axis to bring it to the 96 DPI baseline.
        /// Example at 120 DPI: X = 150 becomes 120, so Left = form Left + 120 - 3.
        /// </summary>
        public static Position GetVarianceColumnChartHighlightPosition()
        {
            var position = GetVarianceInsertFormPosition(false);
            var buttonLocation = InsertVarianceAnalysis.GetACTColumnsButtonLocation();
            Position retVal = new Position
                                  {
                                      Top =
                                          position.Top + (int) ((buttonLocation.Y*96.0/AddinModule.CurrentInstance.dpiY)),
                                      Left =
                                          position.Left + (int) ((buttonLocation.X*96.0/AddinModule.CurrentInstance.dpiX)) -
                                          3
                                  };
            return retVal;
        }
        /// <summary>
        /// Same calculation as the column chart highlight, using the ACT row button location.
        /// </summary>
        public static Position GetVarianceRowChartHighlightPosition()
        {
            var position = GetVarianceInsertFormPosition(false);
            var buttonLocation = InsertVarianceAnalysis.GetACTRowButtonLocation();
            Position retVal = new Position
                                  {
                                      Top =
                                          position.Top + (int) ((buttonLocation.Y*96.0/AddinModule.CurrentInstance.dpiY)),
                                      Left =
                                          position.Left + (int) ((buttonLocation.X*96.0/AddinModule.CurrentInstance.dpiX)) -
                                          3
                                  };
            return retVal;
        }
        /// <summary>
        /// Same calculation again, using the location returned by
        /// GetPlusMinutDotsvertivalButtonLocation.
        /// </summary>
        public static Position GetVarianceDotChartHighlightPosition()
        {
            var position = GetVarianceInsertFormPosition(false);
            // Unlike the Time and Contribution helpers, the InsertVarianceAnalysis locations are
            // read through static methods, so no form instance is created here.
            var buttonLocation = InsertVarianceAnalysis.GetPlusMinutDotsvertivalButtonLocation();
            Position retVal = new Position
                                  {
                                      Top =
                                          position.Top + (int) ((buttonLocation.Y*96.0/AddinModule.CurrentInstance.dpiY)),
                                      Left =
                                          position.Left + (int) ((buttonLocation.X*96.0/AddinModule.CurrentInstance.dpiX)) -
                                          3
                                  };
            return retVal;
        }

        /// <summary>
        /// Offsets the unscaled Time form position. Only two cases exist here: exactly 96 dpiY, and
        /// every other value, 120 included.
        /// </summary>
        public static Position GetTimeIconHighlightPosition()
        {
            var position = GetTimeInsertFormPosition(false);
            var retVal = new Position();
            if (AddinModule.CurrentInstance.dpiY == 96)
            {
                retVal.Top = position.Top + 4;
                retVal.Left = position.Left - 6;
            }
            else
            {
                retVal.Top = position.Top + 2;
                retVal.Left = position.Left - 12;
            }

            return retVal;
        }

        /// <summary>
        /// Combines the unscaled Time form position with the single time line button location,
        /// scaled by 96/DPI per axis, then shifts it up 3 and left 5 at every DPI.
        /// </summary>
        public static Position GetTimeLineChartHighlightPosition()
        {
            var position = GetTimeInsertFormPosition(false);
            // A new InsertTimeAnalysis instance is created on each call just to read the button
            // location.
            var buttonLocation = new InsertTimeAnalysis().GetTimeLineSingleLocation();

            Position retVal = new Position
                                  (
                                  )
                                  {
                                      Top =
                                          position.Top + (int) ((buttonLocation.Y*96.0/(AddinModule.CurrentInstance.dpiY))) - 3,
                                      Left =
                                          position.Left + (int) ((buttonLocation.X*96.0/(AddinModule.CurrentInstance.dpiX))) - 5
                                  };
            return retVal;
        }


        /// <summary>
        /// Offsets the unscaled Contribution form position, choosing by dpiY between 96, exactly
        /// 120, and any other value. Example at 96 DPI: a form at (178, 217) gives (182, 213).
        /// </summary>
        public static Position GetContributionIconPosition()
        {
            var position = GetContributionInsertFormPosition(false);
            var retVal = new Position();
            if (AddinModule.CurrentInstance.dpiY == 96)
            {
                retVal.Top = position.Top + 4;
                retVal.Left = position.Left - 4;
            }
            else if (AddinModule.CurrentInstance.dpiY == 120)
            {
                retVal.Top = position.Top + 1;
                retVal.Left = position.Left - 13;
            }
            else
            {
                retVal.Top = position.Top - 1;
                retVal.Left = position.Left - 18;
            }

            return retVal;
        }

        /// <summary>
        /// Combines the unscaled Contribution form position with the Contribution bridge button
        /// location, scaled by 96/DPI per axis. A fresh InsertContributionAnalysis instance
        /// supplies that location.
        /// </summary>
        public static Position GetContributionVarianceColumnIconPosition()
        {
            var position = GetContributionInsertFormPosition(false);
            var buttonLocation = (new InsertContributionAnalysis()).GetContributionBridgeLocation();
            // The extra 3-pixel top and 12-pixel left shifts are both keyed on dpiX, even for Top,
            // so they apply together whenever horizontal DPI is not 96.
            var retVal = new Position
                             {
                                 Top =
                                     position.Top + (int) ((buttonLocation.Y*96.0/AddinModule.CurrentInstance.dpiY)) -
                                     ((AddinModule.CurrentInstance.dpiX == 96) ? 0 : 3),
                                 Left =
                                     position.Left + (int) ((buttonLocation.X*96.0/AddinModule.CurrentInstance.dpiX)) -
                                     ((AddinModule.CurrentInstance.dpiX == 96) ? 0 : 12)
                             };
            return retVal;
        }
    }
}
