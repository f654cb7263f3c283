/*
 * Provides an attached IsUseDataFont property that, when set to true on a WPF Control, gives it
 * one shared composite FontFamily. That family is built once in the static constructor as a
 * comma-separated fallback list. In order, the list holds the default Label font's family names,
 * the configured data font, Batang if it is installed, and the fonts linked to the data font in
 * the Windows registry. The list is assembled by inserting at index 0, so entries are added from
 * last to first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FendeVel.Platform;
using Microsoft.Win32;

namespace FendeVel.Unity.CustomizeEditors.Utils {
    public class FontHelper : FrameworkElement {
        public static readonly DependencyProperty IsUseDataFontProperty;
        private static FontFamily DataFont {
            get;
            set;
        }

        static FontHelper() {
            IsUseDataFontProperty = DependencyProperty.RegisterAttached("IsUseDataFont",
                                                                       typeof(Boolean),
                                                                       typeof(FontHelper),
                                                                       new PropertyMetadata(false,
                                                                                            IsUseDataFontChanged));

            Label dataFontLable = new Label();
            //1. Insert FendeVel FontFamilys---upper
            IList<String> fonts = new List<String>();
            // FamilyNames maps each language to a name; the values are collected in enumeration
            // order.
            foreach (KeyValuePair<System.Windows.Markup.XmlLanguage, String> fontFamilyDic in dataFontLable.FontFamily.FamilyNames) {
                fonts.Add(fontFamilyDic.Value);
            }

            //2. Insert default FendeVel fontFamily---middle
            string dataFont = DFRegistryAccess.GetDataFont().FontFamily.Name;

            //3. Insert linked fonts to dataFont---end
            IList<String> FontLinks = new List<String>();
            // Registry.GetValue returns null when the key or value is missing; in that case the
            // links step is skipped and the list keeps only the family names, the data font and,
            // if installed, Batang.
            String[] binks = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion\FontLink\SystemLink", dataFont, null) as String[];
            if (binks != null) {
                foreach (String linkbink in binks) {
                    // Each link entry is comma-separated. For "ABC.TTC,Abc Font,128", the number
                    // is skipped and "ABC" and "ABC FONT" are added, uppercased and without their
                    // .TTC or .TTF extension.
                    foreach (String lianks in linkbink.Split(',')) {
                        //skip the font size number string
                        double size;
                        if (!double.TryParse(lianks, out size))
                            FontLinks.Add((lianks.Trim().ToUpper().Replace(".TTC", "").Replace(".TTF", "")));
                    }
                }

                Version version = Environment.OSVersion.Version;
                bool isLessWin8 = false;
                if (version.Major == 6 && version.Minor == 0) isLessWin8 = true;
                else if (version.Major == 6 && version.Minor == 1) isLessWin8 = true;

                // Only OS versions 6.0 and 6.1 get duplicates removed and the link order reversed;
                // on other versions the links keep their registry order and any duplicates.
                if (isLessWin8) FontLinks = FontLinks.Distinct().Reverse().ToList();//Reorder the font in less win8 version 
            }

            //3.1 Insert Linked Batang in front place of Default FendeVel font family---Only if Batang is the SystemFontFamilies
            foreach (FontFamily f in Fonts.SystemFontFamilies) {
                if (f.Source == "Batang") {
                    // Inserted ahead of the linked fonts, so Batang comes directly after the data
                    // font.
                    FontLinks.Insert(0, "Batang");
                    break;
                }
            }

            FontLinks.Insert(0, dataFont);

            // Reversing first and then inserting each name at index 0 puts the family names back
            // in their original order at the front. For families [A, B], data font D and links
            // [L], the result is "A,B,D,Batang,L", with Batang only if it is installed.
            fonts = fonts.Reverse().ToList();
            //Insert custom fendeVel font family
            foreach (String dfontFmaily in fonts) {
                FontLinks.Insert(0, dfontFmaily);
            }

            DataFont = new FontFamily(String.Join(",", FontLinks.ToArray()));
        }

        public static Boolean GetIsUseDataFont(DependencyObject obj) {
            return (Boolean)obj.GetValue(IsUseDataFontProperty);
        }

        public static void SetIsUseDataFont(DependencyObject obj, Boolean value) {
            obj.SetValue(IsUseDataFontProperty, value);
        }

        private static void IsUseDataFontChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Only Controls are changed. Setting the property back to false does not restore the
            // previous font.
            if (d is Control) {
                Control control = (Control)d;
                if ((Boolean)e.NewValue) {
                    control.FontFamily = DataFont;
                }
            }
        }
    }
}
