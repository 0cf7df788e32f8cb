/*
 * Keeps the alarm window's look in shared static state: a theme choice, a background color, two
 * text colors and two fonts, plus a second set of values for the user's own theme. InitializeTheme
 * first reads the saved values from the current user's registry through LoadTheme, then calls the
 * preset method that matches the stored choice, which overwrites the colors and fonts. SaveTheme
 * writes the colors, a font flag and the theme choice back to the same key, and LoadTheme copies
 * the stored colors into CustomTheme. Registry failures in LoadTheme and SaveTheme are caught,
 * falling back to defaults or skipping the save instead of throwing.
 */
using System.Drawing;
using Microsoft.Win32;

namespace Alarm
{
    /// <summary>
    /// All members are static, so every caller shares one theme state; until InitializeTheme or a
    /// preset method runs, both font fields hold null.
    /// </summary>
    internal static class Theme
    {

        /// <summary>
        /// Set true only at the end of InitializeTheme and never cleared; LoadTheme and the preset
        /// methods leave it untouched.
        /// </summary>
        private static bool init = false;

        #region Fields
        /// <summary>
        /// Backs CurrentTheme; InitializeTheme picks which preset method to call from this value,
        /// and SaveTheme stores it as an integer under Selected Theme.
        /// </summary>
        private static Enums.Theme currentTheme;
        /// <summary>
        /// The three colors are written to the registry as signed ARGB integers; for example Navy,
        /// alpha 255 and blue 128, is 0xFF000080 and is stored as -16777088.
        /// </summary>
        private static System.Drawing.Color bgColor;
        private static System.Drawing.Color smallTextColor;
        private static System.Drawing.Color alarmTimeColor;
        /// <summary>
        /// Never written to the registry; every assignment in this class other than the
        /// SmallTextFont setter uses Tahoma 8.25 pt.
        /// </summary>
        private static System.Drawing.Font smallTextFont;
        /// <summary>
        /// Only the family of this font matters when saving: it is recorded as 0 for DS-Digital and
        /// 1 for anything else.
        /// </summary>
        private static System.Drawing.Font alarmTimeFont;
        #endregion
        #region Methods
        /// <summary>
        /// Initializes all the settings for a theme
        /// </summary>
        public static void InitializeTheme()
        {
            //Set everything to default first
            currentTheme = Enums.Theme.Default;
            // The registry read can replace currentTheme with the saved choice; if it fails before
            // Selected Theme is read, the Default set just above stays.
            LoadTheme();


            // Set after LoadTheme so the small font exists whatever LoadTheme did; the preset
            // methods set it again, but SetThemeCustom does not, so the Custom theme keeps this
            // Tahoma 8.25 pt font.
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));

            // Each preset method below overwrites the colors and fonts just loaded, so stored
            // colors survive only through Custom, which copies them back from CustomTheme. A theme
            // value matching none of these branches keeps the loaded values unchanged.
            try
            {
                //Set special cases
                if (currentTheme == Enums.Theme.Default)
                {
                    SetThemeDefault();
                }
                else if (currentTheme == Enums.Theme.Classic)
                {
                    SetThemeClassic();
                }
                else if (currentTheme == Enums.Theme.Custom)
                {
                    SetThemeCustom();
                }
                else if (currentTheme == Enums.Theme.BlueBlast)
                {
                    SetThemeBlueBlast();
                }
                else if (currentTheme == Enums.Theme.CrimsonClock)
                {
                    SetThemeCrimsonClock();
                }
                else if (currentTheme == Enums.Theme.DarkNight)
                {
                    SetThemeDarkNight();
                }
                else if (currentTheme == Enums.Theme.ElectricLemonade)
                {
                    SetThemeElectricLemonade();
                }
                else if (currentTheme == Enums.Theme.OhioNorthern)
                {
                    SetThemeOhioNorthern();
                }
                else if (currentTheme == Enums.Theme.OhioState)
                {
                    SetThemeOhioState();
                }
                else if (currentTheme == Enums.Theme.Organic)
                {
                    SetThemeOrganic();
                }
                else if (currentTheme == Enums.Theme.PurpleHaze)
                {
                    SetThemePurpleHaze();
                }
                else if (currentTheme == Enums.Theme.Russell)
                {
                    SetThemeRussell();
                }
                else if (currentTheme == Enums.Theme.Tropical)
                {
                    SetThemeTropical();
                }
            }
            catch
            {
                // Reached only if the called preset method throws; colors it already set stay
                // changed, and only the large font is reset here.
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            // Set even when the catch ran, so IsInitialized reports true after any completed call.
            init = true;
        }

        /// <summary>
        /// Calling only LoadTheme or a preset method leaves this false; only a finished
        /// InitializeTheme makes it true.
        /// </summary>
        public static bool IsInitialized()
        {
            return init;
        }

        /// <summary>
        /// Loads theme from registry, no extra settings are changed
        /// </summary>
        public static void LoadTheme()
        {
            // A missing Alarm key gives a null keyAlarm and a missing value gives a null that
            // cannot be cast to int; either way control lands in the outer catch, which writes
            // default colors.
            try
            {
                using RegistryKey software = Registry.CurrentUser.OpenSubKey("SOFTWARE", true), keyAlarm = software.OpenSubKey("Alarm");


                // The stored DWORD value is unboxed straight to the enum and assigned before any
                // color read, so if a later read fails this choice stays while the outer catch
                // resets only the colors.
                currentTheme = (Enums.Theme)keyAlarm.GetValue("Selected Theme");
                // Each color is rebuilt from the signed ARGB integer SaveTheme wrote, so alpha
                // returns too: -16777088 becomes 0xFF000080, Navy.
                bgColor = Color.FromArgb((int)keyAlarm.GetValue("Form Background Color"));
                smallTextColor = Color.FromArgb((int)keyAlarm.GetValue("Form Small Text Color"));
                alarmTimeColor = Color.FromArgb((int)keyAlarm.GetValue("Form Alarm Time Color"));
                // Copies the loaded colors into CustomTheme, so whatever colors were last saved,
                // even those of a preset, become the Custom theme's colors on the next start.
                Theme.CustomTheme.BackgroundColor = bgColor;
                Theme.CustomTheme.SmallTextColor = smallTextColor;
                Theme.CustomTheme.LargeTextColor = alarmTimeColor;

                try
                {
                    // Font flag: 0 picks DS-Digital 36 pt and any other integer picks Tahoma 20.25
                    // pt; a missing value throws on the cast and the inner catch picks Tahoma,
                    // keeping the colors already read.
                    if ((int)keyAlarm.GetValue("Form Alarm Time Font") == 0)
                    {
                        // Two separate Font objects are built, so on this path the main field and
                        // CustomTheme get distinct instances.
                        alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                        Theme.CustomTheme.LargeTextFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                    }
                    else
                    {
                        alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                        Theme.CustomTheme.LargeTextFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                    }
                }
                catch
                {
                    alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                    Theme.CustomTheme.LargeTextFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                }

                // When an earlier read throws into the outer catch, the using above closes both keys.
                keyAlarm.Close();
            }
            catch
            {
                // These fallback colors match SetThemeDefault; currentTheme and the main large
                // font are not touched here, so when called from InitializeTheme the preset method
                // that runs next supplies the font.
                bgColor = Color.White;
                smallTextColor = Color.Black;
                alarmTimeColor = Color.Navy;
                Theme.CustomTheme.BackgroundColor = Color.White;
                Theme.CustomTheme.SmallTextColor = Color.Black;
                Theme.CustomTheme.LargeTextColor = Color.Navy;
                // DS-Digital is tried first, and Tahoma 20.25 pt is used only if the constructor
                // throws.
                try
                {
                    Theme.CustomTheme.LargeTextFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                }
                catch
                {
                    Theme.CustomTheme.LargeTextFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                }
                // No other line in this class sets CustomTheme.SmallTextFont, and SetThemeCustom
                // does not read it.
                Theme.CustomTheme.SmallTextFont = new Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        /// <summary>
        /// Saves the current theme to the registry, all the settings will be saved with the last selected
        /// </summary>
        public static void SaveTheme()
        {
            // Any exception stops the writes where it occurs: values already written stay in the
            // registry and the rest are skipped without notice.
            try
            {
                using RegistryKey software = Registry.CurrentUser.OpenSubKey("SOFTWARE", true), keyAlarm = software.CreateSubKey("Alarm");

                // Colors are stored as DWORDs from ToArgb, the signed form LoadTheme reads back
                // with Color.FromArgb.
                keyAlarm.SetValue("Form Background Color", bgColor.ToArgb(), RegistryValueKind.DWord);
                keyAlarm.SetValue("Form Small Text Color", smallTextColor.ToArgb(), RegistryValueKind.DWord);
                keyAlarm.SetValue("Form Alarm Time Color", alarmTimeColor.ToArgb(), RegistryValueKind.DWord);

                // FontFamily.Name is the family actually in use, so a DS-Digital request that was
                // substituted by another face is saved as 1 and reloads as Tahoma.
                if (alarmTimeFont.FontFamily.Name == "DS-Digital")
                {
                    keyAlarm.SetValue("Form Alarm Time Font", 0, RegistryValueKind.DWord);
                }
                else
                {
                    keyAlarm.SetValue("Form Alarm Time Font", 1, RegistryValueKind.DWord);
                }
                // The theme choice is written last; on the next start InitializeTheme reads it and
                // reapplies the matching preset.
                keyAlarm.SetValue("Selected Theme", (int)currentTheme, RegistryValueKind.DWord);

                keyAlarm.Close();
            }
            catch
            {
                //Unable to gain access to its registry key so don't save!
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Setting this only changes the stored choice; colors and fonts stay as they are until a
        /// preset method runs, and InitializeTheme resets it to Default before reading the
        /// registry, so it lasts across starts only after SaveTheme.
        /// </summary>
        public static Enums.Theme CurrentTheme
        {
            get
            {
                return currentTheme;
            }
            set
            {
                currentTheme = value;
            }
        }

        /// <summary>
        /// The color setters change only the live values; the Custom theme picks them up only after
        /// SaveTheme and a later LoadTheme copy them into CustomTheme.
        /// </summary>
        public static System.Drawing.Color BackgroundColor
        {
            get
            {
                return bgColor;
            }
            set
            {
                bgColor = value;
            }
        }

        public static System.Drawing.Color SmallTextColor
        {
            get
            {
                return smallTextColor;
            }
            set
            {
                smallTextColor = value;
            }
        }

        public static System.Drawing.Color LargeTextColor
        {
            get
            {
                return alarmTimeColor;
            }
            set
            {
                alarmTimeColor = value;
            }
        }


        /// <summary>
        /// Nothing here saves this font, so a value set through this property lasts only until the
        /// next preset method or InitializeTheme.
        /// </summary>
        public static System.Drawing.Font SmallTextFont
        {
            get
            {
                return smallTextFont;
            }
            set
            {
                smallTextFont = value;
            }
        }


        /// <summary>
        /// Reads may replace the stored font: the Tahoma font built in the getter is kept in the
        /// field, so later reads and SaveTheme see Tahoma.
        /// </summary>
        public static System.Drawing.Font LargeTextFont
        {
            get
            {
                // A face the machine lacks is substituted without an exception, so the presets'
                // Tahoma fallback is taken here when DS-Digital is not installed.
                if (alarmTimeFont != null && alarmTimeFont.OriginalFontName == "DS-Digital" && alarmTimeFont.FontFamily.Name != "DS-Digital")
                    alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                return alarmTimeFont;
            }
            // A DS-Digital font set here that the machine lacks is swapped for Tahoma on the next
            // read.
            set
            {
                alarmTimeFont = value;
            }
        }
        #endregion



        #region Preset Settings

        /// <summary>
        /// Sets the white, black and navy look that LoadTheme also falls back to; the outer catch
        /// swallows any failure, leaving whatever fields were already set.
        /// </summary>
        public static void SetThemeDefault()
        {
            try
            {
                currentTheme = Enums.Theme.Default;
                bgColor = System.Drawing.Color.White;
                smallTextColor = System.Drawing.Color.Black;
                alarmTimeColor = System.Drawing.Color.Navy;
                smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                try
                {
                    alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                }
                catch
                {
                    alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
                }
            }
            catch
            {
                //Not much we can do...
            }
        }

        /// <summary>
        /// The only preset that asks for Tahoma for the large text, so both fonts are built without
        /// a try; small and large text share LightCyan.
        /// </summary>
        public static void SetThemeClassic()
        {
            currentTheme = Enums.Theme.Classic;
            bgColor = System.Drawing.Color.Black;
            smallTextColor = System.Drawing.Color.LightCyan;
            alarmTimeColor = System.Drawing.Color.LightCyan;
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
        }

        /// <summary>
        /// Copies the user's values from CustomTheme, which LoadTheme fills; if LoadTheme never
        /// ran, the colors are Color.Empty and the large font is null. The small font is not
        /// copied, and the large font is the same instance CustomTheme holds.
        /// </summary>
        public static void SetThemeCustom()
        {
            currentTheme = Enums.Theme.Custom;
            bgColor = Theme.CustomTheme.BackgroundColor;
            smallTextColor = Theme.CustomTheme.SmallTextColor;
            alarmTimeColor = Theme.CustomTheme.LargeTextColor;
            alarmTimeFont = Theme.CustomTheme.LargeTextFont;
        }

        #region Theme Presets
        /// <summary>
        /// Each preset below follows one pattern: fixed RGB colors with alpha 255, Tahoma 8.25 pt
        /// small text, and DS-Digital 36 pt large text with Tahoma 20.25 pt used only if building
        /// DS-Digital throws.
        /// </summary>
        public static void SetThemeBlueBlast()
        {
            currentTheme = Enums.Theme.BlueBlast;
            // (0, 0, 128) with alpha 255 is 0xFF000080, the same DWORD SaveTheme writes for the
            // Default theme's Navy large text.
            bgColor = System.Drawing.Color.FromArgb(0, 0, 128);
            smallTextColor = System.Drawing.Color.FromArgb(0, 128, 192);
            alarmTimeColor = System.Drawing.Color.FromArgb(0, 128, 255);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        /// <summary>
        /// Only colors and the theme value differ from the other presets; the fonts follow the
        /// shared pattern.
        /// </summary>
        public static void SetThemeCrimsonClock()
        {
            currentTheme = Enums.Theme.CrimsonClock;
            bgColor = System.Drawing.Color.FromArgb(94, 0, 0);
            smallTextColor = System.Drawing.Color.FromArgb(124, 54, 112);
            alarmTimeColor = System.Drawing.Color.FromArgb(183, 0, 0);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeDarkNight()
        {
            currentTheme = Enums.Theme.DarkNight;
            // (0, 0, 0) with alpha 255 saves as 0xFF000000, the same value as Classic's black, so
            // only Selected Theme tells these themes apart in the registry.
            bgColor = System.Drawing.Color.FromArgb(0, 0, 0);
            smallTextColor = System.Drawing.Color.FromArgb(111, 0, 111);
            alarmTimeColor = System.Drawing.Color.FromArgb(77, 0, 79);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeElectricLemonade()
        {
            currentTheme = Enums.Theme.ElectricLemonade;
            // Small and large text share (255, 255, 0), so both save the same DWORD, 0xFFFFFF00.
            bgColor = System.Drawing.Color.FromArgb(255, 0, 128);
            smallTextColor = System.Drawing.Color.FromArgb(255, 255, 0);
            alarmTimeColor = System.Drawing.Color.FromArgb(255, 255, 0);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeOhioNorthern()
        {
            currentTheme = Enums.Theme.OhioNorthern;
            // Same black background as DarkNight and Classic; the orange time color (255, 128, 0)
            // is shared with Russell and Tropical.
            bgColor = System.Drawing.Color.FromArgb(0, 0, 0);
            smallTextColor = System.Drawing.Color.FromArgb(255, 255, 255);
            alarmTimeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeOhioState()
        {
            currentTheme = Enums.Theme.OhioState;
            bgColor = System.Drawing.Color.FromArgb(128, 128, 128);
            smallTextColor = System.Drawing.Color.FromArgb(128, 0, 0);
            // Small and large text share (128, 0, 0), saved as 0xFF800000, that is -8388608.
            alarmTimeColor = System.Drawing.Color.FromArgb(128, 0, 0);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeOrganic()
        {
            currentTheme = Enums.Theme.Organic;
            bgColor = System.Drawing.Color.FromArgb(0, 64, 64);
            smallTextColor = System.Drawing.Color.FromArgb(0, 230, 0);
            alarmTimeColor = System.Drawing.Color.FromArgb(0, 157, 79);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemePurpleHaze()
        {
            currentTheme = Enums.Theme.PurpleHaze;
            bgColor = System.Drawing.Color.FromArgb(85, 0, 85);
            smallTextColor = System.Drawing.Color.FromArgb(115, 29, 167);
            alarmTimeColor = System.Drawing.Color.FromArgb(128, 0, 128);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeRussell()
        {
            currentTheme = Enums.Theme.Russell;
            bgColor = System.Drawing.Color.FromArgb(0, 0, 128);
            smallTextColor = System.Drawing.Color.FromArgb(0, 255, 0);
            alarmTimeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }

        public static void SetThemeTropical()
        {
            currentTheme = Enums.Theme.Tropical;
            bgColor = System.Drawing.Color.FromArgb(128, 0, 128);
            smallTextColor = System.Drawing.Color.FromArgb(255, 255, 0);
            alarmTimeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            smallTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            try
            {
                alarmTimeFont = new System.Drawing.Font("DS-Digital", 36F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
            catch
            {
                alarmTimeFont = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)(0));
            }
        }
        #endregion

        /// <summary>
        /// Separate store for the user's own theme; its fields reuse the outer names but are
        /// distinct, so inside this class bgColor means the nested field. LoadTheme fills it and
        /// SetThemeCustom reads from it.
        /// </summary>
        public static class CustomTheme
        {
            private static System.Drawing.Color bgColor;
            private static System.Drawing.Color smallTextColor;
            private static System.Drawing.Color alarmTimeColor;
            private static System.Drawing.Font smallTextFont;
            /// <summary>
            /// Stays null until LoadTheme assigns it; SetThemeCustom hands this same instance to
            /// the main large font.
            /// </summary>
            private static System.Drawing.Font alarmTimeFont;

            public static System.Drawing.Color BackgroundColor
            {
                get { return bgColor; }
                set { bgColor = value; }
            }

            public static System.Drawing.Color SmallTextColor
            {
                get { return smallTextColor; }
                set { smallTextColor = value; }
            }

            public static System.Drawing.Color LargeTextColor
            {
                get { return alarmTimeColor; }
                set { alarmTimeColor = value; }
            }

            public static System.Drawing.Font SmallTextFont
            {
                get { return smallTextFont; }
                set { smallTextFont = value; }
            }

            public static System.Drawing.Font LargeTextFont
            {
                get { return alarmTimeFont; }
                set { alarmTimeFont = value; }
            }
        }
        #endregion


    }
}
