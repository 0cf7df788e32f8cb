/*
 * Holds the active theme for the alarm window: a background color, small and large text colors,
 * and small and large text fonts, all kept in static fields shared by every caller.
 * InitializeColorScheme starts from Default. It then lets LoadColorScheme read the saved theme
 * number, colors and font flag from the current user's registry, and applies the chosen theme
 * through one of the Set methods. SaveColorScheme writes the active values back. CustomColorScheme
 * keeps a second set of colors and fonts, which SetCustomColorScheme copies into the active fields
 * when Custom is picked.
 */
using System;
using System.Drawing;
using Microsoft.Win32;
using Alarm.Properties;

namespace Alarm.Core
{
    internal static class ColorScheme
    {
        #region Fields

        /// <summary>
        /// Set only at the end of InitializeColorScheme, and nothing here clears it again.
        /// </summary>
        private static bool init = false;
        /// <summary>
        /// Holds the enum's zero value until InitializeColorScheme, a Set method or the
        /// CurrentColorScheme setter assigns it.
        /// </summary>
        private static ColorSchemes currentColorScheme;
        /// <summary>
        /// These five are the active values. The outer properties read them, every preset Set
        /// method overwrites them, and SaveColorScheme stores the colors and the large font's
        /// family.
        /// </summary>
        private static Color bgColor;
        private static Color smallTextColor;
        private static Color alarmTimeColor;
        /// <summary>
        /// SetCustomColorScheme never assigns this, which is why InitializeColorScheme sets it
        /// before applying a theme.
        /// </summary>
        private static Font smallTextFont;
        private static Font alarmTimeFont;

        #endregion

        #region Subclasses

        /// <summary>
        /// Keeps the user's own colors and fonts apart from the active ones. Picking a preset
        /// overwrites only the outer fields, so a later SetCustomColorScheme can bring these back.
        /// LoadColorScheme fills it from the registry, and SaveColorScheme never reads it.
        /// </summary>
        public static class CustomColorScheme
        {
            private static Color bgColor;
            private static Color smallTextColor;
            private static Color alarmTimeColor;
            private static Font smallTextFont;
            private static Font alarmTimeFont;

            public static Color BackgroundColor
            {
                get
                {
                    return ColorScheme.CustomColorScheme.bgColor;
                }
                set
                {
                    ColorScheme.CustomColorScheme.bgColor = value;
                }
            }

            public static Color SmallTextColor
            {
                get
                {
                    return ColorScheme.CustomColorScheme.smallTextColor;
                }
                set
                {
                    ColorScheme.CustomColorScheme.smallTextColor = value;
                }
            }

            /// <summary>
            /// SetCustomColorScheme copies this into the outer alarmTimeColor, so it pairs with the
            /// outer LargeTextColor.
            /// </summary>
            public static Color LargeTextColor
            {
                get
                {
                    return ColorScheme.CustomColorScheme.alarmTimeColor;
                }
                set
                {
                    ColorScheme.CustomColorScheme.alarmTimeColor = value;
                }
            }

            /// <summary>
            /// Only the failing branch of LoadColorScheme assigns this, and SetCustomColorScheme
            /// does not read it.
            /// </summary>
            public static Font SmallTextFont
            {
                get
                {
                    return ColorScheme.CustomColorScheme.smallTextFont;
                }
                set
                {
                    ColorScheme.CustomColorScheme.smallTextFont = value;
                }
            }

            /// <summary>
            /// SetCustomColorScheme copies this by reference, so afterwards the active large font
            /// and this one are the same Font object.
            /// </summary>
            public static Font LargeTextFont
            {
                get
                {
                    return ColorScheme.CustomColorScheme.alarmTimeFont;
                }
                set
                {
                    ColorScheme.CustomColorScheme.alarmTimeFont = value;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before the properties are read, since until then the fonts are null and the
        /// colors are Color.Empty.
        /// </summary>
        public static void InitializeColorScheme()
        {
            // Preset so that if LoadColorScheme fails before reading the stored theme number, the
            // switch below applies Default.
            currentColorScheme = ColorSchemes.Default;
            // Runs before the switch because the Custom case reads the CustomColorScheme values
            // this fills. On success it also replaces currentColorScheme with the stored number.
            LoadColorScheme();
            // Set here because SetCustomColorScheme leaves the small font alone; every other Set
            // method replaces it again.
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                // A preset case overwrites the colors just loaded, so the stored colors only show
                // on screen for Custom. A stored number that matches no case keeps the loaded
                // colors and large font as they are.
                switch (currentColorScheme)
                {
                    case ColorSchemes.Default:
                        SetDefaultColorScheme();
                        break;

                    case ColorSchemes.Classic:
                        SetClassicColorScheme();
                        break;

                    // Copies the values LoadColorScheme just placed in CustomColorScheme, either
                    // from the registry or, when that failed, white, black and navy.
                    case ColorSchemes.Custom:
                        SetCustomColorScheme();
                        break;

                    case ColorSchemes.BlueBlast:
                        SetBlueBlastColorScheme();
                        break;

                    case ColorSchemes.CrimsonClock:
                        SetCrimsonClockColorScheme();
                        break;

                    case ColorSchemes.DarkNight:
                        SetDarkNightColorScheme();
                        break;

                    case ColorSchemes.ElectricLemonade:
                        SetElectricLemonadeColorScheme();
                        break;

                    case ColorSchemes.AlmaMater:
                        SetAlmaMaterColorScheme();
                        break;

                    case ColorSchemes.ScarletAndGrey:
                        SetScarletAndGreyColorScheme();
                        break;

                    case ColorSchemes.Organic:
                        SetOrganicColorScheme();
                        break;

                    case ColorSchemes.PurpleHaze:
                        SetPurpleHazeColorScheme();
                        break;

                    case ColorSchemes.Russell:
                        SetRussellColorScheme();
                        break;

                    case ColorSchemes.Tropical:
                        SetTropicalColorScheme();
                        break;

                    case ColorSchemes.MastersDegree:
                        SetMastersDegreeColorScheme();
                        break;
                }
            }
            catch
            {
                // Only the large font is reset if a Set method throws; any colors it had already
                // assigned stay.
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            // Set even when applying the theme threw, so IsInitialized reports that this ran, not
            // that it succeeded.
            init = true;
        }

        /// <summary>
        /// Stays true once InitializeColorScheme has finished, because nothing resets the flag.
        /// </summary>
        public static bool IsInitialized()
        {
            return init;
        }

        /// <summary>
        /// Reads HKEY_CURRENT_USER\SOFTWARE\&lt;AppName&gt;. A missing key, a missing value or a
        /// value of another type throws into the outer catch. That catch sets both the active and
        /// the custom colors to white, black and navy.
        /// </summary>
        public static void LoadColorScheme()
        {
            try
            {
                using RegistryKey software = Registry.CurrentUser.OpenSubKey("SOFTWARE", true), key = software.OpenSubKey(Resources.AppName);
                // The app's key is opened read-only, and when it does not exist key is null and
                // this first read throws. The theme is read before the colors, so a missing color
                // value keeps the stored theme number while the colors fall back.
                currentColorScheme = (ColorSchemes)key.GetValue("Selected Theme");
                // Colors are stored as the Int32 ARGB values SaveColorScheme writes with ToArgb,
                // so FromArgb rebuilds them exactly, alpha included.
                bgColor = Color.FromArgb((Int32)key.GetValue("Form Background Color"));
                smallTextColor = Color.FromArgb((Int32)key.GetValue("Form Small Text Color"));
                alarmTimeColor = Color.FromArgb((Int32)key.GetValue("Form Alarm Time Color"));
                // The stored colors also seed the custom slot, so after a restart Custom shows
                // whatever colors were active at the last save.
                CustomColorScheme.BackgroundColor = bgColor;
                CustomColorScheme.SmallTextColor = smallTextColor;
                CustomColorScheme.LargeTextColor = alarmTimeColor;
                try
                {
                    // Reads the flag SaveColorScheme writes: 0 selects DS-Digital at 36 points and
                    // any other number selects Tahoma at 20.25. A missing flag throws into the
                    // inner catch, which picks Tahoma and keeps the colors already read.
                    if (((Int32)key.GetValue("Form Alarm Time Font")) == 0)
                    {
                        // Two Font objects are built, so the active and custom slots do not share
                        // an instance on this path.
                        alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                        CustomColorScheme.LargeTextFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                    }
                    else
                    {
                        alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                        CustomColorScheme.LargeTextFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                    }
                }
                catch
                {
                    alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                    CustomColorScheme.LargeTextFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                }
                key.Close();
            }
            catch
            {
                // The active large font is not set here; the theme switch in InitializeColorScheme
                // assigns it afterwards for each named theme.
                bgColor = Color.White;
                smallTextColor = Color.Black;
                alarmTimeColor = Color.Navy;
                CustomColorScheme.BackgroundColor = Color.White;
                CustomColorScheme.SmallTextColor = Color.Black;
                CustomColorScheme.LargeTextColor = Color.Navy;
                try
                {
                    CustomColorScheme.LargeTextFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                }
                catch
                {
                    CustomColorScheme.LargeTextFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                }
                // The only place the custom small font gets a value.
                CustomColorScheme.SmallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        /// <summary>
        /// Stores the active values, not the CustomColorScheme ones, under the key LoadColorScheme
        /// reads, and CreateSubKey makes that key if it is absent. Values are written one at a
        /// time, so a failure partway through keeps those already written.
        /// </summary>
        public static void SaveColorScheme()
        {
            try
            {
                using RegistryKey software = Registry.CurrentUser.OpenSubKey("SOFTWARE", true), key = software.CreateSubKey(Resources.AppName);
                // ToArgb packs alpha, red, green and blue into one Int32 that fits a DWord. Opaque
                // colors come out negative: Color.Navy is 0xFF000080, stored as -16777088.
                key.SetValue("Form Background Color", bgColor.ToArgb(), RegistryValueKind.DWord);
                key.SetValue("Form Small Text Color", smallTextColor.ToArgb(), RegistryValueKind.DWord);
                key.SetValue("Form Alarm Time Color", alarmTimeColor.ToArgb(), RegistryValueKind.DWord);
                // Compares the resolved family name, so a DS-Digital request that fell back to
                // another face stores 1 and reloads as Tahoma. A null alarmTimeFont throws here
                // and the rest is skipped.
                if (alarmTimeFont.FontFamily.Name == "DS-Digital")
                    key.SetValue("Form Alarm Time Font", 0, RegistryValueKind.DWord);
                else
                    key.SetValue("Form Alarm Time Font", 1, RegistryValueKind.DWord);
                // SetValue infers DWord from the boxed Int32, which matches the unboxing cast
                // LoadColorScheme uses to read it back.
                key.SetValue("Selected Theme", (Int32)currentColorScheme);
                key.Close();
            }
            catch
            {
                // Couldn't save, not a huge deal
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Assigning this only records the theme; the colors and fonts change only when the
        /// matching Set method runs.
        /// </summary>
        public static ColorSchemes CurrentColorScheme
        {
            get
            {
                return ColorScheme.currentColorScheme;
            }
            set
            {
                ColorScheme.currentColorScheme = value;
            }
        }

        /// <summary>
        /// Setting this or the other active values changes neither CurrentColorScheme nor the
        /// custom slot. SaveColorScheme still stores them, and LoadColorScheme later copies them
        /// into the custom slot.
        /// </summary>
        public static Color BackgroundColor
        {
            get
            {
                return ColorScheme.bgColor;
            }
            set
            {
                ColorScheme.bgColor = value;
            }
        }

        public static Color SmallTextColor
        {
            get
            {
                return ColorScheme.smallTextColor;
            }
            set
            {
                ColorScheme.smallTextColor = value;
            }
        }

        public static Color LargeTextColor
        {
            get
            {
                return ColorScheme.alarmTimeColor;
            }
            set
            {
                ColorScheme.alarmTimeColor = value;
            }
        }

        /// <summary>
        /// SaveColorScheme does not store this, and every Set method except SetCustomColorScheme
        /// replaces it with Tahoma 8.25.
        /// </summary>
        public static Font SmallTextFont
        {
            get
            {
                return ColorScheme.smallTextFont;
            }
            set
            {
                ColorScheme.smallTextFont = value;
            }
        }

        /// <summary>
        /// The getter writes its Tahoma swap back to the field. The new font's OriginalFontName is
        /// Tahoma, so the check passes at most once per substituted font, and later reads return
        /// the same instance.
        /// </summary>
        public static Font LargeTextFont
        {
            get
            {
                // A face the machine lacks is substituted without an exception, so the themes'
                // Tahoma fallback is taken here when DS-Digital is not installed.
                if (alarmTimeFont != null && alarmTimeFont.OriginalFontName == "DS-Digital" && alarmTimeFont.FontFamily.Name != "DS-Digital")
                    alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                return ColorScheme.alarmTimeFont;
            }
            set
            {
                ColorScheme.alarmTimeFont = value;
            }
        }

        #endregion

        #region Auxiliary Methods

        /// <summary>
        /// Unlike the other presets, this one wraps everything in a catch that ignores failures, so
        /// a throw leaves the fields assigned so far and no error reaches the caller.
        /// </summary>
        public static void SetDefaultColorScheme()
        {
            try
            {
                ColorScheme.currentColorScheme = ColorSchemes.Default;
                bgColor = Color.White;
                smallTextColor = Color.Black;
                alarmTimeColor = Color.Navy;
                smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                try
                {
                    alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                }
                catch
                {
                    alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The only preset that uses Tahoma for the large text outright, with no DS-Digital
        /// attempt, and it draws both text sizes in one color.
        /// </summary>
        public static void SetClassicColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.Classic;
            bgColor = Color.Black;
            smallTextColor = Color.LightCyan;
            alarmTimeColor = Color.LightCyan;
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
        }

        /// <summary>
        /// Leaves smallTextFont as the previous scheme or InitializeColorScheme set it. The large
        /// font is copied by reference, so the active and custom slots then share one Font object.
        /// </summary>
        public static void SetCustomColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.Custom;
            bgColor = CustomColorScheme.BackgroundColor;
            smallTextColor = CustomColorScheme.SmallTextColor;
            alarmTimeColor = CustomColorScheme.LargeTextColor;
            alarmTimeFont = CustomColorScheme.LargeTextFont;
        }

        /// <summary>
        /// Three-argument FromArgb gives an opaque color with alpha 255. Here (0, 0, 128) has the
        /// same ToArgb value as Color.Navy, -16777088, so it saves identically.
        /// </summary>
        public static void SetBlueBlastColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.BlueBlast;
            bgColor = Color.FromArgb(0, 0, 128);
            smallTextColor = Color.FromArgb(0, 128, 192);
            alarmTimeColor = Color.FromArgb(0, 128, 255);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        /// <summary>
        /// A new preset also needs a case in the switch in InitializeColorScheme. Otherwise its Set
        /// method never runs at startup, and only the colors loaded from the registry apply.
        /// </summary>
        public static void SetCrimsonClockColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.CrimsonClock;
            bgColor = Color.FromArgb(94, 0, 0);
            smallTextColor = Color.FromArgb(202, 70, 70);
            alarmTimeColor = Color.FromArgb(183, 0, 0);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        /// <summary>
        /// (0, 0, 0) gives the same ARGB value as Color.Black, -16777216, which is also the
        /// AlmaMater background.
        /// </summary>
        public static void SetDarkNightColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.DarkNight;
            bgColor = Color.FromArgb(0, 0, 0);
            smallTextColor = Color.FromArgb(157, 0, 157);
            alarmTimeColor = Color.FromArgb(122, 0, 125);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        /// <summary>
        /// Small and large text share one color here, so only font and size tell them apart.
        /// </summary>
        public static void SetElectricLemonadeColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.ElectricLemonade;
            bgColor = Color.FromArgb(255, 0, 128);
            smallTextColor = Color.FromArgb(255, 255, 0);
            alarmTimeColor = Color.FromArgb(255, 255, 0);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        public static void SetAlmaMaterColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.AlmaMater;
            bgColor = Color.FromArgb(0, 0, 0);
            smallTextColor = Color.FromArgb(255, 255, 255);
            alarmTimeColor = Color.FromArgb(255, 128, 0);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        /// <summary>
        /// Like every preset after Classic, this replaces the small font with Tahoma 8.25, whatever
        /// custom small font was in use.
        /// </summary>
        public static void SetScarletAndGreyColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.ScarletAndGrey;
            bgColor = Color.FromArgb(100, 0, 0);
            smallTextColor = Color.FromArgb(192, 192, 192);
            alarmTimeColor = Color.FromArgb(128, 128, 128);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        public static void SetOrganicColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.Organic;
            bgColor = Color.FromArgb(0, 64, 64);
            smallTextColor = Color.FromArgb(0, 230, 0);
            alarmTimeColor = Color.FromArgb(0, 157, 79);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        public static void SetPurpleHazeColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.PurpleHaze;
            bgColor = Color.FromArgb(85, 0, 85);
            smallTextColor = Color.FromArgb(156, 50, 220);
            alarmTimeColor = Color.FromArgb(176, 0, 176);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        public static void SetRussellColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.Russell;
            bgColor = Color.FromArgb(0, 0, 64);
            smallTextColor = Color.FromArgb(0, 128, 192);
            alarmTimeColor = Color.FromArgb(128, 64, 0);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        public static void SetTropicalColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.Tropical;
            bgColor = Color.FromArgb(128, 0, 128);
            smallTextColor = Color.FromArgb(255, 255, 0);
            alarmTimeColor = Color.FromArgb(255, 128, 0);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        /// <summary>
        /// Another preset whose small and large text share one color, (242, 242, 0).
        /// </summary>
        public static void SetMastersDegreeColorScheme()
        {
            ColorScheme.currentColorScheme = ColorSchemes.MastersDegree;
            bgColor = Color.FromArgb(0, 0, 106);
            smallTextColor = Color.FromArgb(242, 242, 0);
            alarmTimeColor = Color.FromArgb(242, 242, 0);
            smallTextFont = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            try
            {
                alarmTimeFont = new Font("DS-Digital", 36F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
            catch
            {
                alarmTimeFont = new Font("Tahoma", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            }
        }

        #endregion
    }
}
