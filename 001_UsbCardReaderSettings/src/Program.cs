/*
 * Starts the settings application: turns on visual styles and DevExpress form skins, applies one
 * skin as the default look, then runs FormMain until it closes.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System;
using System.Windows.Forms;
namespace UsbCardReaderSettings
{
    static class Program
    {
        private const string DefaultSkin = "Office 2013";
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SkinManager.EnableFormSkins();
            UserLookAndFeel.Default.SetSkinStyle(DefaultSkin);
            Application.Run(new FormMain());
        }
    }
}
