namespace FendeVel.Unity.QualityKnowledgeBases.Services
{
    using FendeVel.Unity.QualityKnowledgeBases.Objects;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    public class QKBIconService : IQKBIconService
    {
        #region Attributes

        private static Dictionary<string, string> FlagDic = new Dictionary<string, string>()
        {
            {"AND","flag_AD"}, {"ARE","flag_AE"}, {"AFG","flag_AF"}, {"ATG","flag_AG"}, {"AIA","flag_AI"}, {"ALB","flag_AL"}, {"ARM","flag_AM"}, {"ANT","flag_AN"}, {"AGO","flag_AO"}, {"ARG","flag_AR"}, {"ASM","flag_AS"}, {"AUT","flag_AT"}, {"AUS","flag_AU"}, {"ABW","flag_AW"}, {"ALA","flag_AX"}, {"AZE","flag_AZ"}, {"BIH","flag_BA"}, {"BRB","flag_BB"}, {"BGD","flag_BD"}, {"BEL","flag_BE"}, {"BFA","flag_BF"}, {"BGR","flag_BG"}, {"BHR","flag_BH"}, {"BDI","flag_BI"}, {"BEN","flag_BJ"}, {"BMU","flag_BM"}, {"BRN","flag_BN"}, {"BOL","flag_BO"}, {"BRA","flag_BR"}, {"BHS","flag_BS"}, {"BTN","flag_BT"}, {"BVT","flag_BV"}, {"BWA","flag_BW"}, {"BLR","flag_BY"}, {"BLZ","flag_BZ"}, {"CAN","flag_CA"}, {"CCK","flag_CC"}, {"COD","flag_CD"}, {"CAF","flag_CF"}, {"COG","flag_CG"}, {"CHE","flag_CH"}, {"CIV","flag_CI"}, {"COK","flag_CK"}, {"CHL","flag_CL"}, {"CMR","flag_CM"}, {"CHN","flag_CN"}, {"COL","flag_CO"}, {"CRI","flag_CR"}, {"SCG","flag_CS"}, {"CUB","flag_CU"}, {"CPV","flag_CV"}, {"CXR","flag_CX"}, {"CYP","flag_CY"}, {"CZE","flag_CZ"}, {"DEU","flag_DE"}, {"DJI","flag_DJ"}, {"DNK","flag_DK"}, {"DMA","flag_DM"}, {"DOM","flag_DO"}, {"DZA","flag_DZ"}, {"ECU","flag_EC"}, {"EST","flag_EE"}, {"EGY","flag_EG"}, {"ESH","flag_EH"}, {"ERI","flag_ER"}, {"ESP","flag_ES"}, {"ETH","flag_ET"}, {"FIN","flag_FI"}, {"FJI","flag_FJ"}, {"FLK","flag_FK"}, {"FSM","flag_FM"}, {"FRO","flag_FO"}, {"FRA","flag_FR"}, {"GAB","flag_GA"}, {"GBR","flag_GB"}, {"GRD","flag_GD"}, {"GEO","flag_GE"}, {"GUF","flag_GF"}, {"GHA","flag_GH"}, {"GIB","flag_GI"}, {"GRL","flag_GL"}, {"GMB","flag_GM"}, {"GIN","flag_GN"}, {"GLP","flag_GP"}, {"GNQ","flag_GQ"}, {"GRC","flag_GR"}, {"SGS","flag_GS"}, {"GTM","flag_GT"}, {"GUM","flag_GU"}, {"GNB","flag_GW"}, {"GUY","flag_GY"}, {"HKG","flag_HK"}, {"HMD","flag_HM"}, {"HND","flag_HN"}, {"HRV","flag_HR"}, {"HTI","flag_HT"}, {"HUN","flag_HU"}, {"IDN","flag_ID"}, {"IRL","flag_IE"}, {"ISR","flag_IL"}, {"IND","flag_IN"}, {"IOT","flag_IO"}, {"IRQ","flag_IQ"}, {"IRN","flag_IR"}, {"ISL","flag_IS"}, {"ITA","flag_IT"}, {"JAM","flag_JM"}, {"JOR","flag_JO"}, {"JPN","flag_JP"}, {"KEN","flag_KE"}, {"KGZ","flag_KG"}, {"KHM","flag_KH"}, {"KIR","flag_KI"}, {"COM","flag_KM"}, {"KNA","flag_KN"}, {"PRK","flag_KP"}, {"KOR","flag_KR"}, {"KWT","flag_KW"}, {"CYM","flag_KY"}, {"KAZ","flag_KZ"}, {"LAO","flag_LA"}, {"LBN","flag_LB"}, {"LCA","flag_LC"}, {"LIE","flag_LI"}, {"LKA","flag_LK"}, {"LBR","flag_LR"}, {"LSO","flag_LS"}, {"LTU","flag_LT"}, {"LUX","flag_LU"}, {"LVA","flag_LV"}, {"LBY","flag_LY"}, {"MAR","flag_MA"}, {"MCO","flag_MC"}, {"MDA","flag_MD"}, {"MNE","flag_ME"}, {"MDG","flag_MG"}, {"MHL","flag_MH"}, {"MKD","flag_MK"}, {"MLI","flag_ML"}, {"MMR","flag_MM"}, {"MNG","flag_MN"}, {"MAC","flag_MO"}, {"MNP","flag_MP"}, {"MTQ","flag_MQ"}, {"MRT","flag_MR"}, {"MSR","flag_MS"}, {"MLT","flag_MT"}, {"MUS","flag_MU"}, {"MDV","flag_MV"}, {"MWI","flag_MW"}, {"MEX","flag_MX"}, {"MYS","flag_MY"}, {"MOZ","flag_MZ"}, {"NAM","flag_NA"}, {"NCL","flag_NC"}, {"NER","flag_NE"}, {"NFK","flag_NF"}, {"NGA","flag_NG"}, {"NIC","flag_NI"}, {"NLD","flag_NL"}, {"NOR","flag_NO"}, {"NPL","flag_NP"}, {"NRU","flag_NR"}, {"NIU","flag_NU"}, {"NZL","flag_NZ"}, {"OMN","flag_OM"}, {"PAN","flag_PA"}, {"PER","flag_PE"}, {"PYF","flag_PF"}, {"PNG","flag_PG"}, {"PHL","flag_PH"}, {"PAK","flag_PK"}, {"POL","flag_PL"}, {"SPM","flag_PM"}, {"PCN","flag_PN"}, {"PRI","flag_PR"}, {"PSE","flag_PS"}, {"PRT","flag_PT"}, {"PLW","flag_PW"}, {"PRY","flag_PY"}, {"QAT","flag_QA"}, {"REU","flag_RE"}, {"ROU","flag_RO"}, {"SRB","flag_RS"}, {"RUS","flag_RU"}, {"RWA","flag_RW"}, {"SAU","flag_SA"}, {"SLB","flag_SB"}, {"SYC","flag_SC"}, {"SDN","flag_SD"}, {"SWE","flag_SE"}, {"SGP","flag_SG"}, {"SHN","flag_SH"}, {"SVN","flag_SI"}, {"SJM","flag_SJ"}, {"SVK","flag_SK"}, {"SLE","flag_SL"}, {"SMR","flag_SM"}, {"SEN","flag_SN"}, {"SOM","flag_SO"}, {"SUR","flag_SR"}, {"STP","flag_ST"}, {"SLV","flag_SV"}, {"SYR","flag_SY"}, {"SWZ","flag_SZ"}, {"TCA","flag_TC"}, {"TCD","flag_TD"}, {"ATF","flag_TF"}, {"TGO","flag_TG"}, {"THA","flag_TH"}, {"TJK","flag_TJ"}, {"TKL","flag_TK"}, {"TLS","flag_TL"}, {"TKM","flag_TM"}, {"TUN","flag_TN"}, {"TON","flag_TO"}, {"TUR","flag_TR"}, {"TTO","flag_TT"}, {"TUV","flag_TV"}, {"TWN","flag_TW"}, {"TZA","flag_TZ"}, {"UKR","flag_UA"}, {"UGA","flag_UG"}, {"UMI","flag_UM"}, {"USA","flag_US"}, {"URY","flag_UY"}, {"UZB","flag_UZ"}, {"VAT","flag_VA"}, {"VCT","flag_VC"}, {"VEN","flag_VE"}, {"VGB","flag_VG"}, {"VIR","flag_VI"}, {"VNM","flag_VN"}, {"VUT","flag_VU"}, {"WLF","flag_WF"}, {"WSM","flag_WS"}, {"YEM","flag_YE"}, {"MYT","flag_YT"}, {"ZAF","flag_ZA"}, {"ZMB","flag_ZM"}, {"ZWE","flag_ZW"}
        };

        #endregion Attributes

        public QKBIconService()
        { }

        private Dictionary<string, string> cachedIconPath;

        private Dictionary<string, string> CachedIconPath
        {
            get
            {
                if (cachedIconPath == null)
                {
                    cachedIconPath = new Dictionary<string, string>();
                }
                return cachedIconPath;
            }
        }

        #region QKB IconHandling

        /// <summary>
        /// Gets the QKB icon, composites with 'isLocked' and 'isActive' it appends
        /// those icons on top of the normal or big icons if needed.
        /// </summary>
        /// <param name="qkb">The QKB</param>
        /// <param name="isBig">is it the big icon (as used inthe blue qkb frame)</param>
        /// <returns></returns>
        public ImageSource GetQKBIcon(IDMSQKB qkb, bool isBig)
        {
            System.Text.StringBuilder keyBuilder = new System.Text.StringBuilder();
            // style
            keyBuilder.Append("QKB");
            keyBuilder.Append(isBig ? "Big" : "Normal");

            // Empty strings keep the key short for unset flags; each of the eight combinations of
            // size, lock and active still maps to a distinct key, e.g. "QKBBigLocked" or
            // "QKBNormalActive".
            keyBuilder.Append(qkb.IsLocked ? "Locked" : string.Empty);
            keyBuilder.Append(qkb.IsActiveForApp ? "Active" : string.Empty);

            string key = keyBuilder.ToString();
            // A composite is rendered and written to disk only on the first request for its key;
            // later calls reuse the saved file path. The cache is per instance and is not
            // synchronized, so it must be used from one thread.
            if (!this.CachedIconPath.ContainsKey(key))
            {
                string cachedImagePath = this.CacheCompositeIconForQKB(isBig, qkb.IsLocked, qkb.IsActiveForApp);
                this.CachedIconPath.Add(key, cachedImagePath);
            }
            return this.GetCachedIcon(this.CachedIconPath[key]);
        }

        /// <summary>
        /// Cache a "Composite" QKB Icon.
        /// </summary>
        /// <param name="isBig">Is the QKB BIG (as used in blue frame)</param>
        /// <param name="isLocked">Is the QKB locked?</param>
        /// <param name="isActiveForApp">is the QKB activ for application.</param>
        /// <returns></returns>
        private String CacheCompositeIconForQKB(bool isBig, bool isLocked, bool isActiveForApp)
        {
            // Sizes stay strings because they are also used in the overlay file names, e.g. big
            // gives "OverlayLocked24x30.png" (height before width) on a 30x24 grid.
            string width = isBig ? "30" : "20";
            string height = isBig ? "24" : "16";

            // control on which we place all the icons.
            Grid image = new Grid();
            image.Width = int.Parse(width);
            image.Height = int.Parse(height);

            // icon for type
            image.Children.Add(new Image()
            {
                Source = this.GetQKBIcon(isBig),
                Stretch = Stretch.None
            });

            if (isLocked)
            {
                image.Children.Add(new Image()
                {
                    Source = this.GetIcon("OverlayLocked" + height + "x" + width + ".png")
                });
            }
            if (isActiveForApp)
            {
                image.Children.Add(new Image()
                {
                    Source = this.GetIcon("OverlayActive" + height + "x" + width + ".png")
                });
            }

            PngBitmapEncoder encoder = GetImageFromControl(image);

            // save encode stream to temporary location.
            string imagePath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".png";

            using (Stream stream = File.Create(imagePath))
            {
                encoder.Save(stream);
                stream.Flush();
                stream.Close();
            }
            return imagePath;
        }
      
       private ImageSource GetQKBIcon(bool isBig)
        {
            string size = isBig ? "24" : "16";
            string imageUri = "Types\\QKB";
            imageUri = imageUri + size + ".png";
            return this.GetIcon(imageUri);
        }

        #endregion QKB IconHandling

        /// <summary>
        /// Gets an icon for a relative Path from assembly root (Images/)
        /// </summary>
        /// <param name="relativePath">path relative from assembly root (/Images)</param>
        /// <returns>bitmapsource of the icon</returns>
        public ImageSource GetIcon(string relativePath)
        {
            BitmapFrame bf = null;
            try
            {
                // Any failure while loading falls back to the shared missing icon, so callers
                // always get an image, never an exception or null.
                bf = BitmapFrame.Create(this.GetURI(relativePath));
            }
            catch (Exception)
            {
                bf = BitmapFrame.Create(new Uri("pack://application:,,,/Unity.Common;component/images/types/missingicon16.png"));
            }
            return bf;
        }

        /// <summary>
        /// Gets the URI for relativepath
        /// </summary>
        /// <param name="relativePath"></param>
        /// <returns></returns>
        private Uri GetURI(string relativePath)
        {
            return new Uri("pack://application:,,,/Unity.QualityKnowledgeBases;component/images/" + relativePath);
        }

        #region Locale Iconhandling

        public ImageSource GetLocaleIcon(IQKBLocale locale)
        {
            string iconFileName = null;

            // Only "LocaleLocale" uses country flags; every other locale type is mapped to a type
            // icon by its name after the first six characters, so LocaleType must be at least six
            // characters long.
            switch (locale.LocaleType)
            {
                case "LocaleLocale":
                    // nation flags
                    string countryKey = string.Empty;
                    string isoKey = GetISOKey(locale.ISOName);

                    // An unknown or malformed ISO name leaves countryKey empty, giving
                    // "nationflags/.png", which fails to load and so shows the missing icon.
                    if ((isoKey != null) && (FlagDic.ContainsKey(isoKey)))
                    {
                        countryKey = FlagDic[isoKey];
                    }
                    iconFileName = String.Format("nationflags/{0}.png", countryKey);
                    break;

                default:
                    // reuse the locale iconfilename by removing first 6 chars
                    iconFileName = "types\\";
                    // Example: LocaleType "LocaleFoo" gives "types\Foo16.png".
                    iconFileName = iconFileName + locale.LocaleType.Substring(6) + "16.png";
                    break;
            }

            return GetIcon(iconFileName);
        }

        private string GetISOKey(string ISOName)
        {
            string result = null;
            // Only five-character names give a key; characters 2 to 4 are taken. Example: "enUSA"
            // gives "USA", which FlagDic maps to "flag_US".
            if (!String.IsNullOrEmpty(ISOName) && (ISOName.Length == 5))
            {
                result = ISOName.Substring(2, 3);
            }
            return result;
        }

        /// <summary>
        /// Gets an image for blue locale.
        /// DRYish related to GetLocaleIcon, too complicated tointegrate that though.
        /// </summary>
        /// <param name="locale"></param>
        /// <param name="isLocked"></param>
        /// <returns></returns>
        public ImageSource GetBigLocaleIcon(IQKBLocale locale, bool isLocked)
        {
            string iconFileName = "Types\\QKB";
            // Example: LocaleType "LocaleFoo" gives "Types\QKBFoo24.png"; the unlocked icon is
            // loaded directly without caching.
            iconFileName += locale.LocaleType.Substring(6);
            iconFileName += "24.png";

            if (!isLocked)
            {
                return this.GetIcon(iconFileName);
            }

            // Locked big icons are keyed by the locale type name alone, so all locales of one type
            // share one composite.
            String key = "Big" + locale.LocaleType.Substring(6) + "Locked";

            if (!this.CachedIconPath.ContainsKey(key))
            {
                string cachedImagePath = CacheBigIconForLockedLocale(iconFileName);
                this.CachedIconPath.Add(key, cachedImagePath);
            }
            return this.GetCachedIcon(this.CachedIconPath[key]);
        }

        private string CacheBigIconForLockedLocale(string imagePath)
        {
            Grid image = new Grid();
            // Fixed 30x24 size matches the "OverlayLocked24x30.png" overlay used below.
            image.Width = 30;
            image.Height = 24;

            image.Children.Add(new Image()
            {
                Source = this.GetIcon(imagePath),
                Stretch = Stretch.None
            });
            image.Children.Add(new Image()
            {
                Source = this.GetIcon("OverlayLocked24x30.png")
            });

            PngBitmapEncoder encoder = GetImageFromControl(image);

            // save encode stream to temporary location.
            string tempPath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".png";

            using (Stream stream = File.Create(tempPath))
            {
                encoder.Save(stream);
                stream.Flush();
                stream.Close();
            }
            return tempPath;
        }

        #endregion Locale Iconhandling

        #region Hot-icons

        public ImageSource GetActionIcon(string relativePath)
        {
            return this.GetIcon("actions/" + relativePath);
        }

        /// <summary>
        /// gets a type icon, eg. a new workflow.
        /// </summary>
        /// <param name="type">type: "Workflow", "Informat",</param>
        /// <param name="size">size: "\" or "20"</param>
        /// <returns></returns>
        public ImageSource GetNewIcon(string type, string size)
        {
            return this.GetActionIcon(String.Format("{0}New{1}.png", type, size));
        }

        #endregion Hot-icons

        #region TypeIcons

        /// <summary>
        /// Gets the icon for a specific type. the size arg should be left as null
        /// or set to "16" if the icon should be in 16x16 format. If it should be 20x16
        /// use the "20" value.
        /// </summary>
        /// <param name="type">the type to get the icon for</param>
        /// <param name="size">the size of the icon. Defaults to 16</param>
        /// <returns></returns>
        public ImageSource GetTypeIcon(string type, string size)
        {
            String iconPath = "Types\\" + type;
            // Null or empty size falls back to the 16 pixel icon; any other value is put into the
            // file name as is, e.g. "Workflow" with "20" gives "Types\Workflow20.png".
            if (String.IsNullOrEmpty(size))
            {
                iconPath += "16.png";
            }
            else
            {
                iconPath = iconPath + size + ".png";
            }
            return GetIcon(iconPath);
        }

        /// <summary>
        /// Gets a type icon for the qkbentity.
        /// locked entity are composed.
        /// </summary>
        /// <param name="entity">entity to calc icon for</param>
        /// <param name="ignoreLock">Should we ignore if the entitty is locked and not include the lock overlay</param>
        /// <returns></returns>
        public ImageSource GetTypeIcon(IQKBEntity entity, bool ignoreLock)
        {
            // ignoreLock only suppresses the lock overlay; the deprecated overlay is still
            // applied.
            bool isLocked = !ignoreLock && entity.IsLocked;
            bool isDeprecated = false;
            // Only definitions can be deprecated; other entities always get isDeprecated false.
            if (entity is IQKBDefinition)
            {
                isDeprecated = (entity as IQKBDefinition).IsDeprecate;
            }

            return this.GetTypeIcon(entity.Type, entity.Locale, isLocked, isDeprecated);
        }

        public ImageSource GetTypeIcon(IQKBEntity entity)
        {
            return this.GetTypeIcon(entity, false);
        }

        /// <summary>
        /// Gets the a blue icon based on type and locale.
        /// </summary>
        /// <param name="type">the type to calc icon for</param>
        /// <param name="locale">the locale to calc icon for, null results in nolocale</param>
        /// <returns></returns>
        public ImageSource GetTypeIcon(string type, IQKBLocale locale)
        {
            return GetTypeIcon(type, locale, false, false);
        }

        /// <summary>
        /// Based on the type, locale and lock state. It creates a composite icon which has
        /// the locale as a small flag and type.
        /// Also overlays effects if needed.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="locale"></param>
        /// <param name="isLocked"></param>
        /// <returns></returns>
        private ImageSource GetTypeIcon(string type, IQKBLocale locale, bool isLocked, bool isDeprecated)
        {
            String key = GetKey(type, locale, isLocked, isDeprecated);

            if (!this.CachedIconPath.ContainsKey(key))
            {
                string cachedImagePath = this.CacheIconFor(type, locale, isLocked, isDeprecated);
                this.CachedIconPath.Add(key, cachedImagePath);
            }
            return this.GetCachedIcon(this.CachedIconPath[key]);
        }

        /// <summary>
        /// Gets a key for the composite icon.
        /// The key is simply calculated by the hashcodes of the composites together.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="locale"></param>
        /// <param name="isLocked"></param>
        /// <returns></returns>
        private string GetKey(string type, IQKBLocale locale, bool isLocked, bool isDeprecated)
        {
            String localeString = GetLocaleTypeString(locale);
            System.Text.StringBuilder key = new System.Text.StringBuilder();

            // The key holds string hash codes, not the strings, so two different types or locale
            // types with equal hashes share one cache entry and get the same image. Example: type
            // "A" unlocked, not deprecated, no locale gives "<hash of A>FalseFalse".
            key.Append(type.GetHashCode());
            // Both flags are always appended, in a fixed order, so every lock/deprecated
            // combination gets its own key.
            key.Append(isLocked); // false/true converts isLocked to a unique string. no need for hashcoding a bool.
            key.Append(isDeprecated); // false/true converts isDeprecated to a unique string. no need for hashcoding a bool.

            // A null locale adds nothing to the key, so an entity without a locale gets a
            // different key from any entity with one.
            if (!String.IsNullOrEmpty(localeString))
            {
                key.Append(localeString.GetHashCode());
            }
            return key.ToString();
        }

        /// <summary>
        /// Create a grid and draw the various parts of an entity together.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="locale"></param>
        /// <param name="isLocked"></param>
        /// <returns></returns>
        private String CacheIconFor(string type, IQKBLocale locale, bool isLocked, bool isDeprecated)
        {
            // control on which we place all the icons.
            Grid image = new Grid();
            // The grid is 20x16 while the type icon is 16x16 with Stretch.None, so the overlays,
            // all named 16x20, fill the extra width.
            image.Width = 20;
            image.Height = 16;

            // icon for type
            image.Children.Add(new Image()
            {
                Source = this.GetTypeIcon(type, "16"),
                Stretch = Stretch.None
            });

            // Overlays are added locale, then deprecated, then lock, so the lock draws on top of
            // the others.
            string localeTypeString = GetLocaleTypeString(locale);
            if (!String.IsNullOrEmpty(localeTypeString))
            {
                image.Children.Add(new Image()
                {
                    Source = this.GetIcon("Overlay" + localeTypeString + "16x20.png")
                });
            }
            if (isDeprecated)
            {
                image.Children.Add(new Image()
                {
                    Source = this.GetIcon("OverlayDeprecated16x20.png")
                });
            }
            if (isLocked)
            {
                image.Children.Add(new Image()
                {
                    Source = this.GetIcon("OverlayLocked16x20.png")
                });
            }

            PngBitmapEncoder encoder = GetImageFromControl(image);

            // save encode stream to temporary location.
            string imagePath = Path.GetTempPath() + Guid.NewGuid().ToString() + ".png";

            using (Stream stream = File.Create(imagePath))
            {
                encoder.Save(stream);
                stream.Flush();
                stream.Close();
            }

            return imagePath;
        }

        private static PngBitmapEncoder GetImageFromControl(Grid controlToConvert)
        {
            Transform controlTransform = controlToConvert.LayoutTransform;
            System.Windows.Size sourceSize = new System.Windows.Size(controlToConvert.Width, controlToConvert.Height);
            // Measure and Arrange must run before Render: the Grid is never shown in a window, so
            // without an explicit layout pass its children have no size or position and the bitmap
            // comes out empty.
            controlToConvert.Measure(sourceSize);
            controlToConvert.Arrange(new System.Windows.Rect(sourceSize));

            // The bitmap size is taken from Width and Height, so a Grid passed in must have both
            // set; unset values are NaN and the int cast would not give a usable size. Output is
            // at 96 DPI, so one pixel per device-independent unit.
            RenderTargetBitmap rtb = new RenderTargetBitmap
                (
                (int)sourceSize.Width,
                (int)sourceSize.Height,
                96,
                96,
                PixelFormats.Pbgra32
                );

            rtb.Render(controlToConvert);

            // encode!
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));
            return encoder;
        }

        private String GetLocaleTypeString(IQKBLocale locale)
        {
            if (locale != null)
            {
                // Drops the first six characters of LocaleType; a non-null locale with a shorter
                // LocaleType throws here.
                return locale.LocaleType.Substring(6);
            }
            return null;
        }

        private ImageSource GetCachedIcon(string iconPath)
        {
            BitmapFrame bf = null;
            try
            {
                // The cached path is an absolute file path; if the temp file is gone or
                // unreadable, the missing icon is returned instead while the stale path stays in
                // the cache.
                bf = BitmapFrame.Create(new Uri(iconPath));
            }
            catch (Exception)
            {
                bf = BitmapFrame.Create(new Uri("pack://application:,,,/Unity.Common;component/images/types/missingicon16.png"));
            }
            return bf;
        }

        #endregion TypeIcons
    }
}
