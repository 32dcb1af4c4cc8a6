/*
 * Helpers for resources and formatting. Localized lookups and locale formatting share one lazily
 * created culture built from the product LCID. FormatInvariant and StringToDouble use the
 * invariant culture, so their text does not depend on the user's locale.
 */
using System;
using System.Resources;
using System.Globalization;

namespace Autodesk.AutoCAD.Internal {
    public class ResourceUtil {
        /// <summary>
        /// Built on first call and cached in cultureInfo_; the true argument lets the user's
        /// overrides of that culture's settings apply.
        /// </summary>
        public static CultureInfo GetCultureInfo() {
            if(cultureInfo_ == null)
                cultureInfo_ = new System.Globalization.CultureInfo(Autodesk.AutoCAD.Runtime.SystemObjects.DynamicLinker.ProductLcid, true);
            return cultureInfo_;
        }
        
        public static string GetString(Type type, string id) {
            
            // A new ResourceManager is created per call for the resources of the given type.
            System.Resources.ResourceManager rMngr = new ResourceManager(type);
            return rMngr.GetString(id, ResourceUtil.GetCultureInfo());
        }
        
        public static string FormatByLocale(Type type, string formatId, params object[] paramlist) {
            
            CultureInfo culture = ResourceUtil.GetCultureInfo();
            ResourceManager rMngr = new ResourceManager(type);
            
            // The format string is looked up, and the arguments are formatted, in the product culture.
            string format = rMngr.GetString(formatId, culture);
            
            return string.Format(culture, format, paramlist);
        }

        public static string FormatByLocale(string formatString, params object[] paramlist) 
        {
            CultureInfo culture = ResourceUtil.GetCultureInfo();
            return string.Format(culture, formatString, paramlist);
        }

        public static string FormatInvariant(string format, params object[] paramlist)
        {
            CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            return string.Format(culture, format, paramlist);
        }

        /// <summary>
        /// NumberStyles.Float allows a sign, decimal point and exponent but no thousands separator:
        /// "1.5e3" gives 1500 in every locale, while "1,5" throws FormatException.
        /// </summary>
        public static Double StringToDouble(string text)
        {
            CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            return Double.Parse(text, NumberStyles.Float, culture.NumberFormat);
        }

        private static CultureInfo cultureInfo_;
    }
}
