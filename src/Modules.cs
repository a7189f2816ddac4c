using System;
using System.IO;
using System.Windows.Forms;
using Norrivex.Properties;

namespace Norrivex
{
    /// <summary>
    /// The plug-in modules of the tabs: their files, under the Moduli folder beside the program
    /// where MaskDownload unpacks them, and the instances started on the tabs.
    /// </summary>
    static class Modules
    {
        public static readonly string tab2_name = Path.Combine(Application.StartupPath, "Moduli", "Sewer.dll");
        public static readonly string tab3_name = Path.Combine(Application.StartupPath, "Moduli", "SoilDrainage.dll");
        public static readonly string tab4_name = Path.Combine(Application.StartupPath, "Moduli", "RadiantPanels.dll");
        public static readonly string tab5_name = Path.Combine(Application.StartupPath, "Moduli", "SolarPanels.dll");
        public static readonly string tab6_name = Path.Combine(Application.StartupPath, "Moduli", "WasteWaterSystems.dll");

        public static object tab2_object;
        public static object tab3_object;
        public static object tab4_object;
        public static object tab5_object;
        public static object tab6_object;

        /// <summary>
        /// The type of the module started on the selected tab.
        /// </summary>
        public static Type class_dll;

        public static bool Exists(string name)
        {
            return File.Exists(name);
        }

        /// <summary>
        /// The name of a stored user type in the current language; empty for no or an unknown type.
        /// </summary>
        public static string GetUserTypeActualLang(string userType)
        {
            switch (userType)
            {
                case UserType.Generico:
                    return Resources.generico;
                case UserType.Agente:
                    return Resources.agente;
                case UserType.Interno:
                    return Resources.interno;
                default:
                    return string.Empty;
            }
        }
    }
}
